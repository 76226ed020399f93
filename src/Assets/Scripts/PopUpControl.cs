/*
 * Pop-up that lets the player unlock a chapter for coins, refreshing its localized texts each time
 * it is shown.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Blog
{
    public class PopUpControl : MonoBehaviour
    {

        public ChapterPreview chapterPreview;
        public int chapterCost = 50;
        public GameObject coinParticles;
        public TextMeshProUGUI descText;
        public TextMeshProUGUI buyText;

        void OnEnable(){
            descText.text=LanguageManager.fastPass;
            buyText.text=LanguageManager.buy;
        }


        public void UnlockChapter()
        {
            // With enough coins it spawns particles at the Purchase child, charges chapterCost,
            // saves a Chapter_ key and unlocks the chapter; otherwise it opens the shop.
            if (ShopManager.instance.GetCoins() >= chapterCost)
            {

                Instantiate(coinParticles, transform.GetChild(0).Find("Purchase").position, Quaternion.identity);
                ShopManager.instance.DecreaseCoins(chapterCost);
                PlayerPrefs.SetString("Chapter_" + chapterPreview.chapterToUnlock.name, new System.DateTime(2010, 1, 1, 0, 0, 0).ToString());
                // The chapter object's name is read as a 1-based number, so a chapter named 3 maps
                // to listChapter[2]; a non-numeric name makes int.Parse throw.
                GlobalVariables.storyBook.SetChapterUnlock(GlobalVariables.storyBook.listChapter[int.Parse(chapterPreview.chapterToUnlock.name) - 1]);
                Debug.Log("ASJUGIUAGGAE " + chapterPreview.chapterToUnlock.gameObject.name);
                chapterPreview.RemoveLock();
            }
            else
            {
                ShopManager.instance.DisplayShop();
            }
            // The pop-up closes in both cases.
            gameObject.SetActive(false);
        }
    }
}
