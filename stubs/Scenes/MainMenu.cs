// Stand-in for the Unity scene "MainMenu": the objects, components, fields, listeners and animation events its scripts use.
using UnityEngine;

namespace Scenes
{
    public static class MainMenu
    {
        public static void Build()
        {
        }
    }
}
