/*
 * Builds the visible gameplay scene from per-chapter SceneContainer data. CreateScene starts a
 * coroutine that takes the chapter from the story book, maps scene names to indexes, and resolves
 * the requested name, falling back to PlayerPrefs. It then runs the builders for music, canvas
 * actors, prolog, background, moments and actors, in that order. Every builder reads the shared
 * scene and currentChapter fields set by the coroutine, so the builders are valid only after that
 * point. After building, the actor manager is initialized, the transition cover opened and the
 * story started.
 */
using Blog;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class SceneCreator : MonoBehaviour
{
 
    /// <summary>
    /// Single instance used by ScenaControler; a duplicate removes its own component in Awake.
    /// </summary>
    public static SceneCreator instance;

    /// <summary>
    /// One container per chapter, indexed by the 0-based chapter number from the story book.
    /// </summary>
    public SceneContainer[] allScenes;

    //SCENE OBJECT HOLDERS TO POPULATE
    public MomentHolder momentHolderScript;
    public BackgroundMusicSwitcher musicSwitcher;
    public ActorManager actorManager;
    public Blog.StoryManager storyManager;
    public Animator transitionCover;
    public Transform actorHolder;
    public Transform momentHolder;
    public RectTransform canvasActorHolder;
    public RectTransform prologHolder;
    public RectTransform backgroundHolder;

    public GameObject videoPlayer;
    public GameObject emptyGameObject;
    public GameObject momentFrame;

    /// <summary>
    /// The current video player instance, replaced or destroyed on each CreateMoments call.
    /// </summary>
    GameObject vpReference;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }

    /// <summary>
    /// Maps scene names to list indexes for the current chapter; it is rebuilt on every
    /// CreateScene.
    /// </summary>
    Dictionary<string, int> sceneIndexes;

    SceneContainer.Scene scene;

    int currentChapter;

    /// <summary>
    /// Entry point; the build runs over several frames inside the CreatingScene coroutine.
    /// </summary>
    public void CreateScene(string sceneName)
    {
        StartCoroutine(CreatingScene(sceneName));
    }

    IEnumerator CreatingScene(string sceneName)
    {
        

        // The "Click" ad is shown for any current scene that is not marked isFirst.
        if (GlobalVariables.storyBook.GetCurrentScene() != null && !GlobalVariables.storyBook.GetCurrentScene().isFirst)
        {
            ZenvirixCMS.Instance.ShowAd("Click");


        }
        // The one-second wait comes before the story book reads the current scene.
        yield return new WaitForSeconds(1);
        GlobalVariables.storyBook.ReadCurrentScene();
        currentChapter = GlobalVariables.storyBook.GetCurrentNumOfChapter();
        // A chapter number with no container ends the coroutine with nothing built.
        if (allScenes.Length > currentChapter)
        {
            if (sceneIndexes == null)
            {
                sceneIndexes = new Dictionary<string, int>();
            }
            sceneIndexes.Clear();

            for (int i = 0; i < allScenes[currentChapter].scenes.Count; i++)
            {
                // When two scenes share a name, the first one in the list wins.
                if (!sceneIndexes.ContainsKey(allScenes[currentChapter].scenes[i].name))
                {
                    sceneIndexes.Add(allScenes[currentChapter].scenes[i].name, i);
                }
            }

            // The literal "null" means: use the name ScenaControler saved under SceneToLoad.
            if (sceneName.CompareTo("null") == 0)
            {
                sceneName = PlayerPrefs.GetString("SceneToLoad");
            }

            int index = -1;
            if (!sceneIndexes.TryGetValue(sceneName, out index))
            {
                index = -1;
            }


            yield return new WaitForSeconds(0.1f);
            // An unknown name leaves index at -1, and nothing is built.
            if (index >= 0)
            {
                // All the builders below read this scene. Actors are built last so that
                // InitializeActorManager sees them.
                scene = allScenes[currentChapter].scenes[index];
                momentFrame.SetActive(false);
                CreateMusic();

                CreateCanvasActors();

                CreateProlog();

                CreateBackground();

                CreateMoments();

                CreateActors();
                // Destroy calls in the builders take effect only at the end of the frame, so these
                // short waits let removed objects go before the actor manager initializes and the
                // cover opens.
                yield return new WaitForSeconds(0.1f);
                actorManager.InitializeActorManager();
                yield return new WaitForSeconds(0.1f);
                transitionCover.SetBool("IsOpen", true);
                yield return new WaitForSeconds(0.1f);

                // The story starts only after the cover has been told to open.
                storyManager.StartStory();

            }
        }

        yield return null;
    }

    public void ToggleTransition()
    {

    }

    /// <summary>
    /// Syncs actorHolder with scene.actors by name. Each holder child is a wrapper whose first
    /// child is compared with the actor prefab's name.
    /// </summary>
    public void CreateActors()
    {
        GameObject newActor;

        List<GameObject> objToDestroy = new List<GameObject>();

        bool found;
        for (int i = 0; i < actorHolder.childCount; i++)
        {
            found = false;
            for (int j = 0; j < scene.actors.Count; j++)
            {
                // Every child of actorHolder must have at least one child of its own, or
                // GetChild(0) throws.
                if (actorHolder.GetChild(i).GetChild(0).name.CompareTo(scene.actors[j].GetActor().name) == 0)
                {
                    found = true;
                }
            }

            if (!found)
            {
                //DESTROY
                objToDestroy.Add(actorHolder.GetChild(i).gameObject);
            }
        }


        for (int i = 0; i < objToDestroy.Count; i++)
        {
            Destroy(objToDestroy[i]);
        }
        objToDestroy.Clear();


        for (int i = 0; i < scene.actors.Count; i++)
        {
            found = false;
            for (int j = 0; j < actorHolder.childCount; j++)
            {
                if (actorHolder.GetChild(j).GetChild(0).name.CompareTo(scene.actors[i].GetActor().name) == 0)
                {
                    found = true;
                }
            }

            if (!found)
            {
                // A new actor gets an empty wrapper named after the scene entry and placed at the
                // holder origin; the prefab is then placed inside it at the entry's position.
                newActor = Instantiate(emptyGameObject, actorHolder, false);
                newActor.name = scene.actors[i].name;
                newActor.transform.localPosition = Vector3.zero;

                newActor = Instantiate(scene.actors[i].GetActor(), newActor.transform, false);
                newActor.transform.localPosition = scene.actors[i].GetPosition();

            }
        }





    }
    public void CreateMoments()
    {
        // All moments from the previous scene are removed, whatever the new scene contains.
        foreach (Transform child in momentHolder)
        {
            Destroy(child.gameObject);
        }

        if (scene.hasMoments)
        {
            // The moment and dream arrays are sized to this scene's selection.
            momentHolderScript.moment = new GameObject[scene.selectedMoments.Count];
            momentHolderScript.momentIsDream = new bool[scene.selectedMoments.Count];

            bool usesRenderTexture = false;
            for (int i = 0; i < scene.selectedMoments.Count; i++)
            {
                
                    momentHolderScript.moment[i] = Instantiate(allScenes[currentChapter].moments.objects[scene.selectedMoments[i].selectedMoment], momentHolder, false);
                    // Keeps the prefab's x and z, but forces local y to 0.
                    momentHolderScript.moment[i].transform.localPosition = new Vector3(momentHolderScript.moment[i].transform.localPosition.x, 0, momentHolderScript.moment[i].transform.localPosition.z);

                    momentHolderScript.momentIsDream[i] = scene.selectedMoments[i].hasGlitch;
                    // usesRenderTexture records whether this loop set the holder's render-texture
                    // flag; if it stays false, the flag is cleared below.
                    if (momentHolderScript.hasRenderTexture || scene.selectedMoments[i].hasGlitch)
                    {
                        momentHolderScript.hasRenderTexture = true;
                        usesRenderTexture = true;
                    }
              
            }
            if (!usesRenderTexture)
            {
                momentHolderScript.hasRenderTexture = false;
            }
        }

        if (scene.hasVideo)
        {
            // Only one video player exists at a time: the old instance is destroyed before a new
            // one is created. A video scene also sets the render-texture flag.
            if (vpReference != null)
            {
                Destroy(vpReference);
            }
            vpReference = Instantiate(videoPlayer);
            momentHolderScript.videoPlayer = vpReference.GetComponent<VideoPlayer>();
            momentHolderScript.videoPlayer.enabled = true;
            momentHolderScript.hasVideo = true;
            momentHolderScript.hasRenderTexture = true;
        }
        else
        {
            momentHolderScript.hasVideo = false;
            if (vpReference != null)
            {
                Destroy(vpReference);
            }
        }

        // InitializeMoments runs after the moment and video fields are filled.
        momentHolderScript.InitializeMoments();
    }

    /// <summary>
    /// Index of the background now shown; -1 makes the first call build one.
    /// </summary>
    int oldBackground = -1;
    public void CreateBackground()
    {
        // If the index matches the previous scene's, the existing background is kept.
        if (oldBackground != scene.selectedBackground)
        {
            oldBackground = scene.selectedBackground;

            Transform pan = null;

            pan = backgroundHolder.Find("Panel");

            if (pan != null)
            {
                Destroy(pan.gameObject);
            }
            GameObject newBackground = Instantiate(allScenes[currentChapter].backgrounds.objects[scene.selectedBackground], backgroundHolder);
            // The name "Panel" lets the next change find and destroy it. Making it the first
            // sibling draws it behind the holder's other children.
            newBackground.name = "Panel";
            newBackground.transform.SetAsFirstSibling();
        }
    }

    public void CreateProlog()
    {
        // Only the first child is removed, so the holder is expected to hold at most one prolog.
        if (prologHolder.childCount > 0)
        {
            Destroy(prologHolder.GetChild(0).gameObject);
        }
        if (scene.hasProlog)
        {
            GameObject newProlog = Instantiate(allScenes[currentChapter].prologs.objects[scene.selectedProlog], prologHolder, false);
            newProlog.name = "BackgroundProlog";
        }
    }

    /// <summary>
    /// Uses the same name-based sync as CreateActors, but here the children are the canvas actor
    /// objects themselves, matched against the chapter's canvasActors.objects entries.
    /// </summary>
    public void CreateCanvasActors()
    {
        List<GameObject> objToDestroy = new List<GameObject>();

        bool found;
        for (int i = 0; i < canvasActorHolder.childCount; i++)
        {
            found = false;
            for (int j = 0; j < scene.selectedCanvasActors.Count; j++)
            {
                if (canvasActorHolder.GetChild(i).name.CompareTo(allScenes[currentChapter].canvasActors.objects[scene.selectedCanvasActors[j]].name) == 0)
                {
                    found = true;
                }
            }

            if (!found)
            {
                //DESTROY
                objToDestroy.Add(canvasActorHolder.GetChild(i).gameObject);
            }
        }


        for (int i = 0; i < objToDestroy.Count; i++)
        {
            Destroy(objToDestroy[i]);
        }
        objToDestroy.Clear();


        for (int i = 0; i < scene.selectedCanvasActors.Count; i++)
        {
            found = false;
            for (int j = 0; j < canvasActorHolder.childCount; j++)
            {
                if (canvasActorHolder.GetChild(j).name.CompareTo(allScenes[currentChapter].canvasActors.objects[scene.selectedCanvasActors[i]].name) == 0)
                {
                    found = true;
                }
            }

            if (!found)
            {
                GameObject newCanvasActor = Instantiate(allScenes[currentChapter].canvasActors.objects[scene.selectedCanvasActors[i]], canvasActorHolder, false);
                // Unity's "(Clone)" suffix is stripped so that the name matches the prefab in the
                // next comparison.
                newCanvasActor.name = newCanvasActor.name.Replace("(Clone)", string.Empty);

            }
        }


    }

    public void CreateMusic()
    {
        // Plays the chapter's audio entry at the scene's selectedAudio index.
        musicSwitcher.PlayAudio(allScenes[currentChapter].audios.audio[scene.selectedAudio]);
    }
}
