/*
 * Toggles the like-us panel by flipping the animator's isOpen bool on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class LikeUsOpener : MonoBehaviour
{
	public Animator likeUsAnimator;

	public void OpenCloseLikeUs()
	{
		bool anmIsOpen = likeUsAnimator.GetBool("isOpen");
		likeUsAnimator.SetBool("isOpen", !anmIsOpen);		
	}
}
