/*
 * Asset holding a list of audio clips, created from the Scriptables menu.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable, CreateAssetMenu(menuName = "Scriptables/AudioClipContainer")]
public class AudioClipContainer : ScriptableObject
{
    public List<AudioClip> audio;
}
