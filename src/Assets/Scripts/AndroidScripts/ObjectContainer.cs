/*
 * Asset holding a plain list of prefabs, used by SceneContainer for backgrounds, prologs, canvas
 * actors and moments.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable, CreateAssetMenu(menuName = "Scriptables/ObjectContainer")]
public class ObjectContainer : ScriptableObject
{
    public List<GameObject> objects;
}
