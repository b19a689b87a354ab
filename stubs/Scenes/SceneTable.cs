// Stand-in for the Unity scenes and prefabs of the game, which are assets this project does not
// hold: a table of the scenes the code loads (by build index and name) and the prefabs it loads by
// name, each listing its root objects, the game's components on them and the few inspector values
// a job needs. What the table leaves unset is filled by SceneFill, as a scene of blank objects would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Scenes
{
    public static partial class SceneTable
    {
        // Build settings: index 0 is the boot scene.
        static readonly List<string> buildScenes = new List<string>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action> prefabs = new Dictionary<string, Action>();
        static readonly Dictionary<string, GameObject> loadedPrefabs = new Dictionary<string, GameObject>();
        // Art that the code loads as a folder (Resources.LoadAll): the names of its items.
        static readonly Dictionary<string, string[]> folders = new Dictionary<string, string[]>();

        static SceneTable()
        {
            EngineHost.Resetting += () => loadedPrefabs.Clear();
            AddScene("Loading", BuildBoot);
            AddScene("MainMenu", BuildMainMenu);
            AddSingleModeScenes();
            AddScene("Tutorial", BuildTutorial);
            prefabs["EarnEffect"] = BuildEarnEffect;
            prefabs["TankModelGroup"] = BuildTankModelGroup;
            prefabs["ContentArenaGroup"] = BuildContentArenaGroup;
            prefabs["Player"] = BuildPlayer;
            prefabs["HUD"] = BuildHUD;
            prefabs["TankEff"] = BuildTankEff;
            prefabs["ArrowTank"] = BuildArrowTank;
            prefabs["Bullet"] = BuildBullet;
            prefabs["Cadaver"] = BuildCadaver;
            prefabs["SmartBot0a"] = BuildSmartBot;
            prefabs["SmartBot0b"] = BuildSmartBot;
            prefabs["SmartBot1a"] = BuildSmartBot;
            prefabs["SmartBot2a"] = BuildSmartBot;
            prefabs["COIN"] = () => BuildDrop("COIN", 0);
            prefabs["COIN2"] = () => BuildDrop("COIN2", 1);
            prefabs["GEM"] = () => BuildDrop("GEM", 2);
            prefabs["TreasureKey"] = () => BuildDrop("TreasureKey", 3);
            prefabs["Energy"] = () => BuildDrop("Energy", 4);
            prefabs["GiftScene"] = BuildGiftScene;
            prefabs["FrogChild"] = BuildFrogChild;
        }

        static void AddScene(string name, Action build)
        {
            buildScenes.Add(name);
            scenes[name] = build;
        }

        public static int IndexOf(string name)
        {
            return buildScenes.IndexOf(name);
        }

        public static string NameOf(int buildIndex)
        {
            return buildIndex >= 0 && buildIndex < buildScenes.Count ? buildScenes[buildIndex] : "";
        }

        internal static void Build(string name)
        {
            EngineHost.Wake(Make(scenes[name], false));
        }

        // Runs a table entry and fills what it left unset; the objects wake only afterwards.
        static List<GameObject> Make(Action build, bool asset)
        {
            List<GameObject> previous;
            List<GameObject> made;
            bool previousAsset;
            EngineHost.BeginLoad(asset, out previous, out previousAsset);
            try
            {
                build();
                SceneFill.Fill(new List<GameObject>(EngineHost.Loading));
            }
            finally
            {
                made = EngineHost.EndLoad(previous, previousAsset);
            }
            return made;
        }

        internal static GameObject Prefab(string name)
        {
            GameObject prefab;
            if (loadedPrefabs.TryGetValue(name, out prefab))
            {
                return prefab;
            }
            Action build;
            if (!prefabs.TryGetValue(name, out build))
            {
                return null;
            }
            prefab = Make(build, true)[0];
            loadedPrefabs[name] = prefab;
            return prefab;
        }

        internal static string[] Folder(string path)
        {
            string[] names;
            return folders.TryGetValue(path, out names) ? names : new string[0];
        }
    }
}
