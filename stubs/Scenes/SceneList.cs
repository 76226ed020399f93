// Stand-in for Unity's build settings: the scenes in build order (the index matters: LoadSceneAsync(1), buildIndex 0/1).
using UnityEngine;

namespace Scenes
{
    public static class SceneList
    {
        public static void Register()
        {
            Engine.RegisterScene("Loading", Loading.Build);
            Engine.RegisterScene("MainMenu", MainMenu.Build);
            Engine.RegisterScene("Gameplay", Gameplay.Build);
            Engine.RegisterScene("EndMenu", EndMenu.Build);
            Engine.RegisterScene("EditorCharacter", EditorCharacter.Build);
            Engine.RegisterScene("BlogScene", BlogScene.Build);
            Engine.RegisterScene("RatingScene", RatingScene.Build);
            Engine.RegisterScene("UnityChan", UnityChan.Build);
        }
    }
}
