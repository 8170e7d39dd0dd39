/*
 * Plays inspector-assigned clips one-shot through the AudioSource on the same object, reached
 * through a static instance that Awake sets.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds, each once on this object's AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {
    public AudioClip selectclip;
    public AudioClip clickclip;
    public AudioClip gameclickwclip;
    AudioSource audiosource;
    private static SoundManager _instance;
    /// <summary>
    /// Returns null until an Awake has run; with several managers, the latest to wake wins.
    /// </summary>
    public static SoundManager GetInstance()
    {
        return _instance;
    }
    void Awake()
    {
        _instance = this;
        // The play methods below depend on this having run.
        audiosource = GetComponent<AudioSource>();
    }
    public void Select()
    {
        audiosource.PlayOneShot(selectclip);
    }
    public void Click()
    {
        audiosource.PlayOneShot(clickclip);
    }
    public void GameClickW()
    {
        audiosource.PlayOneShot(gameclickwclip);
    }
}
