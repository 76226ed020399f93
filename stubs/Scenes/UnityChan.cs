// Stand-in for the Unity scene "UnityChan" (the actor test scene): the test actor and the buttons wired to ActorControl's
// test members (SetTestActor, SetTestEmo, SetTestClothes, SetTestHairType, SetTestAccessories, TestTalk).
using System;
using Blog;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static class UnityChan
    {
        public static void Build()
        {
            var me = ActorPrefab.Build("Me");
            me.transform.SetParent(Kit.Obj("Actors/Me").transform, false);
            var actor = me.GetComponent<ActorControl>();

            var canvas = Kit.Obj("Canvas").transform;
            Kit.Text(canvas, "ButtonMe/Text", "Me");
            Kit.Button(canvas, "ButtonMe", actor.SetTestActor);
            foreach (var emotion in Enum.GetNames(typeof(GlobalEnum.ActorEmotion)))
            {
                Kit.Text(canvas, "Emotions/" + emotion + "/Text", emotion);
                var b = Kit.Button(canvas, "Emotions/" + emotion);
                b.onClick.AddPersistentListener(() => actor.SetTestEmo(b));
            }
            Kit.Text(canvas, "Clothes/1/Text", "Clothes");
            var clothes = Kit.Button(canvas, "Clothes/1");
            clothes.onClick.AddPersistentListener(() => actor.SetTestClothes(clothes));
            Kit.Text(canvas, "ButtonHair/Text", "Hair");
            Kit.Button(canvas, "ButtonHair", actor.SetTestHairType);
            Kit.Text(canvas, "ButtonAccessories/Text", "Accessories");
            Kit.Button(canvas, "ButtonAccessories", actor.SetTestAccessories);
            Kit.Text(canvas, "ButtonTalk/Text", "Talk");
            var talk = Kit.Button(canvas, "ButtonTalk");
            talk.image.color = Color.green;
            talk.onClick.AddPersistentListener(() => actor.TestTalk(talk));
        }
    }
}
