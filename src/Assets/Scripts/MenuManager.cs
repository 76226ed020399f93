/*
 * Coordinates menu screens and animated panels through Animator IsOpen flags. ShowMenu closes the
 * current Menu, remembers it as LastMenu and opens the new one. PlayOpenAnimation tracks one panel
 * in openObject, and closing it records it in lastOpenObject so it can be reopened later. The
 * other helpers set or clear the flag on a single animator without this tracking.
 */
using System.Collections;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public Menu CurrentMenu;
    public Menu LastMenu;
    [HideInInspector]
    public Animator openObject;
    public Animator lastOpenObject;
    public GameObject[] disabledObjects;

    private void Awake()
    {
        string menuName = string.Empty;
        if (CurrentMenu != null)
        {
            menuName = CurrentMenu.name;
        }

        // Everything in disabledObjects starts hidden except an object whose name matches the
        // starting menu.
        if (disabledObjects != null)
        {
            for (int i = 0; i < disabledObjects.Length; i++)
            {
                if (disabledObjects[i].name != menuName)
                {
                    disabledObjects[i].SetActive(false);
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // CurrentMenu equals the argument here, so it only opens if named MainMenu, and LastMenu
        // then becomes that same menu.
        ShowMenu(CurrentMenu);
    }

    public void ShowMenu(Menu menu)
    {
        if (menu != null)
        {
            // Showing the already-current menu does nothing, except for MainMenu, which is closed
            // and reopened.
            if (CurrentMenu != menu || CurrentMenu.name=="MainMenu")
            {
                if (CurrentMenu != null)
                {
                    CurrentMenu.IsOpen = false;
                }
                LastMenu = CurrentMenu;
                CurrentMenu = menu;
                CurrentMenu.gameObject.SetActive(true);
                CurrentMenu.IsOpen = true;

            }
        }
    }

    public void ShowLastMenu()
    {
        if (LastMenu != null)
        {
            ShowMenu(LastMenu);
        }
    }

    public void PlayLastOpenAnim()
    {
        if (lastOpenObject.name != "Shop")
        {
            PlayOpenAnimation(lastOpenObject);
        }
    }

    private IEnumerator PlayOpenCorutine(Animator animator)
    {
        yield return new WaitForSeconds(GeneralGlobalVariables.timeForScrollRefresh);
        animator.SetBool("IsOpen", true);
    }

    /// <summary>
    /// An open panel is closed and reopened after GeneralGlobalVariables.timeForScrollRefresh
    /// seconds; a closed one is simply opened.
    /// </summary>
    public void PlayReOpenAnimation(Animator animator)
    {
        if (animator.GetBool("IsOpen"))
        {
            animator.SetBool("IsOpen", false);
            // Stopping by name first means repeated calls restart the delay instead of queuing
            // several reopenings; StopCoroutine with a string only stops coroutines started with a
            // string.
            StopCoroutine("PlayOpenCorutine");
            StartCoroutine("PlayOpenCorutine", animator);
        }
        else
        {
            animator.SetBool("IsOpen", true);
        }
    }

    public bool PlayOpenSingleAnimaton(Animator animator)
    {
        // if two time click on element stop
        if (animator.GetBool("IsOpen"))
        {
            return false;
        }

        animator.SetBool("IsOpen", true);
        return true;
    }

    public void PlayOpenSingleAnimatonReal(Animator animator)
    {
        if (!animator.gameObject.activeSelf)
        {
            animator.gameObject.SetActive(true);
        }
        animator.SetBool("IsOpen", true);
    }

    public void PlayStopSingleAnimaton(Animator animator)
    {
        animator.SetBool("IsOpen", false);
    }

    public void PlayOpenSingleAnimatonTrigger(Animator animator)
    {
        animator.SetTrigger("IsOpenTrigger");
    }

    public void PlayOpenAnimation(Animator animator)
    {
        if (!animator.gameObject.activeSelf)
        {
            animator.gameObject.SetActive(true);
        }

        // Toggle: a different animator closes the tracked one and becomes tracked, while the same
        // animator closes itself.
        if (openObject != animator)
        {
            if (openObject != null)
            {
                PlayStopAnimation(openObject);
            }

            animator.SetBool("IsOpen", true);

            openObject = animator;
        }
        else
        {
            PlayStopAnimation(openObject);
        }
    }

    public void PlayStopAnimation(Animator animator)
    {
        // Records the tracked panel, not the argument, as lastOpenObject and clears tracking, even
        // when the argument is a different animator.
        lastOpenObject = openObject;
        openObject = null;

        if (animator.GetBool("IsOpen"))
        {
            animator.SetBool("IsOpen", false);
        }
    }

    public bool IsCurrentMenuEdit()
    {
        // True only when the current menu is named BuildMode2; CurrentMenu must be set.
        if (CurrentMenu.name == "BuildMode2")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void ShowLastAnimation()
    {
        if (lastOpenObject != null)
        {
            PlayOpenAnimation(lastOpenObject);
        }
    }
}
