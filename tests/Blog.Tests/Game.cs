// The tests' host: a fresh save folder for each test, the game started as the Player starts it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Blog.Tests
{
    public static class Game
    {
        public static string DataDir { get; private set; }

        /// <summary>Starts the game on the scene (scene 0 when null) with a new, empty save folder.</summary>
        public static void Start(string scene = null)
        {
            NewSave();
            Restart(scene);
        }

        /// <summary>A new, empty save folder, open for PlayerPrefs before the game starts (a returning player's state).</summary>
        public static void NewSave()
        {
            DataDir = Path.Combine(Path.GetTempPath(), "blog-tests", Guid.NewGuid().ToString("N"));
            Engine.Reset(DataDir);
        }

        /// <summary>A fresh game, taken by a first-run player through the story-language and name panels to the chapter list.</summary>
        public static void ToMainMenu(string language = "_usa", string name = "Ana")
        {
            Start();
            for (int i = 0; i < 30 && Host.Scene != "MainMenu"; i++) Host.Wait(1);
            Host.Click("Canvas/StartLanguage/Holder/" + language);
            Host.Type("Canvas/InsertName/InputField", name);
            Host.Click("Canvas/InsertName/ButtonOK");
            Host.Click("Canvas/MainMenu/PlayBtn");
        }

        /// <summary>Starts the game again on the same save folder, as after closing the app.</summary>
        public static void Restart(string scene = null)
        {
            Scenes.SceneList.Register();
            Host.Start(scene, DataDir);
        }
    }
}
