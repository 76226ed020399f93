/*
 * Holds only a reference back to an EditorScrollItem, hidden from the Inspector.
 */
namespace Blog
{
    using UnityEngine;

    public class LockerDisabler : MonoBehaviour
    {
        [HideInInspector]
        public EditorScrollItem parentScript;
       

        
       

    }
}
