// The start: plays the Unity player's part for scene 0. It creates the objects scene 0 holds, runs
// frames, prints what OnGUI draws, passes the product key the user types to the text field and
// presses OK, and ends once the message stays or the application quits.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        UnityHost.LevelNames = new[] { "AutoLoad", "Main" };
        GameObject loadingMenu = new GameObject("LoadingMenu");
        GameObject loadingSprite = new GameObject("LoadingSprite");
        loadingSprite.transform.parent = loadingMenu.transform;
        loadingSprite.AddComponent<UISprite>();
        new GameObject("AutoLoad").AddComponent<AutoLoadFirstScene>();

        string shown = null;
        int unchangedFrames = 0;
        while (!UnityHost.QuitRequested && UnityHost.LoadedLevel == 0 && unchangedFrames < 150)
        {
            UnityHost.Frame(0.02f);
            string drawn = string.Join("\n", UnityHost.GuiDrawn);
            if (drawn != shown)
            {
                Console.WriteLine("---- screen ----\n" + drawn);
                shown = drawn;
                unchangedFrames = 0;
            }
            else
            {
                unchangedFrames++;
            }
            if (UnityHost.GuiDrawn.Exists(d => d.StartsWith("TextField:")))
            {
                Console.Write("product key> ");
                string key = Console.ReadLine() ?? string.Empty;
                UnityHost.TypeText(key.Trim());
                UnityHost.Frame(0.02f);
                UnityHost.PressButton("OK");
                UnityHost.Frame(0.02f);
            }
            Thread.Sleep(20);
        }
        if (UnityHost.LoadedLevel != 0)
        {
            Console.WriteLine("level loaded: " + UnityHost.LoadedLevelName);
        }
    }
}
