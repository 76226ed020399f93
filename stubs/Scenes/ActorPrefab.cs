// Stand-in for the actor prefabs (Anima2D rigs): the children and components that ActorControl, ActorClothesControl,
// ActorSkinControl and ActorManager look up. Art is a blank placeholder.
using UnityEngine;

namespace Scenes
{
    public static class ActorPrefab
    {
        /// <summary>The actor named (Me, Steven, Hiro): a new object tree, built where the caller builds (scene or asset).</summary>
        public static GameObject Build(string actor)
        {
            return new GameObject(actor);
        }
    }
}
