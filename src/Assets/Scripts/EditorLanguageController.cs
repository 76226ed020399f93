/*
 * Fills the two editor labels with localized text from LanguageManager once, when the component
 * starts.
 */
using TMPro;
using UnityEngine;

public class EditorLanguageController : MonoBehaviour
{
    public TextMeshProUGUI classic;
    public TextMeshProUGUI ombre;
   
    

    void Start()
    {
        classic.text=LanguageManager.classic;
        ombre.text=LanguageManager.ombre;
    }

 
   
}
