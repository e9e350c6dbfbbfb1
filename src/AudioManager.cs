/*
 * Keeps one persistent audio object that gives each configured sound its own AudioSource, and
 * plays named effects when sound effects are enabled in the user's options.
 */
using UnityEngine;


public class AudioManager : MonoBehaviour
{
    public SoundModel[] sounds;

    public static AudioManager instance;

    


    // Use this for initialization
    void Awake()
    {

        // A later copy destroys itself and returns before adding sources, so only the first
        // instance owns AudioSources.
        if (instance == null)
        {
            instance = this;
           


        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);


        foreach (SoundModel s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;

            s.source.pitch = s.pitch;
            
        }
    


    }
    

    /// <summary>
    /// Replaces each sound's own volume with the single volume from the user's options, and creates
    /// a source for any sound that lacks one.
    /// </summary>
    public void ChangeVolume()
    {
        
        foreach(SoundModel s in sounds)
        {
          
            if (s.source == null) s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = UserDataManager.instance.GameOptions.volume;
            s.source.pitch = s.pitch;
            
        }
    }
   

    public void PlayFX(string name)
    {
       

            if (!(UserDataManager.instance.GameOptions.isSoundFXEnabled))
            {
                return;
            }

            // Array.Find returns the first sound whose name matches exactly.
            SoundModel s = System.Array.Find(sounds, sound => sound.name == name);
            s.source.Play();



        
    }

    
 


}
