// Job 17: the blog. A returning player's progress is set as saved preferences, then the blog opens as the story's
// SetTitle action (GlobalVariables.SetNewBlog) and ScenaControler.GoToBlog take the player there.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Blog.Tests
{
    public class BlogTests
    {
        const string List = "Canvas/Blogs/Viewport/Content/";

        /// <summary>A returning player in that chapter (index), started to the main menu.</summary>
        static void Player(int chapter, string blogStateXml = null)
        {
            Game.NewSave();
            PlayerPrefs.SetString("choosenLanguage", "_usa");
            PlayerPrefs.SetInt("currentChapter", chapter);
            PlayerPrefs.SetInt("currentScene", 0);
            PlayerPrefs.Save();
            if (blogStateXml != null) File.WriteAllText(Path.Combine(Game.DataDir, "BlogState.xml"), blogStateXml);
            Game.Restart();
            Host.Wait(10);
            Assert.Equal("MainMenu", Host.Scene);
        }

        /// <summary>What the SetTitle_i_j action does (GlobalVariables.SetNewBlog) up to its tap on ButtonBlog.</summary>
        static void SetTitle(int blog, int title)
        {
            PlayerPrefs.SetInt("Blog_" + blog, title);
            GlobalVariables.newBlogId = blog;
        }

        /// <summary>ButtonBlog: ScenaControler.GoToBlog, then the cover's event loads the blog.</summary>
        static string OpenBlog()
        {
            GlobalVariables.isNextScene = 4;
            SceneManager.LoadScene("BlogScene");
            Host.Wait(1);
            Assert.Equal("BlogScene", Host.Scene);
            return Host.Look();
        }

        static string Text(string path) { return Host.At(path).GetComponent<TMPro.TextMeshProUGUI>().text; }

        static XElement[] States() { return XElement.Load(Path.Combine(Game.DataDir, "BlogState.xml")).Elements("blog").ToArray(); }

        [Fact]
        public void TheBlogShowsThePostsWithTheChosenTitleAndOpensAPostWithItsComments()
        {
            Player(2);
            SetTitle(2, 1);
            var look = OpenBlog();
            Assert.Contains(List + "Blog_0/Title: Hello from Player!", look);
            Assert.Contains(List + "Blog_1/Title: Party Night", look);
            Assert.Contains(List + "Blog_2/Title: The Attic Mystery", look);
            Assert.DoesNotContain("Blog_3", look);
            var states = States();
            Assert.Equal(3, states.Length);
            Assert.Equal(states[2].Element("likes").Value, Text(List + "Blog_2/Likes"));
            Assert.Equal(states[2].Element("comments").Value, Text(List + "Blog_2/Comments"));
            Assert.DoesNotContain("NewPostPopUp", look);

            Host.Click(List + "Blog_2");
            look = Host.Look();
            Assert.Contains("Canvas/BlogPreview/Title: The Attic Mystery", look);
            Assert.Contains("Canvas/BlogPreview/Likes: " + states[2].Element("likes").Value, look);
            Assert.Contains("Comment(Clone)/Content: I love mysteries!", look);
            Assert.Contains("Comment(Clone)/Content: Open the box, Player!", look);

            Host.Click("Canvas/BlogPreview/ButtonClose");
            Host.Click(List + "Blog_0");
            look = Host.Look();
            Assert.Contains("Canvas/BlogPreview/Title: Hello from Player!", look);
            Assert.Equal(3, look.Split('\n').Count(l => l.Contains("Comment(Clone)")));

            Host.Click("Canvas/ButtonHome");
            Assert.Equal("MainMenu", Host.Scene);
            Assert.Equal(2, PlayerPrefs.GetInt("currentChapter"));
        }

        [Theory]
        [InlineData(1, "The Attic Mystery")]
        [InlineData(2, "Sunday Treasures")]
        [InlineData(0, "The Attic Mystery")] // no choice made: the title marked default
        public void APostsTitleIsTheOneTheStoryChoiceSet(int choice, string title)
        {
            Player(2);
            if (choice > 0) SetTitle(2, choice);
            OpenBlog();
            Assert.Equal(title, Text(List + "Blog_2/Title"));
            Assert.Equal("Hello from Player!", Text(List + "Blog_0/Title"));
        }

        [Fact]
        public void TheStateFileKeepsLikesUntilANewChapterAndGetsAStateForEachNewPost()
        {
            Player(0);
            OpenBlog();
            Assert.Null(Host.At(List + "Blog_1"));
            Assert.Equal(new[] { "250", "177", "150" }, States().Select(s => s.Element("likes").Value));
            Assert.Equal("250", Text(List + "Blog_0/Likes"));
            Assert.Equal("200", Text(List + "Blog_0/Comments"));

            var state = "<Blogs>" + string.Concat(Enumerable.Range(0, 3).Select(i =>
                "<blog><likes>" + (10 + i) + "</likes><comments>" + i + "</comments><notif>0</notif><date>1.1.2020</date></blog>")) + "</Blogs>";
            Player(1, state);
            PlayerPrefs.SetInt("LastBlogEntry", 1);
            OpenBlog();
            Assert.Equal("11", Text(List + "Blog_1/Likes"));
            Assert.Equal("1", Text(List + "Blog_1/Comments"));

            Player(3, state);
            OpenBlog();
            var states = States();
            Assert.Equal(4, states.Length);
            Assert.Equal(System.DateTime.Now.Date.ToString(), states[3].Element("date").Value);
            Assert.NotEqual("10", states[0].Element("likes").Value); // a new chapter: new likes for every post
            Assert.Equal(states[3].Element("likes").Value, Text(List + "Blog_3/Likes"));
            Assert.False(Host.At("Canvas/NewPostPopUp").activeSelf); // no SetTitle: no popup
        }

        [Fact]
        public void ANewPostFromSetTitleShowsThePopUpOnce()
        {
            Player(3);
            SetTitle(3, 1);
            var look = OpenBlog();
            Assert.Contains("Canvas/NewPostPopUp/Post: Post", look);
            Assert.Equal("Blog_4", Host.At("Canvas/NewPostPopUp/Picture").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("Summer Camp Diary", Text(List + "Blog_3/Title"));
            Assert.Equal(4, States().Length);
            Host.Click("Canvas/NewPostPopUp/ButtonClose");
            Assert.DoesNotContain("NewPostPopUp", Host.Look());

            Host.Click("Canvas/ButtonHome");
            OpenBlog();
            Assert.False(Host.At("Canvas/NewPostPopUp").activeSelf);
            Assert.Equal(4, States().Length);
        }
    }
}
