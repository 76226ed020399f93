using TMPro;
using UnityEngine;

namespace Blog
{
    public class ShopManager : MonoBehaviour
    {
        public static ShopManager instance;
        public GameObject shopPanel;
        public TextMeshProUGUI coinsText;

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
        }

        public void RefreshCoins()
        {
            coinsText.text = GetCoins().ToString();
        }

        public void SuccessfulPurchase()
        {
            RefreshCoins();
            GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowPurchaseSuccessful();
        }
    }
}
