using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as Unity would: sets the platform, registers the scenes, loads MainMenu and
/// plays the typed commands until input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            if (!Enum.TryParse(args[0], out RuntimePlatform platform))
            {
                Console.WriteLine("usage: dotnet run --project example [-- Android|OSXEditor]");
                return;
            }
            Host.SetPlatform(platform);
        }
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        Host.Frame();
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
            Player.Do(line);
    }
}
