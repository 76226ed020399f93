// Stand-in for the shop part of the Unity scene "MainMenu": the shop panel, coins, fast pass, quests, loyalty, share.
using UnityEngine;

namespace Scenes
{
    public static class MainMenuShop
    {
        /// <summary>Called by MainMenu.Build with the scene's Canvas.</summary>
        public static void Build(Transform canvas)
        {
        }
    }
}
