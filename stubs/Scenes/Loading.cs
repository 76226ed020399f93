// Stand-in for the Unity scene "Loading": the objects, components, fields, listeners and animation events its scripts use.
using UnityEngine;

namespace Scenes
{
    public static class Loading
    {
        public static void Build()
        {
        }
    }
}
