/*
 * Highlights the category button whose subcategory panel is showing: DetermineSelection gives each
 * of the four category Images its selected or unselected sprite by whether the matching
 * subcategory object is active. No Unity callback here runs it, so it must be called after panels
 * are toggled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedCategoryController : MonoBehaviour {

    [Header("Lista Kategorija")]
    public Image basic;
    public Image sminka;
    public Image odeca;
    public Image aksesoari;

    [Header("Sprite Opcije")]
    public Sprite unselected1;
    public Sprite unselected2;
    public Sprite unselected3;
    public Sprite selected1;
    public Sprite selected2;
    public Sprite selected3;

    [Header("Lista Subkategorija")]
    public GameObject basicSubcat;
    public GameObject sminkaSubcat;
    public GameObject odecaSubcat;
    public GameObject aksesoariSubcat;

    public void DetermineSelection()
    {
        // activeInHierarchy is also false when a parent is inactive.
        if (basicSubcat.activeInHierarchy)
            basic.sprite = selected1;
        else
            basic.sprite = unselected1;

        // This category and the next share the second sprite pair.
        if (sminkaSubcat.activeInHierarchy)
            sminka.sprite = selected2;
        else
            sminka.sprite = unselected2;

        if (odecaSubcat.activeInHierarchy)
            odeca.sprite = selected2;
        else
            odeca.sprite = unselected2;

        if (aksesoariSubcat.activeInHierarchy)
            aksesoari.sprite = selected3;
        else
            aksesoari.sprite = unselected3;
    }
}
