/*
 * Hides its object three seconds after each enable; disabling stops the pending timer, so
 * re-enabling starts a fresh countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoIdeaPopUpControl : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(Deaktiviraj());
    }
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    public IEnumerator Deaktiviraj()
    {
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }
}
