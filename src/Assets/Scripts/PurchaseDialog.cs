/*
 * Confirmation dialog that charges sum coins and then completes the chapter editor's confirmation.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Blog
{
    public class PurchaseDialog : MonoBehaviour
    {
        public int sum;
        public EditorChapterManager editor;
        
        public void Confirm()
        {
            // Without enough coins nothing happens and the dialog stays open.
            if (ShopManager.instance.GetCoins() >= sum)
            {
                ShopManager.instance.DecreaseCoins(sum);
                editor.SetAllParamOK();
                editor.pseudoOk.onClick.Invoke();
            }         
        }
        public void Cancel()
        {
            gameObject.SetActive(false);
        }
    }
}
