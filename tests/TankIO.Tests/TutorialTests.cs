using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Step = TankIO.TutorialGameManager.STEP;
using Step2 = TankIO.TutorialGameManager.STEP2;
using Step3 = TankIO.TutorialGameManager.STEP3;

namespace TankIO.Tests
{
    // The offline tutorial scene (job 54), played as the editor plays it, driven by taps on the screen
    // and the joystick and buttons its UI calls.
    public class TutorialTests : GameTest
    {
        [Fact]
        public void TheOfflineTutorialRunsFromTheTrainersTalkToTheRewardsAndBackToTheStart()
        {
            TutorialGameManager tutorial = StartTutorial(0);
            Answer("LogEventRequest.CHANGECOIN", r => "{\"scriptData\":{\"coin\":" + (1500 + r.GetInt("COIN")) + "}}");
            Answer("LogEventRequest.CHANGEGEM", r => "{\"scriptData\":{\"gem\":" + (60 + r.GetInt("GEM")) + "}}");
            TutorialPlayerController tank = tutorial.localPlayer;
            Assert.Equal(Step.STEP1, tutorial.step);
            Assert.True(tutorial.bossNotify.activeSelf);

            // Three taps through the trainer's talk; then the joystick, and the tutorial's step 1 is done.
            SkipTalk();
            SkipTalk();
            SkipTalk();
            Assert.Equal(Step2.Z, tutorial.step2);
            Assert.True(tutorial.joysticks.activeSelf);
            Assert.Equal(1, Sent("CHANGETUTORIAL").GetInt("TUTORIAL"));

            // Drive north onto the mark; a bot walks in ahead, to be shot with taps.
            Fingers.Drag(tutorial.controls, 0f, 1f);
            RunUntil(() => tutorial.step2 == Step2.A, 5f);
            Fingers.Release(tutorial.controls);
            SkipTalk();
            Assert.Single(tutorial.listBot);
            Run(1.5f);
            for (int shot = 0; shot < 8 && tutorial.step2 == Step2.B; shot++)
            {
                Fingers.Press(tutorial.controls);
                Run(0.5f);
            }
            Assert.Equal(Step2.C, tutorial.step2);
            Assert.Equal(100, tank.EXP);

            // The skill button arms the heavy shot: one shot destroys the next bot, and the tank is level 2.
            SkipTalk();
            SkipTalk();
            tutorial.UseSkill1();
            Assert.Equal(Step2.E, tutorial.step2);
            Run(2f);
            Fingers.Press(tutorial.controls);
            Fingers.Press(tutorial.controls);
            RunUntil(() => tutorial.step2 == Step2.F, 2f);
            Assert.Equal("2", tutorial.lvTank.text);

            // The practice round with three bots, until two minutes are left.
            SkipTalk();
            SkipTalk();
            Assert.Equal(3, tutorial.listBot.Count);
            RunUntil(() => tutorial.step == Step.STEP3, 185f);
            Assert.Equal(2, Sent("CHANGETUTORIAL").GetInt("TUTORIAL"));

            // To the galaxy stone and stay on it: the tank becomes the robot.
            SkipTalk();
            Vector3 way = tutorial.tutorialRobotOfMatch.transform.position - tank.transform.position;
            way = new Vector3(way.x, 0f, way.z).normalized;
            Fingers.Drag(tutorial.controls, way.x, way.z);
            RunUntil(() => Vector3.Distance(tank.transform.position, tutorial.tutorialRobotOfMatch.transform.position) < 0.5f, 10f);
            Fingers.Release(tutorial.controls);
            RunUntil(() => tutorial.step3 == Step3.C, 3f);
            Assert.Equal("5", tutorial.lvTank.text);
            SkipTalk();

            // The end: two steps more, 500 coins and 10 gems; OK, then a tap goes back to the start.
            RunUntil(() => tutorial.gameOver.activeSelf, 130f);
            Assert.Equal(4, Sent("CHANGETUTORIAL").GetInt("TUTORIAL"));
            Assert.Equal(500, Sent("CHANGECOIN").GetInt("COIN"));
            Assert.Equal(10, Sent("CHANGEGEM").GetInt("GEM"));
            Assert.Equal("500", tutorial.coinTxt.text);
            tutorial.PressOK();
            Run(3.1f);
            EngineHost.Tap();
            RunUntil(() => SceneManager.GetActiveScene().buildIndex == 0, 0.1f);
            Assert.False(GameSparksManager.Instance.IsDisconnect);
        }

        [Fact]
        public void ATutorialLeftHalfWayStartsAgainAtItsStep()
        {
            TutorialGameManager tutorial = StartTutorial(1);
            Assert.Equal(Step.STEP2, tutorial.step);
            Assert.Equal(Step2.Z, tutorial.step2);
            Assert.False(tutorial.bossNotify.activeSelf);
            Assert.True(tutorial.joysticks.activeSelf);
            Assert.True(tutorial.localPlayer.isMove);

            GameSparksManager.Instance.applicationUser.tutorial = 2;
            SceneManager.LoadScene("Tutorial");
            Run(0.1f);
            tutorial = TutorialGameManager.Instance;
            Assert.Equal(Step.STEP3, tutorial.step);
            Assert.Equal(Step3.A, tutorial.step3);
            Assert.Equal(3, tutorial.listBot.Count);
            Assert.InRange(tutorial.timer, 130f, 135f);
        }

        // The tutorial scene played after a login at that tutorial step.
        TutorialGameManager StartTutorial(int step)
        {
            ChangeLogin(login => login["scriptData"]["player"]["tutorial"] = step);
            StartGameUntil(() => MainMenu.instand != null && !MainMenu.instand.loading_bar1.gameObject.activeSelf && GameSparksManager.Instance.connected);
            Answer("LogEventRequest.CHANGETUTORIAL", r => "{\"scriptData\":{\"tutorial\":" + r.GetInt("TUTORIAL") + "}}");
            SceneManager.LoadScene("Tutorial");
            Run(0.1f);
            return TutorialGameManager.Instance;
        }

        // The trainer's line has shown for a second: a tap goes on.
        static void SkipTalk()
        {
            Run(1.1f);
            EngineHost.Tap();
            Run(0.1f);
        }
    }
}
