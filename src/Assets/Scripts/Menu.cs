/*
 * Wraps an Animator-driven UI panel: IsOpen reads and writes the Animator's IsOpen bool, and the
 * panel accepts clicks only while its animation sits in the Open state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    private Animator _animtor;
    private CanvasGroup _cancvasGroup;

    public bool IsOpen
    {
        get => _animtor.GetBool("IsOpen");
        set => _animtor.SetBool("IsOpen", value);
    }

    public void Awake()
    {
        _animtor = GetComponent<Animator>();
        _cancvasGroup = GetComponent<CanvasGroup>();

        var rectTransform = GetComponent<RectTransform>();
        // Zero offsets make the panel's edges match its anchors, stretching it to fill them.
        rectTransform.offsetMin = rectTransform.offsetMax = new Vector2(0, 0);
    }
    public void ResetObject()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Checked every frame, so a panel that is opening, closing or closed ignores input and
        // lets raycasts pass through.
        if (!_animtor.GetCurrentAnimatorStateInfo(0).IsName("Open"))
        {
            _cancvasGroup.interactable = _cancvasGroup.blocksRaycasts = false;
        }
        else if (_animtor.GetCurrentAnimatorStateInfo(0).IsName("Open"))
        {
            _cancvasGroup.interactable = _cancvasGroup.blocksRaycasts = true;
        }
    }
}
