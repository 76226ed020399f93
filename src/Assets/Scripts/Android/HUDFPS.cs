/*
 * Shows an FPS counter in a TextMeshPro label, but only for players whose name contains
 * "Testeric". It averages frame rates over each updateInterval, then writes the value with the
 * scene name and colours it by speed.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using Blog;

public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;
    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    private TextMeshProUGUI textFPS;

    private string sceneName;

    // Use this for initialization
    void Start()
    {
        timeleft = updateInterval;
        textFPS = gameObject.GetComponent<TextMeshProUGUI>();
        sceneName = SceneManager.GetActiveScene().name;

        // Runs after the fields are set, so a destroyed counter needs no further checks.
        if (GlobalVariables.strMyName != null && !GlobalVariables.strMyName.Contains("Testeric"))
        {
            Destroy(gameObject);
        }
    }
    

    void LateUpdate()
    {
        timeleft -= Time.deltaTime;
        // Adds each frame's rate scaled by timeScale, so the shown value is a mean of per-frame
        // rates. For example, at 0.02 s frames with timeScale 1, each frame adds 50. After 25
        // frames timeleft reaches 0, and 1250 / 25 = 50 FPS.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float curFPS = (accum / frames);
            string format = string.Format("{0:F2} FPS", curFPS);

            // Outside "Gameplay" the scene name cached at Start is shown. In "Gameplay" the story
            // book's current scene name is shown, if there is one.
            if (SceneManager.GetActiveScene().name != "Gameplay")
            {
                format += "\n" + sceneName;
            }
            else if (GlobalVariables.storyBook.GetCurrentScene() != null)
            {
                format += "\n" + GlobalVariables.storyBook.GetCurrentScene().nameScene;
            }

            textFPS.text = format;

            // Below 15 shows red, 15 up to 25 shows yellow, and 25 or more shows green.
            if (curFPS < 15f)
            {
                textFPS.color = Color.red;
            }
            else if (curFPS < 25f)
            {
                textFPS.color = Color.yellow;
            }
            else
            {
                textFPS.color = Color.green;
            }


            // All three counters reset together so the next interval starts fresh.
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
