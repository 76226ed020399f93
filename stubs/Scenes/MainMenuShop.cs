// Stand-in for the shop part of the Unity scene "MainMenu": the shop panel, coins, fast pass, quests, loyalty, share.
using Blog;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Scenes
{
    public static class MainMenuShop
    {
        /// <summary>Called by MainMenu.Build with the scene's Canvas, after the chapter preview and PopUp are built.</summary>
        public static void Build(Transform canvas)
        {
            // The shop: ShopManager on the Canvas (always active, so its Awake sets the instance), the shop panel with
            // ShopLangManager's texts, one button per InAppPurchaser product with its price.
            var shop = Kit.Obj(canvas, "Shop", false);
            var s = shop.transform;
            var buy = new (string path, UnityAction call)[]
            {
                ("RemoveAds", () => InAppPurchaser.Instance.BuyRemoveAds()),
                ("UnlockAll", () => InAppPurchaser.Instance.BuyUnlockAll()),
                ("Vip", () => InAppPurchaser.Instance.BuyVip()),
                ("Coins1", () => InAppPurchaser.Instance.BuyCoins(1)),
                ("Coins2", () => InAppPurchaser.Instance.BuyCoins(2)),
                ("Coins3", () => InAppPurchaser.Instance.BuyCoins(3)),
                ("Coins4", () => InAppPurchaser.Instance.BuyCoins(4)),
                ("Coins5", () => InAppPurchaser.Instance.BuyCoins(5)),
            };
            var prices = new TextMeshProUGUI[buy.Length];
            for (int i = 0; i < buy.Length; i++)
            {
                Kit.Button(s, buy[i].path, buy[i].call);
                prices[i] = Kit.Tmp(s, buy[i].path + "/Price");
            }
            Kit.Button(s, "Close", () => shop.SetActive(false));
            Kit.Add<ShopLangManager>(shop,
                "shopText", Kit.Tmp(s, "Title"),
                "bestBuyText", Kit.Tmp(s, "Vip/BestBuy"),
                "bestBuy2Text", Kit.Tmp(s, "Coins5/BestBuy"),
                "inApp1Title", Kit.Tmp(s, "RemoveAds/Title"),
                "inApp2Title", Kit.Tmp(s, "Vip/Title"),
                "inApp3Title", Kit.Tmp(s, "UnlockAll/Title"),
                "inApp1Desc", Kit.Tmp(s, "RemoveAds/Desc"),
                "inApp2Desc", Kit.Tmp(s, "Vip/Desc"),
                "inApp3Desc", Kit.Tmp(s, "UnlockAll/Desc"));
            var coins = Kit.Button(canvas, "MainMenu/ButtonCoins");
            var shopManager = Kit.Add<ShopManager>(canvas.gameObject, "shopPanel", shop,
                "coinsText", Kit.Tmp(coins.transform, "Text"), "priceTexts", prices);
            // In Unity, AddPersistentListener belongs to the editor-only UnityEventTools, not to
            // the event, and does not take lambdas. This stub offers it on the event at run time
            // and accepts lambdas as well.
            coins.onClick.AddPersistentListener(shopManager.DisplayShop);
            Kit.Button(canvas, "MainMenu/ButtonShop", shopManager.DisplayShop);

            // Daily quest and loyalty award: CooldownChecker on the Canvas (CoolDownCounter finds it there).
            var checker = Kit.Add<CooldownChecker>(canvas.gameObject,
                "questCompleteIndicator", Kit.Tmp(canvas, "MainMenu/Quest/Complete", "!", false).gameObject,
                "questClaimedIndicator", Kit.Tmp(canvas, "MainMenu/Quest/Claimed", "OK", false).gameObject);
            var popUp = canvas.Find("PopUp").GetComponent<PopUpManager>();
            popUp.btnCoinsClaim.onClick.AddPersistentListener(checker.AwardCoins);
            var menuManager = canvas.GetComponent<MenuManager>();
            var popUpAnimator = popUp.GetComponent<Animator>();
            popUp.btnCoinsClaim.onClick.AddPersistentListener(() => menuManager.PlayStopAnimation(popUpAnimator));
            canvas.Find("MainMenu/RemoveAds").GetComponent<Button>().onClick.AddPersistentListener(() => InAppPurchaser.Instance.BuyRemoveAds());

            // Fast pass: the preview's coins button opens it; Purchase spends the coins.
            var preview = canvas.GetComponentInChildren<ChapterPreview>(true);
            var fastPass = Kit.Obj(canvas, "FastPass", false);
            var f = fastPass.transform;
            var particles = Engine.BuildAsset(() => Kit.Obj("CoinParticles"));
            particles.AddComponent<ParticleSystem>().loop = false;
            var control = Kit.Add<PopUpControl>(fastPass, "chapterPreview", preview, "coinParticles", particles,
                "descText", Kit.Tmp(f, "Panel/Desc"), "buyText", Kit.Tmp(f, "Panel/Purchase/Text"));
            Kit.Button(f, "Panel/Purchase", control.UnlockChapter);
            Kit.Button(f, "Panel/Close", () => fastPass.SetActive(false));
            preview.coinsButton.GetComponent<Button>().onClick.AddPersistentListener(() => fastPass.SetActive(true));

            // Share a picture of the menu.
            var share = Kit.Button(canvas, "MainMenu/ButtonShare");
            var pic = Kit.Image(share.transform, "Pic");
            pic.sprite = Kit.Blank("Pic");
            var shareManager = share.gameObject.AddComponent<ShareManager>();
            share.onClick.AddPersistentListener(() => shareManager.SetShareDesign(pic));

            // Cross-promotion, hidden once ads are removed.
            var cross = Kit.Button(canvas, "MainMenu/CrossPromo");
            Kit.Add<DisableCrossPromo>(cross.gameObject, "image", cross.GetComponent<Image>(), "button", cross,
                "child", Kit.Tmp(cross.transform, "New", "NEW").gameObject);
        }
    }
}
