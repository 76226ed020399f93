/*
 * Hides a cross-promotion element once ads are removed. This happens at Awake if the RemoveAds
 * preference is already nonzero, and again whenever InAppPurchaser raises OnRemoveAdsBought.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableCrossPromo : MonoBehaviour
{
    public Image image;
    public Button button;
    public GameObject child;
    void Awake()
    {
        InAppPurchaser.OnRemoveAdsBought += DisableCross;
        if(PlayerPrefs.GetInt("RemoveAds", 0) != 0)
        {
            // Each of the three fields is optional; unassigned ones are skipped.
            if(image != null)
                image.enabled = false;
            if(button != null)
                button.enabled = false;
            if(child != null)
                Destroy(child);
        }
    }
	
	/// <summary>
	/// Unsubscribes so the static event keeps no handler pointing at a destroyed component.
	/// </summary>
	void OnDestroy()
    {
        InAppPurchaser.OnRemoveAdsBought -= DisableCross;
    }

    public void DisableCross()
    {
        if (image != null)
            image.enabled = false;
        if (button != null)
            button.enabled = false;
        if (child != null)
            Destroy(child);
    }
}
