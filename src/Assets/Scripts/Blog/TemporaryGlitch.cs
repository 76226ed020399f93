/*
 * Shows a glitch material on a UI image for half a second and then removes it. Start stores the
 * component in a static field so that other code can call StartGlitching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TemporaryGlitch : MonoBehaviour
{
    public static TemporaryGlitch instance;
    public UnityEngine.UI.Image background;
    public Material glitchMaterial;
    
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    public void StartGlitching()
    {
        background.material = glitchMaterial;
        StartCoroutine(GlitchAwhile());
    }

    IEnumerator GlitchAwhile()
    {
        yield return new WaitForSeconds(0.5f);
        // With a null material, the Image falls back to its default UI material. Each call starts
        // its own reset.
        background.material = null;
    }
}
