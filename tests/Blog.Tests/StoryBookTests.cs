using Xunit;

namespace Blog.Tests
{
    public class StoryBookTests
    {
        [Fact]
        public void TheStoryBookLoads()
        {
            Game.Start("Loading");
            GlobalVariables.SetStoryBook();
            Assert.NotNull(GlobalVariables.storyBook);
        }
    }
}
