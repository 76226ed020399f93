/*
 * Copies LanguageManager's static shop strings into the shop screen's labels each time this object
 * is enabled, so reopening the shop shows the language current at that moment.
 */
using UnityEngine;using TMPro;

public class ShopLangManager : MonoBehaviour
{
    public TextMeshProUGUI shopText;
    public TextMeshProUGUI bestBuyText;
    public TextMeshProUGUI bestBuy2Text;
    public TextMeshProUGUI inApp1Title;
    public TextMeshProUGUI inApp2Title;
    public TextMeshProUGUI inApp3Title;
    public TextMeshProUGUI inApp1Desc;
    public TextMeshProUGUI inApp2Desc;
    public TextMeshProUGUI inApp3Desc;
   

    private void OnEnable()
    {
        shopText.text = LanguageManager.shop;
        bestBuyText.text = LanguageManager.bestBuy;
        // Both best-buy labels show the same string.
        bestBuy2Text.text = LanguageManager.bestBuy;

        inApp1Title.text = LanguageManager.inApp1Title;
        inApp2Title.text = LanguageManager.inApp2Title;
        inApp3Title.text = LanguageManager.inApp3Title;

        inApp1Desc.text = LanguageManager.inApp1Desc;
        inApp2Desc.text = LanguageManager.inApp2Desc;
        inApp3Desc.text = LanguageManager.inApp3Desc;
    }
}
