// Stand-in for the Unity scene "EditorCharacter": the objects, components, fields, listeners and animation events its scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using Blog;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using TYPE = Blog.EditorScrollItem.TYPE;

namespace Scenes
{
    public static class EditorCharacter
    {
        public static void Build()
        {
            var me = ActorPrefab.Build("Me");
            me.transform.SetParent(Kit.Obj("Actors/Me").transform, false);

            var canvasGo = Kit.Obj("Canvas");
            var canvas = canvasGo.transform;
            var editor = canvasGo.AddComponent<EditorChapterManager>();   // first: its Start runs before the category buttons'
            canvasGo.AddComponent<MenuManager>();
            var scena = canvasGo.AddComponent<ScenaControler>();
            Kit.Cover(canvas);

            var ok = Kit.Button(canvas, "Panel/ButtonOK", editor.OkButton);
            Kit.Tmp(canvas, "Panel/ButtonOK/Text", "OK");
            var reset = Kit.Button(canvas, "Panel/ButtonReset", editor.Revert);
            var pseudoOk = Kit.Button(canvas, "Panel/PseudoOk", scena.GoToHome, false);
            Kit.Add<EscapeButton>(canvasGo, "btnResetEdit", reset, "btnOKEdit", ok);

            // rename: TMP_InputField shows the typed text in its Text Area/Text, which the end-edit listener passes on
            var nameText = Kit.Tmp(canvas, "Panel/Name/Text");
            var input = Kit.Obj(canvas, "Panel/Name/Input").AddComponent<TMP_InputField>();
            var inputText = Kit.Tmp(canvas, "Panel/Name/Input/Text Area/Text");
            input.onEndEdit.AddPersistentListener(s => inputText.text = s);
            input.onEndEdit.AddPersistentListener(s => editor.SetMyAvatarName(inputText));

            // coins and the shop that too few coins opens
            var shop = Kit.Obj(canvas, "Shop", false);
            Kit.Tmp(shop.transform, "Text", "Shop");
            Kit.Button(shop.transform, "ButtonClose", () => shop.SetActive(false));
            Kit.Add<ShopManager>(Kit.Obj(canvas, "Panel/Coins"), "shopPanel", shop, "coinsText", Kit.Tmp(canvas, "Panel/Coins/Text"));

            // the lists
            var izmene = Kit.Obj(canvas, "HolderZaIzmene").transform;
            var hairStyle = Kit.Obj(izmene, "HairStyle", false);
            hairStyle.AddComponent<EditorScroll>();
            var hairTypes = Content(hairStyle.transform, "ScrollHairType", true, false);
            Item(hairTypes, "HairItem", TYPE.HairType, editor, 0);
            var hairColors = Content(hairStyle.transform, "ScrollHairColor", true, false);
            Item(hairColors, "ColorItem", TYPE.HairColor, editor, 0, null);
            var hairColors2 = Content(hairStyle.transform, "ScrollHairColor2", false, false);
            Item(hairColors2, "ColorItem2", TYPE.HairColor2, editor, 0, null);
            var scroll2 = hairColors2.transform.parent.parent.gameObject;
            Button classic = null, ombre = null;
            classic = StyleButton(hairStyle.transform, "Classic", () => { editor.ChangeOmbreStatus(false); scroll2.SetActive(false); Mark(classic, ombre); });
            ombre = StyleButton(hairStyle.transform, "Ombre", () => { editor.ChangeOmbreStatus(true); scroll2.SetActive(true); Mark(ombre, classic); });
            Kit.Add<HairStyleControl>(hairStyle, "editor", editor, "classic", classic, "ombre", ombre);
            Kit.Add<EditorLanguageController>(hairStyle, "classic", classic.transform.Find("Text").GetComponent<TextMeshProUGUI>(),
                "ombre", ombre.transform.Find("Text").GetComponent<TextMeshProUGUI>());

            var skin = Content(izmene, "ScrollSkin", false);
            Item(skin, "SkinItem", TYPE.SkinColor, editor, 0);
            var eyes = Content(izmene, "ScrollEyes", false, false);
            Item(eyes, "EyeItem", TYPE.EyesColor, editor, 0, null);
            var eyeOptions = Kit.Obj(izmene, "EyeOptions", false);
            eyeOptions.AddComponent<EditorScroll>();
            var options = new[] { "EyeLeft", "EyeBoth", "EyeRight" }.Select((n, i) => EyeOption(eyeOptions.transform, n, i)).ToList();
            foreach (var o in options) Kit.Set(o, "otherOptions", options.Where(x => x != o).ToList());
            var lips = Content(izmene, "ScrollLips", false);
            Item(lips, "LipsItem", TYPE.LipsColor, editor, 1);
            var brows = Content(izmene, "ScrollEyebrows", false);
            Item(brows, "EyebrowItem", TYPE.EyebrowColor, editor, 2);
            var shades = Content(izmene, "ScrollShades", false);
            Item(shades, "ShadesItem", TYPE.ShadeColor, editor, 1);

            var outfits = Content(izmene, "ScrollOutfits", false);
            for (int i = 0; i < ActorPrefab.Outfits.Length; i++)
                { var item = Item(outfits, i.ToString(), TYPE.Clothes, editor, 0, i > 2); item.isSpecialItem = true; item.cost = 30; }
            var clothesScroll = Kit.Obj(izmene, "ScrollClothes/Viewport").transform;
            var dresses = Parts(clothesScroll, "Dresses", editor, 1, ActorPrefab.Dresses);
            var jackets = Parts(clothesScroll, "Jackets", editor, 0, ActorPrefab.Jackets);
            var tops = Parts(clothesScroll, "Tops", editor, 0, ActorPrefab.Tops);
            var bottoms = Parts(clothesScroll, "Bottoms", editor, 0, ActorPrefab.Bottoms);
            var scarfs = Parts(clothesScroll, "Scarfs", editor, 0, ActorPrefab.Scarfs);
            var clothesColorHolder = Kit.Obj(izmene, "HolderZaBojeOdece", false);
            var clothesColors = Content(clothesColorHolder.transform, "ScrollClothesColor", true, false);
            Item(clothesColors, "ColorClothes", TYPE.ColorClothes, editor, 0, null);
            var earrings = Accessories(izmene, "ScrollEarrings", TYPE.Earrings, editor, 4);
            var glasses = Accessories(izmene, "ScrollGlasses", TYPE.Glasses, editor, 3);
            var necklaces = Accessories(izmene, "ScrollNecklaces", TYPE.Necklaces, editor, 3);

            // categories: the right holder's four, each opening its row of EditorButtons in the lower holder
            var donji = Kit.Obj(canvas, "DonjiHolder");
            donji.AddComponent<Animator>();
            var basic = Kit.Obj(donji, "Basic");
            var makeup = Kit.Obj(donji, "Makeup", false);
            var clothes = Kit.Obj(donji, "Clothes", false);
            var accessories = Kit.Obj(donji, "Accessories", false);
            var frizura = CategoryButton(basic, "ButtonFrizura", "Hair", hairStyle, editor);
            Kit.Set(frizura, "invokeClick", true);
            CategoryButton(basic, "ButtonBojaKoze", "Skin", skin.transform.parent.parent.gameObject, editor);
            CategoryButton(basic, "ButtonBojaOciju", "Eyes", eyeOptions, editor);
            CategoryButton(makeup, "ButtonUsne", "Lips", lips.transform.parent.parent.gameObject, editor);
            CategoryButton(makeup, "ButtonObrve", "Eyebrows", brows.transform.parent.parent.gameObject, editor);
            CategoryButton(makeup, "ButtonSenke", "Shade", shades.transform.parent.parent.gameObject, editor);
            CategoryButton(clothes, "ButtonOutfits", "Outfits", outfits.transform.parent.parent.gameObject, editor, -1, clothesColorHolder);
            var parts = new[] { "Dresses", "Jackets", "Tops", "Bottoms", "Scarfs" };
            var partContents = new[] { dresses, jackets, tops, bottoms, scarfs };
            for (int i = 0; i < parts.Length; i++)
                CategoryButton(clothes, "Button" + parts[i], parts[i], partContents[i], editor, i + 1, clothesColorHolder);
            CategoryButton(accessories, "ButtonMinduse", "Earrings", earrings.transform.parent.parent.gameObject, editor);
            CategoryButton(accessories, "ButtonNaocare", "Glasses", glasses.transform.parent.parent.gameObject, editor);
            CategoryButton(accessories, "ButtonOgrlice", "Necklaces", necklaces.transform.parent.parent.gameObject, editor);

            var desni = Kit.Obj(canvas, "DesniHolder");
            var selection = desni.AddComponent<SelectedCategoryController>();
            Image Main(string name, string label, Action open)
            {
                Kit.Tmp(desni.transform, name + "/Text", label);
                var b = Kit.Button(desni.transform, name);
                b.onClick.AddPersistentListener(() => { open(); selection.DetermineSelection(); });
                return b.image;
            }
            Set(selection, "basic", Main("ButtonBasic", "Basic", () => editor.OpenSubCategoryMenu(basic)),
                "sminka", Main("ButtonMakeup", "Makeup", () => editor.OpenSubCategoryMenu(makeup)),
                "odeca", Main("ButtonClothes", "Clothes", () => editor.OpenClothesSubMenu(clothes)),
                "aksesoari", Main("ButtonAccessories", "Accessories", () => editor.OpenSubCategoryMenu(accessories)),
                "basicSubcat", basic, "sminkaSubcat", makeup, "odecaSubcat", clothes, "aksesoariSubcat", accessories);
            foreach (var f in new[] { "unselected1", "unselected2", "unselected3", "selected1", "selected2", "selected3" })
                Kit.Set(selection, f, Kit.Blank(f));

            // the unlock panel (coins or a rewarded ad) and the purchase dialog
            var unlock = Kit.Obj(canvas, "UnlockPanel");
            Kit.Image(unlock.transform, "Holder/Coin");
            Kit.Tmp(unlock.transform, "Holder/Text", "Unlock this item");
            Kit.Tmp(unlock.transform, "Holder/ButtonCoins/Text", "Unlock with coins");
            Kit.Button(unlock.transform, "Holder/ButtonCoins", editor.UnlockPanelCoins);
            Kit.Tmp(unlock.transform, "Holder/ButtonAd/Text", "Watch a video");
            Kit.Button(unlock.transform, "Holder/ButtonAd", editor.UnlockPanelAd);
            Kit.Button(unlock.transform, "Holder/ButtonClose", () => unlock.SetActive(false));
            var dialog = Kit.Obj(canvas, "PurchaseDialog", false);
            var purchase = Kit.Add<PurchaseDialog>(dialog, "sum", 50, "editor", editor);
            Kit.Button(dialog.transform, "ButtonConfirm", purchase.Confirm);
            Kit.Button(dialog.transform, "ButtonCancel", purchase.Cancel);

            Set(editor, "hairTypeContent", hairTypes, "hairColorContent", hairColors, "hairColorContent2", hairColors2,
                "eyesContent", eyes, "eyebrowColorContent", brows, "shadeColorContent", shades, "skinContent", skin,
                "lipsContent", lips, "clothesContent", outfits, "clothesColorContent", clothesColors, "dressesContent", dresses,
                "jacketsContent", jackets, "topsContent", tops, "bottomsContent", bottoms, "scarfContent", scarfs,
                "earringContent", earrings, "glassesContent", glasses, "necklaceContent", necklaces);
            Set(editor, "openSubCategoryMenu", basic, "desniHolder", desni, "HolderZaBojeOdece", clothesColorHolder,
                "hairVivid", new Material(Shader.Find("HairVivid")), "hairHard", new Material(Shader.Find("HairHard")),
                "hairTypes", ActorPrefab.HairTypes.Select(Kit.Blank).ToArray(),
                "startClothesData", new ClothesData { indexes = new List<int>(), colors = new List<Color>() },
                "okButton", ok, "pseudoOk", pseudoOk, "unlockPanel", unlock, "actorMe", me.GetComponent<ActorControl>(),
                "coinParticle", Engine.BuildAsset(() => new GameObject("CoinParticle")), "btnReset", reset,
                "textMyAvatarName", nameText, "textMyAvatarNameInput", input);
        }

