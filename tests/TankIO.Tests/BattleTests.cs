using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace TankIO.Tests
{
    // The battle (jobs 41-49): a quick battle in the game scene with the local tank and a bot.
    public class BattleTests : GameTest
    {
        [Fact]
        public void TheMoveStickDrivesTheTankAndTheAimStickTurnsItsTurret()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            Vector3 start = tank.transform.position;

            Fingers.Drag(game.ui.controls[0], 1f, 0f);
            Run(1f);
            Fingers.Release(game.ui.controls[0]);
            Assert.Equal(start.x + tank.currentMoveSpeed, tank.transform.position.x, 1);
            Assert.Equal(start.z, tank.transform.position.z, 3);
            Assert.Equal(90f, tank.transform.eulerAngles.y, 1);
            Run(0.5f);
            Assert.Equal(start.x + tank.currentMoveSpeed, tank.transform.position.x, 1);

            // The stick's first press after a drive fires nothing; the turret turns where it is pushed.
            Fingers.Drag(game.ui.controls[1], 0f, -1f);
            Run(0.2f);
            Assert.InRange(tank.turret.eulerAngles.y, 91f, 179f);
            Fingers.Release(game.ui.controls[1]);
            Run(0.1f);
            Assert.Equal(180f, tank.turret.eulerAngles.y, 1);
            Assert.Equal(tank.maxBulletNum, tank.bulletNum);
        }

        [Fact]
        public void FiringEmptiesTheMagazineWhichReloadsByItselfOrWithTheReloadButton()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            SimpleJoystick aim = game.ui.controls[1];

            for (int shot = 1; shot <= tank.maxBulletNum; shot++)
            {
                Fingers.Press(aim);
                Assert.Equal(tank.maxBulletNum - shot, tank.bulletNum);
                Assert.Equal(shot, game.listBullet.Count(b => b.owner == tank.gameObject));
                Run(tank.bulletInterval + 0.02f);
            }
            Assert.Equal("", tank.myHud_cs.skillstatus_txt.text);
            Assert.False(game.ui.reloadBullet_Btn.interactable);
            Fingers.Press(aim);
            Assert.Equal(0, tank.bulletNum);

            RunUntil(() => tank.bulletNum == tank.maxBulletNum, tank.reloadBulletTime + 0.1f);
            Assert.Equal(tank.maxBulletNum.ToString(), tank.myHud_cs.skillstatus_txt.text);
            Assert.True(game.ui.reloadBullet_Btn.interactable);

            // One shot, then the reload button: the whole magazine again after the reload time.
            Fingers.Press(aim);
            game.ui.reloadBullet_Btn.onClick.Invoke();
            Assert.Equal(0, tank.bulletNum);
            Run(tank.reloadBulletTime + 0.1f);
            Assert.Equal(tank.maxBulletNum, tank.bulletNum);
        }

        [Fact]
        public void TheAimArrowTurnsRedWhileTheGunReloadsAndBackAfter()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            ArrowTank arrow = tank.ArrowTank.GetComponent<ArrowTank>();

            // Red from the reload button until the magazine is full, then its own material again.
            Fingers.Press(game.ui.controls[1]);
            game.ui.reloadBullet_Btn.onClick.Invoke();
            Assert.Same(arrow.redMaterial, arrow.arrowRenderer.material);
            Run(tank.reloadBulletTime + 0.1f);
            Assert.NotNull(arrow.arrowRenderer.material);
            Assert.NotSame(arrow.redMaterial, arrow.arrowRenderer.material);
        }

        [Fact]
        public void ACheatedMagazineOrFireRateBansThePlayerAndQuits()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;

            tank.bulletNum = 51;
            Fingers.Press(game.ui.controls[1]);
            Assert.Equal("BANNED CODE[A2557]51", Sent("BANNEDPLAYER").GetString("REASON"));
            Assert.Equal(5592000, Sent("BANNEDPLAYER").GetInt("DURATION"));
            Assert.True(EngineHost.QuitRequested);
            Assert.Empty(game.listBullet);

            tank.bulletNum = tank.maxBulletNum;
            tank.bulletInterval = 0f;
            Fingers.Press(game.ui.controls[1]);
            Assert.Equal("BANNED CODE[2690]0.3", Sent("BANNEDPLAYER").GetString("REASON"));
            Assert.Empty(game.listBullet);
        }

        [Fact]
        public void GrapeShotBombAndFastBulletFireFromTheirButtons()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            SmartBot bot = WaitForBot(game);
            SimpleJoystick aim = game.ui.controls[1];
            Button grape = Skill1Controler.instance.GetComponent<Button>();
            Button bomb = Skill2Controler.instance.GetComponent<Button>();
            Button fast = Skill3Controler.instance.GetComponent<Button>();

            // The grape shot's button arms it; half a second on, the next shot fires three spreading
            // bullets, and two of its three shots are left.
            grape.onClick.Invoke();
            Assert.True(game.Selected_Skill_eff[0].activeSelf);
            Fingers.Press(aim);
            Assert.Equal(0, Shots(game, tank, "GrapeShot"));
            Run(tank.delaySkillTime);
            Fingers.Press(aim);
            Run(0.2f);
            Assert.Equal(3, Shots(game, tank, "GrapeShot"));
            Assert.Equal("2", grape.transform.GetChild(2).GetComponent<Text>().text);
            Assert.True(Skill1Controler.isAvaialbe);

            // The fast bullet: the skill's speed and damage.
            fast.onClick.Invoke();
            Run(tank.delaySkillTime);
            Fingers.Press(aim);
            Bullet shot = game.listBullet.Single(b => b.name.StartsWith("FastBullet"));
            Assert.Equal(40f, shot.speed);
            Assert.Equal(60, shot.damage);

            // The bomb goes off at once before the tank and hurts the bot beside it; its button cools down.
            tank.transform.position = bot.transform.position - bot.transform.forward;
            short health = bot.health;
            bomb.onClick.Invoke();
            Run(0.1f);
            Assert.Equal(1, Shots(game, tank, "Bomb"));
            Assert.Equal(health - tank.bulletDamage, bot.health);
            Assert.False(Skill2Controler.isAvaialbe);
            Assert.True(Skill2Controler.instance.curDelay_txt.enabled);
            bomb.onClick.Invoke();
            Assert.Equal(1, Shots(game, tank, "Bomb"));
        }

        [Fact]
        public void EveryBulletATwinTurretTankHasInTheAirKeepsItsOwnId()
        {
            ChangeLogin(login =>
            {
                login["scriptData"]["player"]["tanks"] = "0a-2|0b-1";
                login["scriptData"]["player"]["skins"] = "0a0|0b0";
            });
            PlayerPrefs.SetString("IDSKINUSE", "0b0");
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            SimpleJoystick aim = game.ui.controls[1];
            Assert.Equal(2, tank.countOfTurret);

            // Two shots in a row, then two volleys of the grape shot: no two flying bullets share an id.
            Fingers.Press(aim);
            Run(tank.bulletInterval + 0.02f);
            Fingers.Press(aim);
            Assert.Equal(4, Shots(game, tank, "Bullet"));
            Assert.Distinct(game.listBullet.Select(b => b.id));
            Skill1Controler.instance.GetComponent<Button>().onClick.Invoke();
            Fingers.Press(aim);
            for (int volley = 0; volley < 2; volley++)
            {
                Run(tank.delaySkillTime + 0.02f);
                Fingers.Press(aim);
            }
            Run(0.2f);
            Assert.Equal(6, Shots(game, tank, "GrapeShot"));
            Assert.Distinct(game.listBullet.Select(b => b.id));
        }

        [Fact]
        public void InvisibilitySlowZoneAndMirrorShieldWorkFromTheirButtons()
        {
            GameController game = EnterBattle(4, 5, 6);
            Player tank = game.localPlayer;
            SmartBot bot = WaitForBot(game);

            // Invisible for the skill's time; its button cools down at once.
            Skill1Controler.instance.GetComponent<Button>().onClick.Invoke();
            Assert.True(tank.isInvisible);
            Assert.False(Skill1Controler.isAvaialbe);
            Run(4.1f);
            Assert.False(tank.isInvisible);

            // The slow zone appears before the tank: the bot in it is slowed.
            tank.transform.position = bot.transform.position - bot.transform.forward * 2f;
            tank.turret.rotation = bot.transform.rotation;
            Skill2Controler.instance.GetComponent<Button>().onClick.Invoke();
            Run(0.1f);
            Assert.True(bot.tankeff_cs.slowTank.activeSelf);
            Assert.Equal(0.35f, bot.slowSpeed);
            Assert.False(Skill2Controler.isAvaialbe);

            // The mirror shield sends the bot's bullets back.
            short health = tank.currentHealth;
            Skill3Controler.instance.GetComponent<Button>().onClick.Invoke();
            Assert.True(tank.tankeff_cs.mirrorShieldObj.activeSelf);
            RunUntil(() => game.listBullet.Any(b => b.owner == tank.gameObject), 3f);
            Assert.Equal(health, tank.currentHealth);
            Run(3f);
            Assert.False(tank.tankeff_cs.mirrorShieldObj.activeSelf);
        }

        [Fact]
        public void LaserFrozenBombAndFlamethrowerWorkFromTheirButtons()
        {
            GameController game = EnterBattle(8, 7, 9);
            Player tank = game.localPlayer;
            // The fish stays down for the whole test (its bites would end the tank before the flamethrower).
            ((FishController)Object.FindObjectOfType(typeof(FishController))).Hide(90);
            SmartBot bot = WaitForBot(game);
            SimpleJoystick aim = game.ui.controls[1];
            Button laser = Skill1Controler.instance.GetComponent<Button>();
            Button frozen = Skill2Controler.instance.GetComponent<Button>();
            Button fire = Skill3Controler.instance.GetComponent<Button>();

            // The laser fires with the stick's press and burns the bot where the stick turns it,
            // for three seconds; then its button cools down.
            tank.transform.position = bot.transform.position - bot.transform.forward * 3f;
            laser.onClick.Invoke();
            Run(tank.delaySkillTime);
            short health = bot.health;
            Fingers.Drag(aim, 0f, 1f);
            Assert.True(tank.isUsingLazer);
            RunUntil(() => FollowWithStick(aim, tank, bot) && bot.health < health, 1f);
            Fingers.Release(aim);
            Run(3f);
            Assert.False(tank.isUsingLazer);
            Assert.False(Skill1Controler.isAvaialbe);

            // The frozen bomb's button waits for a touch where to throw it; a second press puts it away.
            frozen.onClick.Invoke();
            Run(0.3f);
            Assert.True(tank.isWaitForScreen);
            Assert.True(game.Selected_Skill_eff[1].activeSelf);
            frozen.onClick.Invoke();
            Assert.False(tank.isWaitForScreen);
            Assert.False(game.Selected_Skill_eff[1].activeSelf);

            // Thrown (there is no touch screen here: the throw is the RPC the touch sends) in the
            // bot's way just before the tank, it freezes the bot where it lands.
            frozen.onClick.Invoke();
            Run(0.3f);
            tank.transform.position = bot.transform.position + bot.transform.forward * 3f;
            tank.photonView.RPC("CreateBombPrezze", PhotonTargets.All, bot.transform.position + bot.transform.forward * 2f, (byte)1);
            RunUntil(() => bot.slowSpeed == 0f, 3f);
            Vector3 frozenAt = bot.transform.position;
            Run(1f);
            Assert.Equal(frozenAt, bot.transform.position);
            Run(1.5f);
            Assert.Equal(1f, bot.slowSpeed);

            // The flamethrower runs as long as the laser; meanwhile the gun does not fire.
            fire.onClick.Invoke();
            Run(tank.delaySkillTime);
            Fingers.Press(aim);
            Assert.True(tank.isUsingFire);
            int bullets = tank.bulletNum;
            Run(tank.bulletInterval);
            Fingers.Press(aim);
            Assert.Equal(bullets, tank.bulletNum);
            Run(3f);
            Assert.False(tank.isUsingFire);
            Assert.False(Skill3Controler.isAvaialbe);

            // The same flamethrower, put away, serves the bot next: when its time is up the bot's gun is free again.
            bot.photonView.RPC("CallSkill", PhotonTargets.All, (short)0, (byte)9, (byte)1, bot.id);
            Assert.True(bot.isUsingFire);
            Run(3.1f);
            Assert.False(bot.isUsingFire);
        }

        [Fact]
        public void AMirrorShieldBouncesALaserThatMeetsItSlantwise()
        {
            GameController game = EnterBattle(8, 6, 1);
            Player tank = game.localPlayer;
            ((FishController)Object.FindObjectOfType(typeof(FishController))).Hide(90);
            SmartBot bot = WaitForBot(game);
            SimpleJoystick aim = game.ui.controls[1];

            // The tank's laser on the bot's mirror shield bounces back on the tank's side.
            bot.photonView.RPC("PunMirrorShield", PhotonTargets.All, (byte)1);
            Skill1Controler.instance.GetComponent<Button>().onClick.Invoke();
            Run(tank.delaySkillTime);
            RunUntil(() =>
            {
                tank.transform.position = bot.transform.position + new Vector3(-3f, 0f, -1f);
                return FollowWithStick(aim, tank, bot) && BouncedBack();
            }, 1f);
            Fingers.Release(aim);
            Run(3f);

            // The bot's laser on the tank's mirror shield, the same.
            Skill2Controler.instance.GetComponent<Button>().onClick.Invoke();
            bot.photonView.RPC("CallSkill", PhotonTargets.All, (short)0, (byte)8, (byte)1, bot.id);
            RunUntil(() =>
            {
                tank.transform.position = bot.transform.position + new Vector3(2.5f, 0f, 0.8f);
                return BouncedBack();
            }, 1f);
        }

        [Fact]
        public void TheShieldCoversTheTankForItsTimeThenCoolsDownAndAZoneBlocksIt()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            Button shield = ShieldButton.instance.GetComponent<Button>();
            Transform zone = ((turnOffShield)Object.FindObjectOfType(typeof(turnOffShield))).transform;
            RunUntil(() => !tank.tankeff_cs.spawnEff.activeSelf, 4f);

            // Up for the level 1 time (3 s), the seconds left on the button.
            shield.onClick.Invoke();
            Assert.True(tank.tankeff_cs.spawnEff.activeSelf);
            Assert.True(game.Selected_Skill_eff[game.shieldIndex].activeSelf);
            Run(1f);
            Assert.Equal("2", shield.transform.GetChild(2).GetComponent<Text>().text);

            // Inside the zone it is hidden, and back when the tank leaves.
            Vector3 outside = tank.transform.position;
            tank.transform.position = zone.position;
            Run(0.1f);
            Assert.False(tank.tankeff_cs.spawnEff.activeSelf);
            Assert.True(tank.lockShield);
            Assert.True(game.shieldAlert_obj.activeSelf);
            tank.transform.position = outside;
            Run(0.1f);
            Assert.True(tank.tankeff_cs.spawnEff.activeSelf);
            Assert.False(game.shieldAlert_obj.activeSelf);

            // Then the button cools down for the skill's reload time (20 s); meanwhile it does nothing.
            Run(2f);
            Assert.False(tank.tankeff_cs.spawnEff.activeSelf);
            Assert.False(ShieldButton.isAvaialbe);
            shield.onClick.Invoke();
            Assert.False(tank.tankeff_cs.spawnEff.activeSelf);
            Run(20f);
            Assert.True(ShieldButton.isAvaialbe);

            // In the zone the button does not raise it.
            tank.transform.position = zone.position;
            Run(0.1f);
            Assert.Same(ShieldButton.instance.unactive_Spr, shield.GetComponent<Image>().sprite);
            shield.onClick.Invoke();
            Run(0.1f);
            Assert.False(tank.tankeff_cs.spawnEff.activeSelf);
            tank.transform.position = outside;
            Run(0.1f);
            Assert.Same(ShieldButton.instance.normal_Spr, shield.GetComponent<Image>().sprite);
        }

        [Fact]
        public void AHitLowersHealthAKillCountsAndTheDestroyedTankComesBack()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            SmartBot bot = WaitForBot(game);

            short full = bot.health;
            ShootFromBehind(game, bot);
            RunUntil(() => bot.health < full, 0.5f);
            Assert.Equal(full - tank.bulletDamage, bot.health);
            Assert.Equal(bot.health, bot.GetComponentInChildren<HUDController>().healthSlider.value);

            // The last hit destroys it: a kill for the tank, then it comes back at full health.
            bot.photonView.RPC("ReduceHealth", PhotonTargets.All, (short)1);
            ShootFromBehind(game, bot);
            RunUntil(() => !bot.gameObject.activeSelf, 0.5f);
            Run(0.1f);
            Assert.Equal(1, tank.scoreItem.Destroyed);
            Assert.Contains(bot.myName, game.ui.nameDead.text);
            RunUntil(() => bot.gameObject.activeSelf, game.respawnDelay + 0.1f);
            Assert.Equal(full, bot.health);

            // Destroyed in its turn by the bot (a bot's score is its kills less its deaths), the tank
            // waits with the countdown, then comes back at a spawn point with full health.
            int botScore = bot.scoreItem.Destroyed;
            tank.photonView.RPC("ReduceHealth", PhotonTargets.All, (short)1);
            tank.transform.position = bot.transform.position + bot.transform.forward * 2f;
            RunUntil(() => !tank.gameObject.activeSelf, 5f);
            Run(0.1f);
            Assert.Equal(1, tank.scoreItem.Bedestroyed);
            Assert.Equal(botScore + 1, bot.scoreItem.Destroyed);
            Assert.True(game.ui.relife.activeSelf);
            Assert.Equal("3", game.ui.spawnDelayText.text);
            RunUntil(() => tank.gameObject.activeSelf, game.respawnDelay + 0.1f);
            Assert.False(game.ui.relife.activeSelf);
            Assert.Equal(tank.maxHealth, tank.currentHealth);
            Assert.Equal(1f, tank.speedGift);
            Assert.Contains(tank.transform.position, game.spawPos.Select(p => p.position));
        }

        [Fact]
        public void TwoKillsInAStreakShowTheDoubleKillBanner()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            SmartBot bot = WaitForBot(game);

            // The bot destroyed by the tank, then again once it is back, within the streak's time.
            bot.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)tank.playerId);
            Assert.False(game.ui.killObj.activeSelf);
            RunUntil(() => bot.gameObject.activeSelf, game.respawnDelay + 0.1f);
            bot.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)tank.playerId);
            Assert.True(game.ui.killObj.activeSelf);
            Assert.Equal("DOUBLE KILL", game.ui.killTxt.text);
            Assert.Same(game.ui.audioCombostr2[1], game.ui.audioSource.clip);
        }

        [Fact]
        public void DestroyedTanksDropLootAndEXPOrbsThatTheTankPicksUp()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            SmartBot bot = WaitForBot(game);
            // The server's drop rates: every destroyed tank drops the first kind, 20 coins.
            GameSparksManager.Instance.configGame.BonusDropRate = new int[] { 100, 0, 0, 0, 0 };

            bot.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)tank.playerId);
            Run(0.1f);
            onTouchBonusobj coin = Object.FindObjectsOfType<onTouchBonusobj>().Single();
            Assert.Equal(0, coin.BonusType);
            Assert.Equal(3, game.listCadaver.Count(c => c.owner == bot.gameObject));

            tank.transform.position = coin.transform.position;
            Run(0.1f);
            // Its 10 coins twice over in arena 2 (420 trophies).
            Assert.Equal(20, game.totalCoinObtained);
            Assert.Empty(Object.FindObjectsOfType<onTouchBonusobj>());

            // An EXP orb on the ground where the tank is (there is no gravity here to bring it down).
            Cadaver orb = game.listCadaver.First();
            orb.transform.position = tank.transform.position;
            Run(0.5f);
            Assert.DoesNotContain(orb, game.listCadaver);
            Assert.Equal(orb.EXP + "/150 XP", game.ui.curExp_txt.text);

            // The player's tank drops as much.
            Vector3 wreck = tank.transform.position;
            tank.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)bot.playerId);
            Run(0.1f);
            coin = Object.FindObjectsOfType<onTouchBonusobj>().Single();
            Assert.Equal(0, coin.BonusType);
            Assert.Equal(wreck, coin.transform.position);
        }

        [Fact]
        public void ACoinPickedUpInArena3IsWorthThreeTimesItsValueInArena1()
        {
            ChangeLogin(login => login["scriptData"]["player"]["Score"] = 800);
            GameController game = EnterBattle(1, 2, 3);
            Assert.Equal("SingleMode3", SceneManager.GetActiveScene().name);

            // A destroyed tank's drop of 10 coins, where the tank is.
            game.localPlayer.photonView.RPC("CreateBonusobj", PhotonTargets.All, (byte)1);
            Run(0.1f);
            Assert.Equal(30, game.totalCoinObtained);
        }

        [Fact]
        public void EachKindOfGiftGivesItsBoostToTheTankThatTakesIt()
        {
            GameController game = EnterBattle(1, 2, 3);
            float start = Time.time;
            Player tank = game.localPlayer;
            int treasures = GameSparksManager.Instance.giftSceneCount;
            tank.photonView.RPC("ReduceHealth", PhotonTargets.All, (short)100);

            // 0 heals 30 %, 1 speeds up, 3 doubles the damage for a while.
            TakeGifts(game, 0, 1, 3);
            Assert.Equal(100 + (int)(tank.maxHealth * 0.3f), tank.currentHealth);
            Assert.Equal(1.2f, tank.speedGift);
            Assert.True(tank.boostSpeed_obj.activeSelf);
            Assert.True(game.reloadBulletTimes[tank.playerId] > Time.time);

            // 4 gives 40 EXP, or 50 one time in three (as here), 5 halves the reload time, 2 raises the tank's level.
            TakeGifts(game, 4, 5, 2);
            Assert.Equal("50/150 XP", game.ui.curExp_txt.text);
            Assert.True(tank.isActiveSuperInterVal);
            Assert.Equal(1, tank.TankLV);
            Assert.Equal("2", game.ui.tanklv_txt.text);

            // 6 refills the magazine, 7 is a treasure card.
            Fingers.Press(game.ui.controls[1]);
            Assert.Equal(tank.maxBulletNum - 1, tank.bulletNum);
            TakeGifts(game, 6, 7);
            Assert.Equal(tank.maxBulletNum, tank.bulletNum);
            Assert.Equal(treasures + 1, GameSparksManager.Instance.giftSceneCount);

            // The master's own schedule: a gift at every point 30 to 44 s into the match, after its
            // 6 s warning.
            Assert.True(Time.time - start < 30f);
            RunUntil(() => GifManager.instant.GifListinfo.All(taken => taken), 51f - (Time.time - start));
        }

        [Fact]
        public void TheTankStayingOnTheGalaxyStoneBecomesTheRobotUntilDestroyed()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            Gif_Obj stone = game.powerObj;
            short health = tank.maxHealth;

            // Driven onto the stone, it takes two seconds there.
            Vector3 way = (stone.transform.position - tank.transform.position).normalized;
            Fingers.Drag(game.ui.controls[0], way.x, way.z);
            RunUntil(() => Vector3.Distance(tank.transform.position, stone.transform.position) < 0.5f, 5f);
            Fingers.Release(game.ui.controls[0]);
            Assert.True(stone.Ui_obj.activeSelf);
            Run(1.5f);
            Assert.False(tank.isSuperRobo);
            RunUntil(() => tank.isSuperRobo, 0.6f);
            Run(0.1f);
            Assert.False(stone.gameObject.activeSelf);
            Assert.Same(tank.gameObject, game.LV5Target);
            Assert.Equal(1, tank.TankLV);
            Assert.Equal(1, tank.scoreItem.GalaxyStone);
            Assert.True(tank.tankObj.transform.GetChild(2).gameObject.activeSelf);
            Assert.Equal((short)(health * GameSparksManager.Instance.configGame.roboBonusDamage), tank.maxHealth);

            // Destroyed, the robot gives the stone back to be taken again.
            tank.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)-1);
            Assert.True(stone.gameObject.activeSelf);
            Assert.True(game.haveStoneRobot);
            Assert.False(tank.isSuperRobo);
            RunUntil(() => tank.gameObject.activeSelf, game.respawnDelay + 0.1f);
            Assert.False(tank.tankObj.transform.GetChild(2).gameObject.activeSelf);
            tank.transform.position = stone.transform.position;
            RunUntil(() => tank.isSuperRobo, 2.5f);
        }

        [Fact]
        public void TheFishBitesTheTankAndDropsAGiftWhenShotWhileUp()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            FishController fish = (FishController)Object.FindObjectOfType(typeof(FishController));
            SimpleJoystick aim = game.ui.controls[1];
            short health = tank.currentHealth;

            // It swims to the tank, comes up and bites.
            RunUntil(() => fish.isAttack, 90f);
            RunUntil(() => tank.currentHealth < health, 1f);
            Assert.Equal(0, (health - tank.currentHealth) % fish.damage);

            // Up, it can be hit: two shots and it sinks for good, leaving a gift the tank takes.
            Fingers.Press(aim);
            Run(tank.bulletInterval + 0.02f);
            Fingers.Press(aim);
            RunUntil(() => !fish.gameObject.activeSelf, 0.5f);
            GiftInSceneController gift = (GiftInSceneController)Object.FindObjectOfType(typeof(GiftInSceneController));
            int treasures = GameSparksManager.Instance.giftSceneCount;
            tank.transform.position = gift.transform.position;
            Run(0.1f);
            Assert.Equal(treasures + 1, GameSparksManager.Instance.giftSceneCount);
            Assert.Null(Object.FindObjectOfType(typeof(GiftInSceneController)));
        }

        [Fact]
        public void TheFrogMotherShotDeadLeavesABroodThatBurstsOnTheTank()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            FrogControl mother = game.frogMother;
            SimpleJoystick aim = game.ui.controls[1];
            RunUntil(() => !tank.tankeff_cs.spawnEff.activeSelf, 4f);

            // Shot from close by until she dies: a gift and a frog for the tank where she was.
            Fingers.Drag(aim, 0f, 1f);
            Fingers.Release(aim);
            for (int shot = 0; mother.gameObject.activeSelf && shot < 20; shot++)
            {
                tank.transform.position = mother.transform.position - Vector3.forward * 4f;
                Run(tank.bulletNum > 0 ? tank.bulletInterval + 0.02f : tank.reloadBulletTime + 0.1f);
                Fingers.Press(aim);
                Run(0.2f);
            }
            Assert.False(mother.gameObject.activeSelf);
            Assert.NotNull(Object.FindObjectOfType(typeof(GiftInSceneController)));
            FrogChildControl child = game.frogChildArr.Single();
            Assert.Same(tank.transform, child.transAttack);

            // It hops to the tank and bursts on it; then the mother is back, for one life less.
            short health = tank.currentHealth;
            RunUntil(() => !child.gameObject.activeSelf, 5f);
            Assert.Equal(health - child.damage, tank.currentHealth);
            Assert.True(mother.gameObject.activeSelf);
            Assert.Equal(mother.maxHealth, mother.health);
            Assert.Equal(2, game.countRespawnFrog);
        }

        [Fact]
        public void TheFrogMotherRestsAtHerPointThenHopsOnThreeStepsAheadOfHerself()
        {
            FrogControl mother = EnterBattle(1, 2, 3).frogMother;

            // At her point she rests three seconds, then hops on from there, not toward the middle.
            RunUntil(() => mother.transMove == Vector3.zero, 30f);
            Vector3 rest = mother.transform.position;
            RunUntil(() => mother.transMove != Vector3.zero, 3.5f);
            RunUntil(() => mother.transMove == Vector3.zero, 10f);
            Assert.InRange(Vector3.Distance(rest, mother.transform.position), 2.3f, 3.7f);
        }

        [Fact]
        public void ABotJoinsOnTheTimerAndFightsTheTankThatComesNear()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            SmartBot bot = WaitForBot(game);
            Assert.Equal(LocalizationText.GetText("joinGameAlert").Replace("#NAME", bot.myName), game.ui.log_txt.text);
            Assert.Contains(bot.scoreItem, game.ScoreMG.scoreIndex);

            short health = tank.currentHealth;
            tank.transform.position = bot.transform.position + bot.transform.forward * 2f;
            RunUntil(() => tank.currentHealth < health, 5f);
            Assert.Same(tank.transform, bot.transAttack);
        }

        [Fact]
        public void ABotThatSightsTheTankJustOutOfReachNeverTakesItselfAsItsTarget()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            SmartBot bot = WaitForBot(game);

            // Within the bot's sight (3.5 units) but not its reach (3): it goes for the tank, never for itself.
            tank.transform.position = bot.transform.position + bot.transform.forward * 3.2f;
            for (int frame = 0; frame < 25; frame++)
            {
                Run(EngineHost.FrameTime);
                Assert.NotSame(bot.transform, bot.transAttack);
            }
            Assert.Same(tank.transform, bot.transAttack);
        }

        [Fact]
        public void ABotRoamingTheMapComesToTheTankThatWaitsOnItsWay()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            SmartBot bot = WaitForBot(game);

            // The tank waits at one of the points bots wander between, until the bot comes to fight it.
            tank.transform.position = game.spawnManager[3].position;
            RunUntil(() => bot.transAttack == tank.transform, 30f);
        }

        [Fact]
        public void AQuickChatIconShowsItsPhraseOverTheTankForAMoment()
        {
            GameController game = EnterBattle(1, 2, 3);
            Player tank = game.localPlayer;
            string[] phrases = GameSparksManager.Instance.configGame.promotionStr.Split('|');
            Transform icons = iconManager.instant.iconMain;
            Assert.Equal(phrases[2], icons.GetChild(2).GetChild(0).GetComponent<Text>().text);

            iconManager.instant.ClickIcon(2);
            DestroyMe bubble = tank.myHud_cs.GetComponentInChildren<DestroyMe>();
            Assert.Equal(phrases[2], bubble.iconText.text);
            Run(bubble.lifeTime + 0.1f);
            Assert.Null(tank.myHud_cs.GetComponentInChildren<DestroyMe>());

            // Bots say one of the players' phrases now and then.
            SmartBot bot = WaitForBot(game);
            RunUntil(() => bot.GetComponentInChildren<DestroyMe>() != null, 40f);
            Assert.Contains(bot.GetComponentInChildren<DestroyMe>().iconText.text, phrases);
        }

        // The master sends a gift of each type to a spawn point; after its warning, the tank goes
        // over each one, then back.
        static void TakeGifts(GameController game, params int[] types)
        {
            Vector3 home = game.localPlayer.transform.position;
            for (int i = 0; i < types.Length; i++)
            {
                game.photonView.RPC("GiftMsg", PhotonTargets.All, (byte)i, (byte)types[i]);
            }
            Run(6.1f);
            for (int i = 0; i < types.Length; i++)
            {
                Gif_Obj gift = GifManager.instant.GetComponentsInChildren<Gif_Obj>().Single(g => g.index == i);
                Assert.Equal(types[i], gift.type);
                game.localPlayer.transform.position = gift.transform.position;
                Run(0.1f);
                Assert.False(GifManager.instant.GifListinfo[i]);
            }
            game.localPlayer.transform.position = home;
        }

        // Bullets of that kind the tank fired that are flying.
        static int Shots(GameController game, Player tank, string kind)
        {
            return game.listBullet.Count(b => b.owner == tank.gameObject && b.name.StartsWith(kind));
        }

        // The laser's beam, coming along +x and +z, met a mirror shield and bounced back along -x
        // (its spark where it met the shield), going on 7 units as it hits nothing.
        static bool BouncedBack()
        {
            LazerBullet laser = (LazerBullet)Object.FindObjectOfType(typeof(LazerBullet));
            if (laser == null || laser.effTemp[0] == null || laser.effTemp[1] == null)
            {
                return false;
            }
            Vector3 bounce = laser.effTemp[0].transform.position - laser.effTemp[1].transform.position;
            return Mathf.Abs(bounce.magnitude - 7f) < 0.01f && bounce.x < 0f && bounce.z > 0f;
        }

        // The stick turned along the bot's way, then a shot from two units behind it: the bullet
        // catches it up.
        static void ShootFromBehind(GameController game, SmartBot bot)
        {
            Player tank = game.localPlayer;
            Vector3 way = bot.transform.forward;
            Fingers.Drag(game.ui.controls[1], way.x, way.z);
            Fingers.Release(game.ui.controls[1]);
            Run(tank.bulletInterval + 0.02f);
            tank.transform.position = bot.transform.position - way * 2f;
            Fingers.Press(game.ui.controls[1]);
        }

        // The aim stick pushed toward the bot, as a player follows it.
        static bool FollowWithStick(SimpleJoystick aim, Player tank, SmartBot bot)
        {
            Vector3 way = (bot.transform.position - tank.transform.position).normalized;
            Fingers.Drag(aim, way.x, way.z);
            return true;
        }

        // The first bot, once its spawn shield is down.
        static SmartBot WaitForBot(GameController game)
        {
            RunUntil(() => game.listSmartBot.Count == 1 && !game.listSmartBot[0].tankeff_cs.spawnEff.activeSelf, 45f);
            return game.listSmartBot[0];
        }

    }

    // A finger on an on-screen joystick.
    static class Fingers
    {
        // Pressed, then moved towards (x, y) and held.
        public static void Drag(SimpleJoystick stick, float x, float y)
        {
            PointerEventData down = new PointerEventData(null) { position = new Vector2(100f, 100f) };
            stick.OnPointerDown(down);
            stick.OnBeginDrag(down);
            stick.OnDrag(new PointerEventData(null) { position = new Vector2(100f + x * stick.radius, 100f + y * stick.radius) });
        }

        public static void Release(SimpleJoystick stick)
        {
            stick.OnPointerUp(new PointerEventData(null));
        }

        // A tap.
        public static void Press(SimpleJoystick stick)
        {
            stick.OnPointerDown(new PointerEventData(null) { position = new Vector2(100f, 100f) });
            Release(stick);
        }
    }
}
