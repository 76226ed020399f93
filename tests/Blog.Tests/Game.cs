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

        /// <summary>Starts the game again on the same save folder, as after closing the app.</summary>
        public static void Restart(string scene = null)
        {
            Scenes.SceneList.Register();
            Host.Start(scene, DataDir);
        }
    }
}
