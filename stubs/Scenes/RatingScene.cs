// Stand-in for the Unity scene "RatingScene": the objects, components, fields, listeners and animation events its scripts use.
using Blog;
using UnityEngine;

namespace Scenes
{
    public static class RatingScene
    {
        public static void Build()
        {
            var me = ActorPrefab.Build("Me");
            me.transform.SetParent(Kit.Obj("Actors/Me").transform, false);

            var canvas = Kit.Obj("Canvas");
            canvas.AddComponent<MenuManager>();
            var scena = canvas.AddComponent<ScenaControler>();
            Kit.Cover(canvas.transform);
            Kit.Add<EscapeButton>(canvas, "btnHome", Kit.Button(canvas.transform, "Panel/ButtonHome", scena.GoToHome));
        }
    }
}
