/*
 * Sets the attached TextMeshProUGUI text once at start: the player's stored name when actorName is
 * "Me", otherwise this actor's name for the chosen language from the global story book, reshaped
 * with ArabicFixer when the language is "_ar" or "_ir".
 */
using ArabicSupport;
using TMPro;
using UnityEngine;

namespace Blog
{
    public class ActorNameForPhones : MonoBehaviour
    {
        public string actorName;
        private string nameForActor;

        void Start()
        {
            if (actorName.CompareTo("Me") == 0)
            {
                GetComponent<TextMeshProUGUI>().text = GlobalVariables.strMyName;
            }
            else
            {
                // Both the actor and its entry for the chosen language must exist; otherwise
                // nameForActor keeps its earlier value.
                if (GlobalVariables.storyBook.dicActorsData.ContainsKey(actorName) && GlobalVariables.storyBook.dicActorsData[actorName].dicNames.ContainsKey(LanguageManager.chosenLanguage))
                    nameForActor = GlobalVariables.storyBook.dicActorsData[actorName].dicNames[LanguageManager.chosenLanguage];

                if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
                {
                    nameForActor = ArabicFixer.Fix(nameForActor, false, false);
                }
                GetComponent<TextMeshProUGUI>().text = nameForActor;
            }
        }
    }
}
