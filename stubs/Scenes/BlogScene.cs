// Stand-in for the Unity scene "BlogScene": the objects, components, fields, listeners and animation events its scripts use.
using UnityEngine;

namespace Scenes
{
    public static class BlogScene
    {
        public static void Build()
        {
        }
    }
}
