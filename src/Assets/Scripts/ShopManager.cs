/*
 * Shows the coin balance stored under the PlayerPrefs key "Coins" and opens the shop panel with
 * store prices. DecreaseCoins writes the new balance, saves it and refreshes the label.
 * SuccessfulPurchase refreshes the label and shows the popup.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Blog
{
    public class ShopManager : MonoBehaviour
    {
        public static ShopManager instance;
        public GameObject shopPanel;
        public TextMeshProUGUI coinsText;
        // cene: remove ads, pa redom GetInAppPrices
        public TextMeshProUGUI[] priceTexts = new TextMeshProUGUI[0];

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            RefreshCoins();
        }

        public int GetCoins()
        {
            // PlayerPrefs.GetInt returns 0 when the key has never been set, so a new player starts
            // with 0 coins.
            return PlayerPrefs.GetInt("Coins");
        }

        public void DecreaseCoins(int amount)
        {
            PlayerPrefs.SetInt("Coins", GetCoins() - amount);
            PlayerPrefs.Save();
            RefreshCoins();
        }

        public void DisplayShop()
        {
            shopPanel.SetActive(true);
            List<string> prices = InAppPurchaser.Instance.GetInAppPrices();
            // The remove-ads price goes in at index 0, so priceTexts[0] shows it and priceTexts[i]
            // shows in-app price i-1. For example, prices [a, b] fill the labels as [removeAds, a,
            // b].
            prices.Insert(0, InAppPurchaser.Instance.GetRemoveAdsPrice());
            for (int i = 0; i < priceTexts.Length; i++)
                priceTexts[i].text = prices[i];
        }

        public void RefreshCoins()
        {
            coinsText.text = GetCoins().ToString();
        }

        public void SuccessfulPurchase()
        {
            RefreshCoins();
            // Finds Canvas and then its child PopUp by name on every call.
            GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowPurchaseSuccessful();
        }
    }
}
