// Jobs 16, 18, 27: the character editor, the rating scene and the actor test scene.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

namespace Blog.Tests
{
    public class EditorTests
    {
        readonly ITestOutputHelper output;
        public EditorTests(ITestOutputHelper output) { this.output = output; }

        static void ToEditor()
        {
            Host.Wait(10);
            GlobalVariables.isNextScene = 3;
            SceneManager.LoadScene("EditorCharacter");
            Host.Wait(1);
            Assert.Equal("EditorCharacter", Host.Scene);
        }

        [Fact]
        public void Probe()
        {
            Game.Start();
            ToEditor();
            output.WriteLine(Host.Look());
        }
    }
}
