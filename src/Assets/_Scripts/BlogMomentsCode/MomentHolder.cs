/*
 * Runs the story's "moments", which are numbered animated scenes and a trailer video, driven by
 * string commands sent to Toggle. Starting and finishing are tracked by flags, so whichever comes
 * second of the end request and the actual finish does the cleanup. If the end request comes
 * first, the next-line object is hidden and touch is disabled, and the finish then shows
 * continueStory so that CloseMoment or ContinueAfterVideo can reset. InitializeMoments must run
 * before any command, because it sets instance, creates the render texture and prepares the video.
 * While textWritting is true, the next-line object stays hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Blog
{
    public class MomentHolder : MonoBehaviour
    {
        /// <summary>
        /// Assigned in InitializeMoments rather than Awake, so it stays null until that method
        /// runs.
        /// </summary>
        public static MomentHolder instance;
        public GameObject[] moment;
        /// <summary>
        /// Parallel to moment by index; a shorter array just means later moments skip the dream
        /// intro.
        /// </summary>
        public bool[] momentIsDream;
        [HideInInspector]
        public bool startedAnimation, stoppedAnimation, momentEndCalled;
        [HideInInspector]
        public bool startedVideo;
        [HideInInspector]
        public bool stoppedVideo;
        [HideInInspector]
        public bool videoEndCalled;

        /// <summary>
        /// True when an end request arrived before the animation or video finished, so the
        /// finishing side must show continueStory.
        /// </summary>
        private bool disableTouch;

        public GameObject enableNextLine;

        public GameObject continueStory;

        public GameObject maskObject;
        public GameObject preMomentImage;
        public float timeForPreMomentImage;
        public Camera actorCamera, mainCamera;


        public GameObject videoMoment;
        public RawImage videoTexture;
        public VideoPlayer videoPlayer;

        public bool hasRenderTexture;
        public bool hasVideo;

        /// <summary>
        /// Index of the current moment, set by StartMoment and reused by Action triggers and the
        /// closing methods.
        /// </summary>
        private int counter;
        private RenderTexture renderTexure;

        private bool textWritting;

        private void Awake()
        {
            
        }

        public void InitializeMoments()
        {
            instance = this;
            if (hasRenderTexture)
            {
                if (moment.Length > 0)
                {
                    // Screen-sized with a 24-bit depth buffer, and created only when there are
                    // moments; otherwise it stays null.
                    renderTexure = new RenderTexture(Screen.width, Screen.height, 24);
                    preMomentImage.GetComponent<RawImage>().texture = renderTexure;
                }
            }

            if (hasVideo)
            {
                string videoPath = Application.streamingAssetsPath + "/trailerVideo.mp4";
                videoPlayer.url = videoPath;
                // Prepare starts loading the file so that a later Play can begin sooner.
                videoPlayer.Prepare();
            }
        }

        void Update()
        {
            if (hasVideo && videoPlayer.isPlaying)
            {
                // Copies the player's texture into the RawImage on every frame while it plays.
                videoTexture.texture = videoPlayer.texture;
            }
        }

        public void Toggle(string active)
        {
            if (moment != null)
            {
                // "Off" ends an animation, "Video" and "VideoEnd" start and end the video, a
                // string containing "Action" becomes an animator trigger, and anything else is a
                // moment index, so "2" starts moment[2].
                switch (active)
                {
                    case "Off":
                        EndMomentAnim();
                        break;

                    case "Video":
                        startedVideo = true;
                        videoMoment.SetActive(true);
                        videoPlayer.Play();
                        actorCamera.enabled = false;
                        StartCoroutine(VideoEndedCheck());
                        break;

                    case "VideoEnd":
                        videoEndCalled = true;
                        // If VideoEndedCheck has already stopped the video, clean up now;
                        // otherwise wait for it.
                        if (stoppedVideo)
                        {
                            ResetBooleans();
                        }
                        else
                        {
                            enableNextLine.SetActive(false);
                            disableTouch = true;
                        }
                        break;

                    default:
                        if (!active.Contains("Action"))
                        {
                            StartCoroutine(StartMoment(active));
                        }
                        else
                        {
                            // The trigger goes to whichever moment the last StartMoment selected;
                            // for example, "Action1" fires trigger "Action1".
                            moment[counter].GetComponent<Animator>().SetTrigger(active);
                        }
                        break;
                }
            }
        }

        IEnumerator StartMoment(string active)
        {
            // When parsing fails, counter becomes 0, so a non-numeric command starts moment 0.
            int.TryParse(active, out counter);

            if (counter < momentIsDream.Length && momentIsDream[counter])
            {
                SoundManager.Vibrate();
                // Renders one frame of the actor camera into the texture as a snapshot for
                // preMomentImage, then cycles the main camera across frames.
                actorCamera.targetTexture = renderTexure;
                yield return new WaitForEndOfFrame();
                actorCamera.targetTexture = null;
                mainCamera.enabled = false;
                yield return new WaitForEndOfFrame();
                mainCamera.enabled = true;                
                preMomentImage.SetActive(true);
                yield return new WaitForSeconds(timeForPreMomentImage);
                preMomentImage.SetActive(false);
            }

            maskObject.SetActive(true);
            yield return new WaitForSeconds(0.55f);

            if (counter < moment.Length)
            {
                moment[counter].SetActive(true);
            }

            // Set only after the 0.55 s wait, so an earlier "Off" does nothing beyond setting
            // momentEndCalled.
            startedAnimation = true;
        }

        public void EndMomentAnim()
        {
            momentEndCalled = true;
            // If the animation has already ended, hide everything and reset now; otherwise hide
            // the next line and let AnimationEndedEvent show continueStory.
            if (startedAnimation)
            {
                if (stoppedAnimation)
                {
                    maskObject.SetActive(false);
                    if (!textWritting)
                        enableNextLine.SetActive(true);
                    disableTouch = false;
                    if (counter < moment.Length)
                    {
                        moment[counter].SetActive(false);
                    }
                    ResetBooleans();
                }
                else
                {
                    enableNextLine.SetActive(false);
                    disableTouch = true;
                }
            }
        }

        public void AnimationEndedEvent()
        {
            stoppedAnimation = true;

            // Shows the controls only if the end was already requested and no text is being
            // written.
            if (disableTouch && !textWritting)
            {
                enableNextLine.SetActive(true);
                continueStory.SetActive(true);
            }
        }

        /// <summary>
        /// Cleanup for the path where the end request came before the animation finished.
        /// </summary>
        public void CloseMoment()
        {
            maskObject.SetActive(false);
            continueStory.SetActive(false);

            if (counter < moment.Length)
            {
                moment[counter].SetActive(false);
            }

            ResetBooleans();
        }

        public void ContinueAfterVideo()
        {
            continueStory.SetActive(false);
            ResetBooleans();
        }

        /// <summary>
        /// Clears every flag so the next moment or video starts fresh.
        /// </summary>
        void ResetBooleans()
        {
            startedAnimation = false;
            stoppedAnimation = false;
            disableTouch = false;
            momentEndCalled = false;
            startedVideo = false;
            stoppedVideo = false;
            videoEndCalled = false;
        }

        public void TextWritting(bool t)
        {
            textWritting = t;
        }

        IEnumerator VideoEndedCheck()
        {
            // Waits 3 s, then polls until the last frame index; with a frameCount of 300, the loop
            // exits at frame 299.
            yield return new WaitForSeconds(3);
            while (videoPlayer.frame < (long)videoPlayer.frameCount - 1)
            {
                yield return null;
            }
            actorCamera.enabled = true;
            yield return new WaitForEndOfFrame();
            mainCamera.enabled = false;
            yield return new WaitForEndOfFrame();
            mainCamera.enabled = true;
            videoPlayer.Stop();
            videoMoment.SetActive(false);
            stoppedVideo = true;
            // If VideoEnd has not arrived yet, the flags are reset here instead.
            if (videoEndCalled)
            {
                if (disableTouch)
                {
                    if (!textWritting)
                        enableNextLine.SetActive(true);
                    continueStory.SetActive(true);
                }
            }
            else
            {
                ResetBooleans();
            }

        }
    }
}
