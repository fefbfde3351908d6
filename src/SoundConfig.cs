/*
 * Holds an AudioClip array on a component, with no behaviour.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class SoundConfig : MonoBehaviour
{
    public AudioClip[] audioList;
}
