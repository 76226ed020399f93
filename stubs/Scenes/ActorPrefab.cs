// Stand-in for the actor prefabs (Anima2D rigs "Me", "Steven", "Hiro"): the children and components that ActorControl,
// ActorClothesControl, ActorSkinControl, ActorManager and the story actions look up. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using Anima2D;
using Blog;
using UnityEngine;

namespace Scenes
{
    public static class ActorPrefab
    {
        /// <summary>EditorCharacter.xml's hair types (back/front parts) and ActorClothesControl.clothes in XML order.</summary>
        public static readonly string[] HairTypes = { "Default", "Straight", "Braid", "Curls", "Ponytail", "Loose" };
        public static readonly string[] Outfits = { "SchoolUniform", "Casual", "PartyDress", "Sporty", "Summer", "Winter", "Jacket", "Pajamas", "Gala" };
        /// <summary>The custom parts: index 0 of dresses, jackets and scarfs is "none" (an empty list).</summary>
        public const int Dresses = 4, Jackets = 3, Tops = 3, Bottoms = 3, Scarfs = 2;

        /// <summary>The actor named (Me, Steven, Hiro): a new object tree, built where the caller builds (scene or asset).</summary>
        public static GameObject Build(string actor)
        {
            var root = new GameObject(actor);
            var anim = root.AddComponent<Animator>();
            foreach (var emotion in Enum.GetNames(typeof(GlobalEnum.ActorEmotion))) anim.AddLayer(emotion);
            anim.AddLayer("Talk");
            var control = Kit.Add<ActorControl>(root, "listHeadWear", new List<GameObject>(), "isMan", actor != "Me",
                "hairVivid", Mat("HairVivid"), "hairHard", Mat("HairHard"), "defaultMaterial", Mat("Default"));
            if (actor == "Hiro")
                Kit.Obj(root, "BONE_Hips/BONE_Spine_1/BONE_Spine_2/BONE_Spine_3/BONE_Neck/BONE_Head/SPRITE_Hiroki_Slem", false);
            if (actor == "Me") BuildMe(root, control);
            return root;
        }

        static void BuildMe(GameObject root, ActorControl control)
        {
            var meshes = Kit.Obj(root, "SpriteMeshes");
            // body and face: skin, eyes, lips, brows, shade
            var body = new[] { Mesh(meshes, "Body/SPRITE_Me_Body"), Mesh(meshes, "Body/SPRITE_Me_Arms") };
            var sleeves = Mesh(meshes, "Body/SPRITE_Me_Sleeves").gameObject;
            Kit.Obj(meshes, "Body/SPRITE_Me_Weapon", false);
            var face = Sprite(meshes, "Head/Face");
            Kit.Set(control, "eyeLeft", Sprite(meshes, "Head/EyeLeft"));
            Kit.Set(control, "eyeRight", Sprite(meshes, "Head/EyeRight"));
            Kit.Set(control, "skinControl", Kit.Add<ActorSkinControl>(root, "skinBody", body, "skinFace", new[] { face },
                "lips", new[] { Sprite(meshes, "Head/Lips") }, "eyebrows", new[] { Sprite(meshes, "Head/BrowLeft"), Sprite(meshes, "Head/BrowRight") },
                "shades", new[] { Sprite(meshes, "Head/Shade") }));
            // hair: SpriteMeshes/Kosa/<group>/<part>, each part with its ombre twin; hair accessories ACC_<name>
            foreach (var hair in HairTypes)
                foreach (var part in new[] { "Back/HairBack_", "Front/HairFront_" })
                {
                    Mesh(meshes, "Kosa/" + part + hair).gameObject.SetActive(hair == "Default");
                    Mesh(meshes, "Kosa/" + part + hair + "_Ombre").gameObject.SetActive(false);
                }
            foreach (var acc in new[] { "Bow", "Clip", "Crown" }) Mesh(meshes, "ACC_" + acc).gameObject.SetActive(false);
            // clothes: the predefined outfits, the custom parts, earrings, necklaces, glasses
            var clothes = Outfits.Select(o => Part(meshes, "Odeca/Outfits/" + o)).ToArray();
            var clothesControl = Kit.Add<ActorClothesControl>(root, "clothes", clothes,
                "predefinedDresses", Parts(meshes, "Odeca/Haljine/Dress_", Dresses, 1),
                "predefinedJackets", Parts(meshes, "Odeca/Jakne/Jacket_", Jackets, 1),
                "predefinedTops", Parts(meshes, "Odeca/Gornji_Delovi/Top_", Tops, 0),
                "predefinedBottoms", Parts(meshes, "Odeca/Donji_Delovi/Bottom_", Bottoms, 0),
                "predefinedScarfs", Parts(meshes, "Odeca/Marame/Scarf_", Scarfs, 1),
                "earrings", new[] { null, Off(meshes, "Head/Earrings_Pearl"), Off(meshes, "Head/Earrings_Hoop"), Off(meshes, "Head/Earrings_Star") },
                "necklaces", new[] { null, Off(meshes, "Body/Necklace_Chain"), Off(meshes, "Body/Necklace_Heart") },
                "glasses", new[] { null, Off(meshes, "Head/Glasses_Round"), Off(meshes, "Head/Glasses_Sun") },
                "currentOutfit", new List<GameObjectList>(), "coatRemoveObjects", new[] { sleeves });
            Kit.Set(control, "actorClothesControl", clothesControl);
        }

        static Material Mat(string name) { return new Material((Shader)null) { name = name }; }

        static SpriteMeshInstance Mesh(GameObject parent, string path) { return Kit.Obj(parent, path).AddComponent<SpriteMeshInstance>(); }

        static SpriteRenderer Sprite(GameObject parent, string path)
        {
            var r = Kit.Obj(parent, path).AddComponent<SpriteRenderer>();
            r.material = Mat(path);
            return r;
        }

        static GameObject Off(GameObject parent, string path) { var go = Mesh(parent, path).gameObject; go.SetActive(false); return go; }

        static GameObjectList Part(GameObject parent, string path) { return new GameObjectList { outfit = new[] { Off(parent, path) } }; }

        /// <summary>count garments path0..; those below `first` are "none" (no object).</summary>
        static GameObjectList[] Parts(GameObject parent, string path, int count, int first)
        {
            return Enumerable.Range(0, count).Select(i => i < first ? new GameObjectList { outfit = new GameObject[0] } : Part(parent, path + i)).ToArray();
        }
    }
}
