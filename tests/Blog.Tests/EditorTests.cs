// The character editor, the rating scene and the actor test scene, driven through the host.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Anima2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Blog.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// H is the prefix of the editor's option lists and toggles, and every scroll-list path in
        /// these tests is built on it.
        /// </summary>
        const string H = "Canvas/HolderZaIzmene/";
        /// <summary>
        /// Me is the prefix of the avatar's parts under the Me actor; the same paths are checked in
        /// the editor, in Gameplay and in the actor test scene.
        /// </summary>
        const string Me = "Actors/Me/Me/SpriteMeshes/";

        /// <summary>From the main menu to the editor as ScenaControler.GoToEditorCharacter's cover event does.</summary>
        static void ToEditor(int coins = 0, string hairColor2 = "0")
        {
            // The new save folder must exist before the PlayerPrefs below are written, so they
            // land in it; Restart then starts the game on that same folder as a returning player
            // would.
            Game.NewSave();
            // Coins default to 0; the locked-outfit test passes 20, which is 10 short of the 30
            // that the outfit costs.
            PlayerPrefs.SetInt("Coins", coins);
            // The ombre test passes "5" so that the editor opens with a second hair colour already
            // chosen.
            PlayerPrefs.SetString("AvatartHairColor2", hairColor2);
            PlayerPrefs.Save();
            Game.Restart();
            // Ten waits give start-up time to reach MainMenu, which the next line checks before
            // the editor is entered.
            Host.Wait(10);
            Assert.Equal("MainMenu", Host.Scene);
            // The scene is loaded by name instead of through the menu's button, so the global that
            // the button would set has to be set first.
            GlobalVariables.isNextScene = 3;
            SceneManager.LoadScene("EditorCharacter");
            Host.Wait(1);
            Assert.Equal("EditorCharacter", Host.Scene);
        }

        /// <summary>
        /// Paths are clicked in order, and each reply must start with "clicked"; any other reply
        /// fails the test at that path, so a chain never goes on past a button that did not
        /// respond.
        /// </summary>
        static void Click(params string[] paths)
        {
            foreach (var p in paths) Assert.StartsWith("clicked", Host.Click(p));
        }

        /// <summary>
        /// activeSelf reads only the object's own flag, so a part counts as shown even while a
        /// parent is inactive; the rating test uses activeInHierarchy where the parents matter.
        /// </summary>
        static bool Active(string path) { return Host.At(path).activeSelf; }

        /// <summary>
        /// Mesh reads the colour of an Anima2D mesh (hair, body, clothes), while Sprite reads a
        /// plain SpriteRenderer part such as lips, brows or shade.
        /// </summary>
        static Color Mesh(string path) { return Host.At(Me + path).GetComponent<SpriteMeshInstance>().color; }

        static Color Sprite(string path) { return Host.At(Me + path).GetComponent<SpriteRenderer>().color; }

        /// <summary>
        /// Eye colours are checked on the renderer's material, not on the renderer's own color;
        /// side is "Left" or "Right".
        /// </summary>
        static Color Eye(string side) { return Host.At(Me + "Head/Eye" + side).GetComponent<SpriteRenderer>().material.color; }

        /// <summary>
        /// Clothes.xml is reloaded from the save folder on each call, so a test sees what the
        /// editor wrote to disk; parts come back in document order, and the tests expect five of
        /// them, with index 2 being the tops.
        /// </summary>
        static XElement[] Outfit() { return XElement.Load(Path.Combine(Game.DataDir, "Clothes.xml")).Element("Outfit").Elements("OutfitPart").ToArray(); }

        static XElement Unlock(string part, string id)
        {
            // First throws when no child of the part has that id, which fails the test; a Value of
            // "0" is read as locked and "1" as unlocked.
            return XElement.Load(Path.Combine(Game.DataDir, "Unlocks.xml")).Element("Clothes").Element(part).Elements().First(e => (string)e.Attribute("id") == id);
        }

        [Fact]
        public void TheEditorChangesTheAvatarAndOkSavesIt()
        {
            ToEditor();
            var book = GlobalVariables.storyBook;
            // The second-colour list item stays inactive until Ombre is chosen.
            Assert.False(Active(H + "HairStyle/ScrollHairColor2/Viewport/Content/ColorItem2"));
            // Hair type 3, then Ombre, then second colour 4; these choices become "3" and "4"
            // under AvatartHairType and AvatartHairColor2 once OK is pressed.
            Click(H + "HairStyle/ScrollHairType/Viewport/Content/3", H + "HairStyle/Ombre", H + "HairStyle/ScrollHairColor2/Viewport/Content/4");
            Assert.True(Active(Me + "Kosa/Back/HairBack_Curls") && Active(Me + "Kosa/Front/HairFront_Curls_Ombre"));
            Assert.False(Active(Me + "Kosa/Back/HairBack_Default"));
            // Expected colours come from storyBook by the same id that was clicked, so the tests
            // do not depend on the colour values themselves.
            Assert.Equal(book.GetHairColor2("4").col, Mesh("Kosa/Back/HairBack_Curls_Ombre"));
            Assert.False(Active("Canvas/UnlockPanel"));   // colours have no lock
            Click("Canvas/DonjiHolder/Basic/ButtonBojaKoze", H + "ScrollSkin/Viewport/Content/2");
            Assert.Equal(book.GetSkinColor("2").col, Mesh("Body/SPRITE_Me_Body"));
            // For each eye, its side is chosen before the colour, and the colour goes only to that
            // eye: left gets 1, right gets 2.
            Click("Canvas/DonjiHolder/Basic/ButtonBojaOciju", H + "EyeOptions/EyeLeft", H + "ScrollEyes/Viewport/Content/1",
                H + "EyeOptions/EyeRight", H + "ScrollEyes/Viewport/Content/2");
            Assert.Equal(book.GetEyeColor("1").col, Eye("Left"));
            Assert.Equal(book.GetEyeColor("2").col, Eye("Right"));
            Click("Canvas/DesniHolder/ButtonMakeup", H + "ScrollLips/Viewport/Content/3",
                "Canvas/DonjiHolder/Makeup/ButtonObrve", H + "ScrollEyebrows/Viewport/Content/1",
                "Canvas/DonjiHolder/Makeup/ButtonSenke", H + "ScrollShades/Viewport/Content/2");
            Assert.Equal(book.GetLipsColor("3").col, Sprite("Head/Lips"));
            Assert.Equal(book.GetEyebrowColor("1").col, Sprite("Head/BrowLeft"));
            Assert.Equal(book.GetShadeColor("2").col, Sprite("Head/Shade"));
            // Choosing top 1 with clothes colour 3 shows Top_1 and hides Top_0.
            Click("Canvas/DesniHolder/ButtonClothes", "Canvas/DonjiHolder/Clothes/ButtonTops", H + "ScrollClothes/Viewport/Tops/1",
                H + "HolderZaBojeOdece/ScrollClothesColor/Viewport/Content/3");
            Assert.True(Active(Me + "Odeca/Gornji_Delovi/Top_1"));
            Assert.False(Active(Me + "Odeca/Gornji_Delovi/Top_0"));
            Assert.Equal(book.GetClothesColor("3").col, Mesh("Odeca/Gornji_Delovi/Top_1"));
            Assert.False(Active("Canvas/UnlockPanel"));
            Click("Canvas/DesniHolder/ButtonAccessories", H + "ScrollEarrings/Viewport/Content/1");
            Assert.True(Active(Me + "Head/Earrings_Pearl"));

            // OK writes the avatar to PlayerPrefs and Clothes.xml and goes back to MainMenu.
            Click("Canvas/Panel/ButtonOK");
            Host.Wait(2);
            Assert.Equal("MainMenu", Host.Scene);
            // The ten keys are read in this order, and their spellings, mixed between Avatart and
            // Avatar, must match exactly: hair type 3, first hair colour 0 (never touched), second
            // colour 4, skin 2, left eye 1, right eye 2, lips 3, eyebrow 1, shade 2, earring 1.
            Assert.Equal(new[] { "3", "0", "4", "2", "1", "2", "3", "1", "2", "1" }, new[] { "AvatartHairType", "AvatartHairColor", "AvatartHairColor2",
                "AvatartSkinColor", "AvatartEyeColor", "AvatarEyeColor2", "AvatartLipsColor", "AvatarEyebrowColor", "AvatartShadeColor", "AvatarEarringType" }.Select(k => PlayerPrefs.GetString(k)));
            // Only the third outfit part, the tops, moves to index 1; the other four stay at 0.
            Assert.Equal(new[] { "0", "0", "1", "0", "0" }, Outfit().Select(p => p.Element("Index").Value));
            // The saved outfit colour is a hex string, not the colour id "3" that was clicked.
            Assert.Equal("#1976D2", Outfit()[2].Element("Color").Value);

            // the story's avatar wears it (ScenaControler.GoToNextSceneAfterAnima loads the chapter's scene)
            PlayerPrefs.SetString("SceneToLoad", GlobalVariables.storyBook.GetCurrentScene().nameScene);
            // Gameplay is loaded straight to the current scene by setting SceneToLoad first; the
            // avatar there is built from the saved values alone.
            SceneManager.LoadScene("Gameplay");
            Host.Wait(3);
            Assert.Equal("Gameplay", Host.Scene);
            Assert.True(Active(Me + "Kosa/Back/HairBack_Curls") && Active(Me + "Odeca/Gornji_Delovi/Top_1") && Active(Me + "Head/Earrings_Pearl"));
            Assert.False(Active(Me + "Kosa/Back/HairBack_Default"));
            Assert.Equal(book.GetSkinColor("2").col, Mesh("Body/SPRITE_Me_Body"));
            Assert.Equal(book.GetClothesColor("3").col, Mesh("Odeca/Gornji_Delovi/Top_1"));
        }

        [Fact]
        public void ALockedItemOpensTheUnlockPanelAndTooFewCoinsOpenTheShop()
        {
            // With 20 coins the 30-coin outfit 5 cannot be bought.
            ToEditor(coins: 20);
            Click("Canvas/DesniHolder/ButtonClothes", "Canvas/DonjiHolder/Clothes/ButtonOutfits", H + "ScrollOutfits/Viewport/Content/5");
            Assert.True(Active("Canvas/UnlockPanel"));
            Click("Canvas/UnlockPanel/Holder/ButtonCoins");   // costs 30
            // A failed purchase opens the Shop over the still-open UnlockPanel; the item keeps its
            // Locker, no Clothes_5 key is written, and no coins are taken.
            Assert.True(Active("Canvas/Shop") && Active("Canvas/UnlockPanel") && Active(H + "ScrollOutfits/Viewport/Content/5/Locker"));
            Assert.False(PlayerPrefs.HasKey("Clothes_5"));
            Assert.Equal(20, PlayerPrefs.GetInt("Coins"));

            // The balance is set to exactly the price, so after the shop closes the same button
            // succeeds and leaves 30 − 30 = 0, as the coins text shows.
            PlayerPrefs.SetInt("Coins", 30);
            Click("Canvas/Shop/ButtonClose", "Canvas/UnlockPanel/Holder/ButtonCoins");
            Assert.False(Active("Canvas/UnlockPanel") || Active(H + "ScrollOutfits/Viewport/Content/5/Locker"));
            Assert.Equal(1, PlayerPrefs.GetInt("Clothes_5"));
            Assert.Equal("0", Host.At("Canvas/Panel/Coins/Text").GetComponent<TMPro.TextMeshProUGUI>().text);

            // an outfit unlocked by the rewarded ad, and the one by coins, are still unlocked on the next visit
            var unlocks = File.ReadAllText(Path.Combine(Game.DataDir, "Unlocks.xml"));
            Click(H + "ScrollOutfits/Viewport/Content/4", "Canvas/UnlockPanel/Holder/ButtonAd");
            Assert.Equal(unlocks, File.ReadAllText(Path.Combine(Game.DataDir, "Unlocks.xml")));
            // Reloading the editor without ToEditor keeps the same save, so both outfits must
            // still have no Locker on the next visit.
            SceneManager.LoadScene("EditorCharacter");
            Host.Wait(1);
            Assert.False(Active(H + "ScrollOutfits/Viewport/Content/4/Locker") || Active(H + "ScrollOutfits/Viewport/Content/5/Locker"));
        }

        [Fact]
        public void ALockedDressUnlocksWithARewardedAd()
        {
            ToEditor();
            Click("Canvas/DesniHolder/ButtonClothes", "Canvas/DonjiHolder/Clothes/ButtonDresses", H + "ScrollClothes/Viewport/Dresses/3");
            // Dress 3 starts at "0" in Unlocks.xml; after the ad it reads "1" and the dress is
            // worn at once.
            Assert.Equal("0", Unlock("Dress", "3").Value);
            Click("Canvas/UnlockPanel/Holder/ButtonAd");
            Assert.False(Active("Canvas/UnlockPanel") || Active(H + "ScrollClothes/Viewport/Dresses/3/Locker"));
            Assert.Equal("1", Unlock("Dress", "3").Value);
            Assert.True(Active(Me + "Odeca/Haljine/Dress_3"));
        }

        [Fact]
        public void TheBackKeyRevertsTheEditsAndLeaves()
        {
            ToEditor();
            // Hair type 2 and top 1 with colour 2 are changed and not saved.
            Click(H + "HairStyle/ScrollHairType/Viewport/Content/2", "Canvas/DesniHolder/ButtonClothes",
                "Canvas/DonjiHolder/Clothes/ButtonTops", H + "ScrollClothes/Viewport/Tops/1", H + "HolderZaBojeOdece/ScrollClothesColor/Viewport/Content/2");
            Host.Back();   // EscapeButton: Revert, then OK
            Host.Wait(1);
            Assert.Equal("MainMenu", Host.Scene);
            // After the back key, every edit made in this visit is undone: hair type "0", all
            // outfit indices "0", and every outfit colour back to "#FFFFFF".
            Assert.Equal("0", PlayerPrefs.GetString("AvatartHairType"));
            Assert.Equal(new[] { "0", "0", "0", "0", "0" }, Outfit().Select(p => p.Element("Index").Value));
            Assert.All(Outfit(), p => Assert.Equal("#FFFFFF", p.Element("Color").Value));
        }

        [Fact]
        public void AnOmbreHairOpensWithItsSecondColours()
        {
            // With second colour "5" already saved, the editor opens on the ombre state, with the
            // second-colour list shown and Ombre selected.
            ToEditor(hairColor2: "5");
            Assert.True(Active(H + "HairStyle/ScrollHairColor2") && Active(H + "HairStyle/Ombre/Selected"));
            Assert.Equal(GlobalVariables.storyBook.GetHairColor2("5").col, Mesh("Kosa/Back/HairBack_Default_Ombre"));
            // The shader field of colour 5, "hard", selects the material named HairHard for the
            // ombre mesh.
            Assert.Equal("hard", GlobalVariables.storyBook.GetHairColor2("5").shader);
            Assert.Equal("HairHard", Host.At(Me + "Kosa/Back/HairBack_Default_Ombre").GetComponent<SpriteMeshInstance>().sharedMaterial.name);
            // Classic hides the second-colour list, and from then on the ombre mesh takes the
            // first hair colour, here 2.
            Click(H + "HairStyle/Classic", H + "HairStyle/ScrollHairColor/Viewport/Content/2");
            Assert.False(Active(H + "HairStyle/ScrollHairColor2"));
            Assert.Equal(GlobalVariables.storyBook.GetHairColor("2").col, Mesh("Kosa/Back/HairBack_Default_Ombre"));
        }

        [Fact]
        public void RenameKeepsATypedNameAndRefusesAnEmptyOne()
        {
            ToEditor();
            // Typing stores the name under "myname" at once, without OK, and the panel's Text
            // shows it.
            Host.Type("Canvas/Panel/Name/Input", "Anna");
            Assert.Equal("Anna", PlayerPrefs.GetString("myname"));
            Assert.Contains("Canvas/Panel/Name/Text: Anna", Host.Look());
            // An empty name is refused: the saved key keeps the earlier name and the input field
            // shows it again.
            Host.Type("Canvas/Panel/Name/Input", "");
            Assert.Equal("Anna", PlayerPrefs.GetString("myname"));
            Assert.Contains("Canvas/Panel/Name/Input: Anna", Host.Look());
        }

        [Fact]
        public void AnOutfitChangeCountsForTheDailyQuest()
        {
            ToEditor();
            // The next line checks that the quest drawn is of the OutfitChange type, since the
            // rest of the test depends on that.
            GlobalVariables.currentQuest = Parser.GetRandomQuest();   // as the main menu's CooldownChecker sets it
            Assert.Equal(QuestType.OutfitChange, GlobalVariables.currentQuest.type);
            // One hair change confirmed by OK raises progress from 0 to 1, both in PlayerPrefs and
            // in the quest held in memory.
            Click(H + "HairStyle/ScrollHairType/Viewport/Content/1", "Canvas/Panel/ButtonOK");
            Assert.Equal(1, PlayerPrefs.GetInt("QuestProgress"));
            Assert.Equal(1, GlobalVariables.currentQuest.currentProgress);
        }

        [Fact]
        public void TheRatingSceneShowsTheAvatarAndHomeReturns()
        {
            ToEditor();
            // EndMenu is loaded straight from the editor; its rating button leads to RatingScene.
            SceneManager.LoadScene("EndMenu");
            Host.Wait(1);
            Click("Canvas/Panel/ButtonRating");
            Host.Wait(1);
            Assert.Equal("RatingScene", Host.Scene);
            // activeInHierarchy also requires every parent to be active, so the avatar is truly
            // visible in the rating scene.
            Assert.True(Host.At("Actors/Me/Me").activeInHierarchy);
            Click("Canvas/Panel/ButtonHome");
            Host.Wait(1);
            Assert.Equal("MainMenu", Host.Scene);
        }

        [Fact]
        public void TheActorTestSceneButtonsChangeTheTestActor()
        {
            // Start makes a new save and opens the actor test scene instead of scene 0.
            Game.Start("UnityChan");
            var anim = Host.At("Actors/Me/Me").GetComponent<Animator>();
            // ButtonMe picks the test actor before any emotion is pressed; Joy then has full
            // weight on its layer.
            Click("Canvas/ButtonMe", "Canvas/Emotions/Joy");
            Assert.Equal(1f, anim.GetLayerWeight(anim.GetLayerIndex("Joy")));
            // Choosing Sad sets Joy's weight back to 0, so only one emotion layer carries weight
            // at a time.
            Click("Canvas/Emotions/Sad");
            Assert.Equal(0f, anim.GetLayerWeight(anim.GetLayerIndex("Joy")));
            Assert.Equal(1f, anim.GetLayerWeight(anim.GetLayerIndex("Sad")));
            Click("Canvas/ButtonHair", "Canvas/ButtonAccessories");
            Assert.True(Active(Me + "Kosa/Back/HairBack_Straight") && Active(Me + "ACC_Bow"));
            Assert.False(Active(Me + "Kosa/Back/HairBack_Default"));
            // After clothes button 1 is clicked, button 2 must still be there and the test actor
            // wears Top_0.
            Click("Canvas/Clothes/1");
            Assert.NotNull(Host.At("Canvas/Clothes/2"));
            Assert.True(Active(Me + "Odeca/Gornji_Delovi/Top_0"));
            // ButtonTalk toggles the Talk layer, setting its weight to 1 on the first click and
            // back to 0 on the second.
            Click("Canvas/ButtonTalk");
            Assert.Equal(1f, anim.GetLayerWeight(anim.GetLayerIndex("Talk")));
            Click("Canvas/ButtonTalk");
            Assert.Equal(0f, anim.GetLayerWeight(anim.GetLayerIndex("Talk")));
        }
    }
}
