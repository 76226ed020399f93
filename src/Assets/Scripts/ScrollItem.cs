/*
 * Base for grid cells that route their Button's clicks to an abstract OnClick. Start fetches the
 * Button on the same object and replaces any runtime listeners with handleButton, so repeated
 * setup never stacks handlers. The on/off helpers switch Inspector-assigned listeners by index.
 */
using ArabicSupport;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// This is an abstract class, that will be inherited from other classes, depending on the type of Unity Grid.
/// pack/venue/item --> StoryPacksContainer/StoryVenuesContainer/StoryItemsContainer
/// </summary>
public abstract class ScrollItem<T> : MonoBehaviour
{

    public T data; // StoryPack/StoryVenues/StoryItems

    protected Button button;

    public static GameObject lastCenaPressed = null;

    public abstract void OnClick();

    public abstract void SetData(object objData);

    public abstract void OnLanguageChange();

    public abstract void RefreshUnlockItemData();


    public void Start()
    {
        button = this.gameObject.GetComponent<Button>();
        ButtonSetup(button);
    }

    protected void ButtonSetup(Button but)
    {
        but.onClick.RemoveAllListeners();
        but.onClick.AddListener(handleButton);
    }

    void handleButton()
    {
        Debug.Log("Button pressed!");
        OnClick();
    }

    /// <summary>
    /// Needs Start to have run so that button is set; index selects a persistent listener and must
    /// be below that listener count.
    /// </summary>
    public void setOnOnClickAction(int index)
    {
        button.onClick.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }

    public void setOffOnClickAction(int index)
    {
        button.onClick.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    public void ResetCenaAnimator()
    {
        Debug.Log("ResetCenaAnimator()");
    }
}
