/*
 * Asset that describes a set of scenes as indices into shared asset lists. Each Scene stores the
 * chosen background, prolog, canvas actors, moments and audio, plus one Actor entry per
 * ActorContainer in allActors. AddScene creates the list on first use and appends a Scene seeded
 * from allActors, so allActors must be assigned before it is called.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable, CreateAssetMenu(menuName = "Scriptables/SceneContainer")]
public class SceneContainer : ScriptableObject
{
    public ObjectContainer backgrounds;
    public ObjectContainer prologs;
    public ObjectContainer canvasActors;
    public ObjectContainer moments;
    public AudioClipContainer audios;
    public Actors allActors;
    public List<Scene> scenes;


    public void AddScene(string sceneName)
    {
        if (scenes == null)
        {
            scenes = new List<Scene>();
        }
        scenes.Add(new Scene(allActors.allActors, sceneName));
    }

    [System.Serializable]
    public class Scene
    {
        public string name;
        public int selectedBackground;
        public bool hasProlog;
        public int selectedProlog;
        public List<int> selectedCanvasActors;
        public bool hasMoments;
        public List<Moment> selectedMoments;
        public int selectedAudio;
        public bool hasVideo;
        public List<Actor> actors;

        /// <summary>
        /// Creates no lists; the private helpers below need their lists to be assigned first.
        /// </summary>
        public Scene() {}

        /// <summary>
        /// Adds one Actor per container, in the same order. Each starts with selectedClothes 0, a
        /// zero position and no name.
        /// </summary>
        public Scene(List<ActorContainer> allActors, string sceneName)
        {
            name = sceneName;
            actors = new List<Actor>();
            foreach (var a in allActors)
            {
                actors.Add(new Actor(a));
            }
        }

        private void AddNewActor()
        {
            actors.Add(new Actor());
        }

        /// <summary>
        /// RemoveAt throws for an index outside 0 to Count-1.
        /// </summary>
        private void RemoveActor(int index)
        {
            actors.RemoveAt(index);
        }

        private void AddNewCanvasActor()
        {
            // A new canvas actor entry starts at index 0.
            selectedCanvasActors.Add(0);
        }

        private void RemoveCanvasActor(int index)
        {
            selectedCanvasActors.RemoveAt(index);
        }

        private void AddNewMoment()
        {
            selectedMoments.Add(new Moment());
        }
        private void RemoveMoment(int index)
        {
            selectedMoments.RemoveAt(index);
        }
    }

    [System.Serializable]
    public class Moment
    {
        public int selectedMoment;
        public bool hasGlitch;
    }

    [System.Serializable]
    public class Actor
    {
        public string name;
        public ActorContainer actorContainer;
        public int selectedClothes;
        public Vector3 position = new Vector3(0, 0, 0);

        public Actor() {}

        public Actor(ActorContainer ac)
        {
            actorContainer = ac;
        }

        /// <summary>
        /// Returns the prefab for the chosen clothing. For example, selectedClothes 2 picks
        /// actor[2], and an index past the end of the list throws.
        /// </summary>
        public GameObject GetActor()
        {
            return actorContainer.actor[selectedClothes];
        }
        /// <summary>
        /// Reads the position from the ActorContainer rather than from this Actor's own position
        /// field.
        /// </summary>
        public Vector3 GetPosition()
        {
            return actorContainer.position;
        }
    }
}
