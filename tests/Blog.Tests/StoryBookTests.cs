/*
 * Checks the story book model without any menu. OpenBook starts a new save, sets the language to
 * _usa, builds the book with GlobalVariables.SetStoryBook and returns it. One test checks the
 * chapter list, the chapter states, a localized name and the actors. The other walks the first
 * scene: ReadCurrentScene comes first, GetNextLine returns null at the end of a story item,
 * GetNextStoryItem moves on, and SetAnswer returns the chosen answer's actions and makes its
 * response lines current.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Blog.Tests
{
    public class StoryBookTests
    {
        static StoryBook OpenBook()
        {
            Game.NewSave();
            GeneralGlobalVariables.SetMyLanguge("_usa");
            GlobalVariables.SetStoryBook();
            return GlobalVariables.storyBook;
        }

        [Fact]
        public void TheStoryBookHoldsEveryChapterWithItsStateAndTheActors()
        {
            var book = OpenBook();
            // There are seven chapters in order: six numbered ones and then the promotion entry.
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "teenStory" }, book.listChapter.Select(c => c.name));
            Assert.Equal(GlobalEnum.ChapterStatus.FreeToUnlock, book.listChapter[3].state);
            Assert.Equal(GlobalEnum.ChapterStatus.Lock, book.listChapter[4].state);
            Assert.Equal(GlobalEnum.ChapterStatus.End, book.listChapter[5].state);
            Assert.Equal(GlobalEnum.ChapterStatus.Promotion, book.listChapter[6].state);
            Assert.Equal("A New Blog", book.listChapter[0].dicNameLanguages["_usa"]);
            Assert.NotNull(book.GetActorData("Me"));
            Assert.NotNull(book.GetActorData("Steven"));
        }

        [Fact]
        public void WalkingTheFirstSceneGivesTheLinesTheChoiceAndTheChosenResponse()
        {
            var book = OpenBook();
            book.ReadCurrentScene();
            Assert.Equal("Monday morning. The sun is shining over the city.", book.GetCurrentLine().textLine);
            Assert.Equal("SoundAction", book.GetNextLine().actions[0].function);
            // The first story item ends after two lines, so the next item has to be fetched
            // explicitly.
            Assert.Null(book.GetNextLine());
            book.GetNextStoryItem();
            Assert.Equal("Me", book.GetCurrentLine().actor);
            Assert.Equal(GlobalEnum.ActorEmotion.Smile, book.GetCurrentLine().emotion);
            book.GetNextStoryItem();
            Assert.Equal("What should I wear today?", book.GetCurrentQuestion().textLine);
            Assert.Equal(2, book.GetListAnswer().Count);
            // Index 1 picks the second of the two answers.
            var actions = book.SetAnswer(1);
            Assert.Equal("SetMyClothes", actions[0].function);
            Assert.Equal("The uniform looks smart on you.", book.GetCurrentLine().textLine);
            Assert.Equal("Rules are rules!", book.GetNextLine().textLine);
            Assert.Null(book.GetNextLine());
        }
    }
}
