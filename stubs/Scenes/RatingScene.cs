// Stand-in for the Unity scene "RatingScene": the objects, components, fields, listeners and animation events its scripts use.
using UnityEngine;

namespace Scenes
{
    public static class RatingScene
    {
        public static void Build()
        {
        }
    }
}
