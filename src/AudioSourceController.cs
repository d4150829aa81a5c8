/*
 * Keeps this object's audio sources across scene loads; bClick plays the second one, so at least
 * two must exist.
 */
using UnityEngine;

public class AudioSourceController : MonoBehaviour
{
    public AudioSource[] aSource;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        aSource = GetComponents<AudioSource>();
    }
    public void bClick()
    {
        aSource[1].Play();
    }
}
