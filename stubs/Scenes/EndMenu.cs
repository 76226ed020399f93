// Stand-in for the Unity scene "EndMenu": the objects, components, fields, listeners and animation events its scripts use.
using UnityEngine;

namespace Scenes
{
    public static class EndMenu
    {
        public static void Build()
        {
        }
    }
}
