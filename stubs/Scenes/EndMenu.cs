// Stand-in for the Unity scene "EndMenu": the objects, components, fields, listeners and animation events its scripts use.
using Blog;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static class EndMenu
    {
        public static void Build()
        {
            Kit.Obj("Aplikacija").AddComponent<Aplikacija>();
            var canvas = Kit.Obj("Canvas");
            canvas.AddComponent<MenuManager>();
            var scena = canvas.AddComponent<ScenaControler>();

            // the next chapter's button (play, lock or trailer), as ScrolItemChapter fills it
            var end = Kit.Obj(canvas, "MainMenu/ButtonEmptyEnd");
            end.AddComponent<Image>();
            end.AddComponent<Button>();
            Kit.Image(end.transform, "Chapter_Img");
            Kit.Tmp(end.transform, "Chapter/Text");
            Kit.Tmp(end.transform, "Chapter/TextLock");
            Kit.Button(end.transform, "Chapter/ButtonWatchVideo");
            var slider = Kit.Obj(end, "Slider");
            slider.AddComponent<Slider>();
            Kit.Tmp(slider.transform, "TextTime");
            // child 3: the locked chapter's counter, as in the main menu's chapter button
            Kit.Add<CoolDownCounter>(Kit.Obj(end, "Locker"), "counter", Kit.Tmp(end.transform, "Locker/Text"));
            Kit.Tmp(end.transform, "WatchTrailer/TextHolder/Text");
            end.transform.Find("WatchTrailer").gameObject.SetActive(false);
            Kit.Add<ScrolItemChapter>(end, "isEndChapter", true, "lockedMaterial", new Material((Shader)null), "unlockedMaterial", new Material((Shader)null));

            // the preview that the end button's chapter is set in (ScrolItemChapter.ChapterSetting) and unlocked by a
            // rewarded ad (RemoveLock): the objects it toggles, not shown as buttons here
            var preview = Kit.Obj(canvas, "ChapterPreview");
            var p = preview.transform;
            Kit.Add<ChapterPreview>(preview, "freeInText", Kit.Tmp(p, "FreeIn"), "chapterName", Kit.Tmp(p, "Name", "", false),
                "chapterNumber", Kit.Tmp(p, "Number", "", false), "bigChapterImage", Kit.Image(p, "BigImage", false),
                "playButton", Kit.Obj(p, "Play", false), "trailerButton", Kit.Obj(p, "Trailer", false),
                "coinsButton", Kit.Obj(p, "Coins", false), "locker", Kit.Obj(p, "Locker", false),
                "trailerList", new[] { "null", "null", "null", "null", "null" });
            Kit.Add<CooldownCheckerPreview>(preview, "timer", Kit.Tmp(p, "Locker/Timer/Text"));

            // the cover: closing ends in GoToNextScene; Home
            Kit.Cover(canvas.transform);
            var home = Kit.Button(canvas.transform, "Panel/ButtonMainMenu", scena.GoToHome);
            Kit.Button(canvas.transform, "Panel/ButtonEditor", scena.GoToEditorCharacter);
            Kit.Button(canvas.transform, "Panel/ButtonRating", scena.GoToRating);
            Kit.Add<EscapeButton>(canvas, "btnHome", home);
        }
    }
}
