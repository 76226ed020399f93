// Stand-in for the Unity scene "Gameplay": the objects, components, fields, listeners and animation events its scripts use.
using UnityEngine;

namespace Scenes
{
    public static class Gameplay
    {
        public static void Build()
        {
        }
    }
}
