/*
 * On Awake, destroys its GameObject when a known player name lacks "Testeric".
 */
using UnityEngine;

public class DeleteIfNotTesteric : MonoBehaviour {
    void Awake() 
    {
        // A null name leaves the object in place, because the Contains check is never reached.
        if (Blog.GlobalVariables.strMyName != null && !Blog.GlobalVariables.strMyName.Contains("Testeric"))
        {
            Destroy(gameObject);
        }
    }
}
