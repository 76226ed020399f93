/*
 * Builds a chat-style thread under messageApp. Each AddMessage first removes the text-box shadow
 * from every earlier bubble, then clones the sender or receiver prefab, tracks it in messages and
 * scrolls to the bottom. DeleteConversation destroys every tracked bubble.
 */
namespace Blog {
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	public class SMSManager : MonoBehaviour {
		public Transform messageApp;
		public GameObject otherMessage;
		public GameObject meMessage;
		public ScrollRect messageAppView;
		private List<GameObject> messages;

		// Use this for initialization
		void Start() {
			messages = new List<GameObject>();
		}
		public void PushToOld() {
			foreach (GameObject item in messages) {
				item.GetComponent<Message>().RemoveTextBoxShadow();
			}
		}

		public void AddMessage(bool me) {
			PushToOld();
			GameObject NewMessage;
			if (me) {
				NewMessage = Instantiate(meMessage, messageApp, false);
			} else {
				NewMessage = Instantiate(otherMessage, messageApp, false);
			}
			messages.Add(NewMessage);
			StartCoroutine(WaitForScroll());
		}

		IEnumerator WaitForScroll() {
			// Waits one frame so the layout includes the new bubble; 0 is the bottom of a vertical
			// ScrollRect.
			yield return null;
			messageAppView.verticalNormalizedPosition = 0f;
		}

		public void DeleteConversation() {
			foreach (GameObject item in messages) {
				Destroy(item);
			}
			messages.Clear();
		}
	}
}
