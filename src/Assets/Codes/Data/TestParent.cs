/*
 * A class with nothing in it but two empty constructors, one taking an int.
 */
namespace Blog
{
    public class TestParent
    {
        public TestParent()
        {
        }
        public TestParent(int x)
        {
        }
    }
}
