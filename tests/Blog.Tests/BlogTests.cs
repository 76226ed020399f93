// The blog. A returning player's progress is set as saved preferences; the blog opens from the story's SetTitle
// action, or (rule tests) as ScenaControler.GoToBlog takes the player there.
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
        /// <summary>
        /// Every post is a BlogItem(Clone) with the same path, so a trailing [k] picks the k-th
        /// post: List + "/Title[2]" is the third post's title, and List + "[2]" is its button.
        /// </summary>
        const string List = "Canvas/Blogs/Viewport/Content/BlogItem(Clone)";

        /// <summary>A returning player in that chapter (index), started to the main menu.</summary>
        static void Player(int chapter, string blogStateXml = null, int storyItem = 0)
        {
            Game.NewSave();
            PlayerPrefs.SetString("choosenLanguage", "_usa");
            PlayerPrefs.SetString("myname", "Mia");
            PlayerPrefs.SetInt("currentChapter", chapter);
            PlayerPrefs.SetInt("currentScene", 0);
            PlayerPrefs.SetInt("currentStoryItem", storyItem);
            PlayerPrefs.SetInt("currentAnswer", -1);
            // The preferences, and BlogState.xml when one is given, are in place before
            // Game.Restart, so the game starts with them; without blogStateXml any existing state
            // file is left as it is.
            PlayerPrefs.Save();
            if (blogStateXml != null) File.WriteAllText(Path.Combine(Game.DataDir, "BlogState.xml"), blogStateXml);
            Game.Restart();
            // Ten simulated seconds let the start finish before the MainMenu check.
            Host.Wait(10);
            Assert.Equal("MainMenu", Host.Scene);
        }

        /// <summary>ButtonBlog: ScenaControler.GoToBlog, then the cover's event loads the blog.</summary>
        static string OpenBlog()
        {
            GlobalVariables.isNextScene = 4;
            SceneManager.LoadScene("BlogScene");
            // One simulated second lets BlogScene load and fill its list before Look reads it.
            Host.Wait(1);
            Assert.Equal("BlogScene", Host.Scene);
            return Host.Look();
        }

        static string Text(string path) { return Host.At(path).GetComponent<TMPro.TextMeshProUGUI>().text; }

        static string[] Titles()
        {
            // Probes Title[0] to Title[8] and stops at the first missing one, so at most nine
            // titles come back; with three posts, Title[3] is null and three titles are returned.
            return Enumerable.Range(0, 9).Select(i => Host.At(List + "/Title[" + i + "]")).TakeWhile(t => t != null)
                .Select(t => t.GetComponent<TMPro.TextMeshProUGUI>().text).ToArray();
        }

        /// <summary>
        /// Reads the file again on every call, so it sees what the blog wrote; the blog elements
        /// are in file order, and the tests match element i with list item i.
        /// </summary>
        static XElement[] States() { return XElement.Load(Path.Combine(Game.DataDir, "BlogState.xml")).Elements("blog").ToArray(); }

        /// <summary>The story from that chapter's first scene, story item (the menu's play: Gameplay loads); taps Next
        /// (or the answer, when the choice is up) until the story leaves Gameplay.</summary>
        static string PlayUntilTheBlog(int chapter, int storyItem, int answer)
        {
            Player(chapter, storyItem: storyItem);
            SceneManager.LoadScene("Gameplay");
            Host.Wait(5);
            // At most ten taps, and it stops as soon as the scene leaves Gameplay; if the story
            // needs more taps, the assert below fails.
            for (int i = 0; i < 10 && Host.Scene == "Gameplay"; i++)
            {
                var choice = Host.At("Canvas/Panel/Talk/Choiceser/Answer" + answer);
                // Host.At also finds inactive objects, so the answer is tapped only while the
                // choice is shown; otherwise Next is tapped.
                Host.Click(choice != null && choice.activeInHierarchy ? Host.PathOf(choice) : "Canvas/Panel/Talk/ButtonNext");
                Host.Wait(2);
            }
            Assert.Equal("BlogScene", Host.Scene);
            return Host.Look();
        }

        [Fact]
        public void TheBlogShowsThePostsWithTheChosenTitleAndOpensAPostWithItsComments()
        {
            var look = PlayUntilTheBlog(2, 2, 1); // scene_5: "What should I call my next blog post?" -> "Sunday Treasures"
            Assert.Equal(new[] { "Hello from Mia!", "Party Night", "Sunday Treasures" }, Titles());
            // Look lists only active objects that are not faded out, so the popup's path is
            // missing when it is hidden.
            Assert.DoesNotContain("NewPostPopUp", look); // blog 2 is one of the three posts the blog starts with
            var states = States();
            Assert.Equal(3, states.Length);
            Assert.Equal(states[2].Element("likes").Value, Text(List + "/Likes[2]"));
            Assert.Equal(states[2].Element("comments").Value, Text(List + "/Comments[2]"));

            Host.Click(List + "[2]");
            look = Host.Look();
            Assert.Contains("Canvas/BlogPreview/Title: Sunday Treasures", look);
            Assert.Contains("Canvas/BlogPreview/Likes: " + states[2].Element("likes").Value, look);
            Assert.Contains("Comment(Clone)/Content: I love mysteries!", look);
            Assert.Contains("Comment(Clone)/Content: Open the box, Mia!", look);

            Host.Click("Canvas/BlogPreview/ButtonClose");
            Host.Click(List + "[0]");
            look = Host.Look();
            Assert.Contains("Canvas/BlogPreview/Title: Hello from Mia!", look);
            // Look writes one line for each non-empty visible text, so this counts the text lines
            // under the Comment(Clone) items, not the items themselves.
            Assert.Equal(3, look.Split('\n').Count(l => l.Contains("Comment(Clone)")));

            Host.Click("Canvas/ButtonHome");
            Assert.Equal("MainMenu", Host.Scene);
        }

        [Fact]
        public void TheStateFileKeepsLikesUntilANewChapterAndGetsAStateForEachNewPost()
        {
            Player(0);
            OpenBlog();
            Assert.Equal(new[] { "Hello from Mia!" }, Titles());
            // The file has three states even though chapter 0 shows only one post.
            Assert.Equal(new[] { "250", "177", "150" }, States().Select(s => s.Element("likes").Value));
            Assert.Equal("250", Text(List + "/Likes[0]"));
            Assert.Equal("200", Text(List + "/Comments[0]"));

            // Likes 10, 11, 12 and comments 0, 1, 2, so post 1 must show 11 and 1 when the likes
            // are kept.
            var state = "<Blogs>" + string.Concat(Enumerable.Range(0, 3).Select(i =>
                "<blog><likes>" + (10 + i) + "</likes><comments>" + i + "</comments><notif>0</notif><date>1.1.2020</date></blog>")) + "</Blogs>";
            Player(1, state);
            // Set after Player's restart, so it is in place only when the blog scene loads.
            PlayerPrefs.SetInt("LastBlogEntry", 1);
            OpenBlog();
            Assert.Equal("11", Text(List + "/Likes[1]"));
            Assert.Equal("1", Text(List + "/Comments[1]"));

            // The same three-state file, now with chapter 3: the blog adds a fourth state, dated
            // today in d.M.yyyy form, and draws new likes for the older posts.
            Player(3, state);
            OpenBlog();
            var states = States();
            Assert.Equal(4, states.Length);
            Assert.Equal(System.DateTime.Now.ToString("d.M.yyyy"), states[3].Element("date").Value);
            Assert.NotEqual("10", states[0].Element("likes").Value); // a new chapter: new likes for every post
            Assert.Equal(states[3].Element("likes").Value, Text(List + "/Likes[3]"));
            // Look would only show that the popup is missing, so its activeSelf is checked through
            // Host.At, which also finds inactive objects.
            Assert.False(Host.At("Canvas/NewPostPopUp").activeSelf); // no SetTitle: no popup
        }

        [Fact]
        public void APostWithCommentsAndNoLikesOpensWithItsComments()
        {
            // A single post with 0 likes and 3 comments.
            Player(0, "<Blogs><blog><likes>0</likes><comments>3</comments><notif>0</notif><date>1.1.2020</date></blog></Blogs>");
            OpenBlog();
            Host.Click(List + "[0]");
            Assert.Contains("Comment(Clone)/Content: Cute outfit!", Host.Look());
        }

        [Fact]
        public void ANewPostFromSetTitleShowsThePopUpOnce()
        {
            // Chapter 3 from story item 0, taking answer 0 at the choice.
            var look = PlayUntilTheBlog(3, 0, 0); // scene_7's title choice, SetTitle_3_1: a post the blog did not have
            Assert.Contains("Canvas/NewPostPopUp/Post: Post", look);
            Assert.Equal("Blog_4", Host.At("Canvas/NewPostPopUp/Picture").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("Summer Camp Diary", Text(List + "/Title[3]"));
            Assert.Equal(4, States().Length);
            Host.Click("Canvas/NewPostPopUp/ButtonClose");
            // Closing hides the popup, so Look no longer lists it.
            Assert.DoesNotContain("NewPostPopUp", Host.Look());

            Host.Click("Canvas/ButtonHome");
            OpenBlog();
            Assert.False(Host.At("Canvas/NewPostPopUp").activeSelf);
            // Opening the blog a second time adds no state and shows no popup, so each new post
            // gets one state and one popup.
            Assert.Equal(4, States().Length);
        }
    }
}
