/*
 * Asset listing ActorContainers; SceneContainer.AddScene builds one scene actor per entry.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/Actors")]
public class Actors : ScriptableObject
{
    public List<ActorContainer> allActors;
}
