using System;
using System.Globalization;
using Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: what the Unity player does. It loads build index 0 (or, as the editor plays an open
// scene, the scene named first on the command line) and runs the player loop for the game time
// given in seconds (default 20), while the game's log goes to standard output.
//   dotnet run --project example [scene] [seconds]
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = SceneTable.NameOf(0);
        float seconds = 20f;
        foreach (string arg in args)
        {
            float value;
            if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                seconds = value;
            }
            else
            {
                scene = arg;
            }
        }
        if (SceneTable.IndexOf(scene) < 0)
        {
            Console.Error.WriteLine("No scene named '" + scene + "' in the scene table.");
            return 1;
        }
        EngineHost.Reset();
        // This device played before as a guest: the game logs it in again (PlayerPrefs "typeLogin"
        // 0); on a new device it would wait on its login choice.
        PlayerPrefs.SetInt("typeLogin", 0);
        SceneManager.LoadScene(scene);
        EngineHost.Run(seconds);
        Console.WriteLine("-- after " + seconds + " s of game time the scene is '" + SceneManager.GetActiveScene().name + "'");
        return 0;
    }
}
