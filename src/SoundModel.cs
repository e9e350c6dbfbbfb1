using UnityEngine;

[System.Serializable]
public class SoundModel
{
    public string name;

    public AudioClip clip;

    /// <summary>
    /// Boot sets both volume and pitch to 1.
    /// </summary>
    public float volume;

    public float pitch;

    public AudioSource source;
}
