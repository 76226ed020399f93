// The tests' host: a fresh save folder for each test, the game started as the Player starts it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Blog.Tests
{
    public static class Game
    {
        public static string DataDir { get; private set; }

        // The time server (https://www.google.com/) pointed at a local HTTP server, which answers with a Date header:
        // no test leaves the machine.
        static readonly HttpListener timeServer = new HttpListener();

        /// <summary>
        /// Runs once, before the first use of Game, so the URL map is in the environment before any
        /// test starts the game.
        /// </summary>
        static Game()
        {
            // Port 0 lets the OS pick a free loopback port. The probe is stopped at once so the
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            timeServer.Prefixes.Add("http://127.0.0.1:" + port + "/");
            timeServer.Start();
            // Each request gets an empty response, closed at once. The loop ends when GetContext
            // throws, and that exception is swallowed.
            Task.Run(() => { try { while (true) timeServer.GetContext().Response.Close(); } catch (Exception) { } });
            Environment.SetEnvironmentVariable("BLOG_URL_MAP", "https://www.google.com/=http://127.0.0.1:" + port + "/");
        }

        /// <summary>What the game prints (OpenURL on stdout, Debug.Log on stderr) while the action runs.</summary>
        public static string Output(Action action)
        {
            // Both writers are kept so the finally restores them even when the action throws.
            TextWriter o = Console.Out, e = Console.Error;
            var w = new StringWriter();
            // One writer for both streams keeps OpenURL and Debug.Log lines in the order they were
            // printed.
            Console.SetOut(w);
            Console.SetError(w);
            try { action(); }
            finally { Console.SetOut(o); Console.SetError(e); }
            return w.ToString();
        }

        /// <summary>Starts the game on the scene (scene 0 when null) with a new, empty save folder.</summary>
        public static void Start(string scene = null)
        {
            NewSave();
            Restart(scene);
        }

        /// <summary>A new, empty save folder, open for PlayerPrefs before the game starts (a returning player's state).</summary>
        public static void NewSave()
        {
            // A new GUID per call ("N": 32 hex digits, no hyphens) means no test sees another
            // test's PlayerPrefs.
            DataDir = Path.Combine(Path.GetTempPath(), "blog-tests", Guid.NewGuid().ToString("N"));
            Engine.Reset(DataDir);
        }

        /// <summary>A fresh game, taken by a first-run player through the story-language and name panels to the chapter list.</summary>
        public static void ToMainMenu(string language = "_usa", string name = "Ana")
        {
            Start();
            // At most 30 waits for MainMenu. If it never loads, the clicks below fail instead.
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