        /// <summary>ScrollX/Viewport/Content; the EditorScroll that the category's button toggles sits on ScrollX.</summary>
        static GameObject Content(Transform parent, string scroll, bool active, bool editorScroll = true)
        {
            var s = Kit.Obj(parent, scroll, active);
            if (editorScroll) s.AddComponent<EditorScroll>();
            return Kit.Obj(s, "Viewport/Content");
        }

        /// <summary>A list item: colour/picture Image at child `imageIndex`, then Selected and Locker (none for colours,
        /// locked null); a tap selects it.</summary>
        static EditorScrollItem Item(GameObject content, string name, TYPE type, EditorChapterManager editor, int imageIndex, bool? locked = true)
        {
            var go = Kit.Obj(content, name);
            for (int i = 0; i < imageIndex; i++) Kit.Image(go.transform, "Frame" + i);
            Kit.Image(go.transform, "Color");
            GameObject locker = null;
            if (locked != null)
            {
                locker = Kit.Image(go.transform, "Locker", locked.Value).gameObject;
                locker.AddComponent<Animator>();
            }
            var item = Kit.Add<EditorScrollItem>(go, "editor", editor, "scrollItemType", type,
                "selected", Kit.Obj(go, "Selected", false), "locker", locker);
            go.AddComponent<Image>();
            go.AddComponent<Button>().onClick.AddPersistentListener(item.SelectItem);
            return item;
        }

