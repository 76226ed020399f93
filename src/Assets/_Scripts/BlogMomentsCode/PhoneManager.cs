/*
 * Shows the in-call phone while talking and the calling phone otherwise, never both.
 */
using UnityEngine;

namespace Blog
{
    public class PhoneManager : MonoBehaviour
    {
        public GameObject inCallPhone, callPhone;

        public void InCall(bool talking)
        {
            inCallPhone.SetActive(talking);
            callPhone.SetActive(!talking);
        }
    }
}
