/*
 * Gives language-aware UI scripts a list of text entries whose fonts follow the current language.
 * A derived class fills the list in SetList and reacts in OnLanguageChange. SetFont asks
 * LanguageManager for a replacement font for each entry.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public abstract class LanguageBase : MonoBehaviour
{
    public List<TextSturuktua> listTextStructura;

    public void Inicijalizacija()
    {
        if (listTextStructura == null)
            listTextStructura = new List<TextSturuktua>();
    }

    public void SetFont()
    {
        // SetList is called only when the list is null, so after Inicijalizacija creates an empty
        // list it is never called here.
        if (listTextStructura == null)
            SetList();
        foreach (TextSturuktua txtStruktura in listTextStructura)
        {
            txtStruktura.SetFont();
        }
    }

    /// <summary>
    /// Ova fja treba da se override u derived classi je se tu puni lista sa stringovima
    /// </summary>
    protected abstract void SetList();

    public abstract void OnLanguageChange();

}

public class TextSturuktua
{
    public TextMeshProUGUI textGUI;
    public TMP_FontAsset fontStart;
    public TextSturuktua(TextMeshProUGUI txt)
    {
        textGUI = txt;
        // The font is captured at construction, so each later SetFont maps from the original font,
        // not from whatever was applied last.
        fontStart = textGUI.font;
    }

    public void SetFont()
    {
        textGUI.font = LanguageManager.Instance.GetFont(fontStart);
    }
}
