// Stand-in for the Unity scene "EditorCharacter": the objects, components, fields, listeners and animation events its scripts use.
using UnityEngine;

namespace Scenes
{
    public static class EditorCharacter
    {
        public static void Build()
        {
        }
    }
}