        static void Set(object target, params object[] fields)
        {
            for (int i = 0; i + 1 < fields.Length; i += 2) Kit.Set(target, (string)fields[i], fields[i + 1]);
        }

        /// <summary>A custom-part list (ScrollClothes/Viewport/Dresses...): items first..count-1, toggled by its button.</summary>
        static GameObject Parts(Transform viewport, string name, EditorChapterManager editor, int first, int count)
        {
            var content = Kit.Obj(viewport, name, false);
            content.AddComponent<EditorScroll>();
            for (int i = first; i < count; i++) Item(content, i.ToString(), TYPE.CustomClothes, editor, 0);
            return content;
        }

        static GameObject Accessories(Transform parent, string scroll, TYPE type, EditorChapterManager editor, int count)
        {
            var content = Content(parent, scroll, false);
            for (int i = 0; i < count; i++) Item(content, i.ToString(), type, editor, 0);
            return content;
        }

        /// <summary>An EditorButton: its scroll shown while it is the selected category. coloring: the custom part
        /// (1 dress .. 5 scarf) whose colours the clothes-colour list paints; -1 the predefined outfits (no colours).</summary>
        static EditorButton CategoryButton(GameObject row, string name, string label, GameObject scroll, EditorChapterManager editor,
            int coloring = 0, GameObject colorHolder = null)
        {
            Kit.Image(row.transform, name + "/Detail");
            Kit.Tmp(row.transform, name + "/Text", label);
            var b = Kit.Button(row.transform, name);
            var go = b.gameObject;
            b.onClick.AddPersistentListener(() => editor.SelectedCategory(go));
            if (coloring > 0)
            {
                b.onClick.AddPersistentListener(() => editor.ChangeClothesColoringOption(coloring));
                b.onClick.AddPersistentListener(() => colorHolder.SetActive(true));
                b.onClick.AddPersistentListener(() => editor.SelectSelectedColor(coloring - 1));
            }
            else if (coloring < 0)
            {
                b.onClick.AddPersistentListener(() => editor.ChangeClothesColoringOption(0));
                b.onClick.AddPersistentListener(() => colorHolder.SetActive(false));
            }
            return Kit.Add<EditorButton>(go, "buttonBackground", b.image, "buttonDetail", go.transform.Find("Detail").GetComponent<Image>(),
                "unselectedBackgroundSprite", Kit.Blank("unselected"), "selectedBackgroundSprite", Kit.Blank("selected"),
                "unselectedDetailSprite", Color.white, "selectedDetailSprite", Color.yellow, "myScroll", scroll.GetComponent<EditorScroll>());
        }

        static Button StyleButton(Transform parent, string name, UnityEngine.Events.UnityAction onClick)
        {
            Kit.Obj(parent, name + "/Selected", false);
            Kit.Tmp(parent, name + "/Text");
            return Kit.Button(parent, name, onClick);
        }

        static void Mark(Button on, Button off)
        {
            on.transform.GetChild(0).gameObject.SetActive(true);
            off.transform.GetChild(0).gameObject.SetActive(false);
        }

        static EyeColorOption EyeOption(Transform parent, string name, int opt)
        {
            var b = Kit.Button(parent, name);
            var o = Kit.Add<EyeColorOption>(b.gameObject, "selected", Kit.Obj(b.gameObject, "Selected", false),
                "grayscale", Kit.Obj(b.gameObject, "Grayscale"), "opt", opt, "invokeClick", name == "EyeBoth");
            b.onClick.AddPersistentListener(o.Select);
            return o;
        }
    }
}
