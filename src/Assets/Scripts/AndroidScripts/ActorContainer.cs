/*
 * Asset holding a list of actor prefabs and one position for all of them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable, CreateAssetMenu(menuName = "Scriptables/ActorContainer")]
public class ActorContainer : ScriptableObject
{
    /// <summary>
    /// SceneContainer.Actor indexes this list by selectedClothes, so each entry is one clothing
    /// choice for the same actor.
    /// </summary>
    public List<GameObject> actor;
    public Vector3 position = new Vector3(0, 0, 0);

}
