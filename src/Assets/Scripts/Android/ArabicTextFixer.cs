/*
 * At start, replaces the sibling TextMeshPro text once with its ArabicFixer result; later changes
 * are not processed.
 */
using UnityEngine;
using TMPro;
using ArabicSupport;

public class ArabicTextFixer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        string textForFix = GetComponent<TextMeshProUGUI>().text;
        GetComponent<TextMeshProUGUI>().text = ArabicFixer.Fix(textForFix);

       
    }
}
