using System;
using System.Linq;
using System.Text.Json.Nodes;
using GameSparks.Core;
using TankIO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TankIO.Tests
{
    // Each test starts from a fresh engine, as a new run of the player would.
    // An exception the game's code throws while a test runs (Unity logs it and goes on) fails it.
    public abstract class GameTest : IDisposable
    {
        protected GameTest()
        {
            EngineHost.Reset();
            // The game's count of the player's recent places, kept for the run (it tunes the bots),
            // and the coins the booster holds back for the next match.
            GameSparksManager.totalTop1 = 0;
            GameSparksManager.totalCoinCos = 0;
        }

        public void Dispose()
        {
            if (EngineHost.Exceptions.Count > 0)
            {
                throw new Exception("the game threw:\n" + string.Join("\n", EngineHost.Exceptions.Select(e => e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace)));
            }
        }

        // Runs the game from build index 0 as a device that played before as a guest, until the
        // menu has loaded the player.
        protected MainMenu StartGame()
        {
            return StartGameUntil(() => MainMenu.instand != null && !MainMenu.instand.loading_bar1.gameObject.activeSelf);
        }

        // A quick battle with these skills in the three buttons, until the local tank is in it.
        protected GameController EnterBattle(int skill1, int skill2, int skill3)
        {
            PlayerPrefs.SetInt("sk1", skill1);
            PlayerPrefs.SetInt("sk2", skill2);
            PlayerPrefs.SetInt("sk3", skill3);
            MainMenu menu = StartGame();
            menu.gearUpController.SetRoomType(0);
            menu.gearUpController.PressFightBtn();
            RunUntil(() => GameController.GetInstance() != null && GameController.GetInstance().localPlayer != null, 10f);
            Run(0.1f);
            return GameController.GetInstance();
        }

        protected MainMenu StartGameUntil(Func<bool> done)
        {
            PlayerPrefs.SetInt("typeLogin", 0);
            SceneManager.LoadScene(0);
            RunUntil(done, 30f);
            return MainMenu.instand;
        }

        // The login answer of the stand-in's data file, changed before a start (the answer to
        // the device login, or to another login request).
        protected static void ChangeLogin(Action<JsonObject> change, string request = "DeviceAuthenticationRequest")
        {
            string file = System.IO.Path.Combine(AppContext.BaseDirectory, "stubs", "GameSparks", "answers.json");
            JsonObject login = JsonNode.Parse(System.IO.File.ReadAllText(file))["DeviceAuthenticationRequest"].AsObject();
            change(login);
            Answer(request, login.ToJsonString());
        }

        protected static void Run(float seconds)
        {
            EngineHost.Run(seconds);
        }

        protected static void RunUntil(Func<bool> done, float maxSeconds)
        {
            if (!EngineHost.RunUntil(done, maxSeconds))
            {
                throw new TimeoutException("not reached in " + maxSeconds + " s of game time; last lines:\n" + string.Join("\n", EngineHost.Log.Skip(Math.Max(0, EngineHost.Log.Count - 15))));
            }
        }

        // The server's answer to a request, as a function of what was sent.
        protected static void Answer(string key, string json)
        {
            GSStandIn.SetAnswer(key, request => GSStandIn.FromJson(json));
        }

        protected static void Answer(string key, Func<GSData, string> json)
        {
            GSStandIn.SetAnswer(key, request => GSStandIn.FromJson(json(request)));
        }

        // The last request sent with this event key (or request type).
        protected static GSData Sent(string key)
        {
            GSStandIn.SentRequest sent = GSStandIn.Sent.LastOrDefault(r => r.EventKey == key || r.RequestType == key);
            return sent == null ? null : sent.Data;
        }
    }
}
