// Stand-in for the Unity scene "UnityChan": the objects, components, fields, listeners and animation events its scripts use.
using UnityEngine;

namespace Scenes
{
    public static class UnityChan
    {
        public static void Build()
        {
        }
    }
}
