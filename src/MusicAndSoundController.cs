/*
 * Keeps one audio controller alive across scene loads and plays one-shot sounds and background
 * music according to on/off flags copied from GameController at Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MusicAndSoundController : MonoBehaviour {

    public static MusicAndSoundController instance;

    public bool isMusicOn;

    public bool isSoundOn;


    public AudioSource musicSource;

    public AudioSource soundSource;

    
    public AudioClip[] sounds;

	void Awake () 
	{
        MakeSingleton();
        
    }
	
	void Start () 
	{
        InitialiseVariables();
		
	}

    
    void MakeSingleton()
    {
        // A later copy destroys itself, so instance keeps the first, which survives loads through
        // DontDestroyOnLoad.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void InitialiseVariables()
    {
        isMusicOn = GameController.instance.isMusicOn;

        isSoundOn = GameController.instance.isSoundOn;

    }

    public void PlaySounds(int value)
    {
       if(isSoundOn)
        {
            // Stopping first makes a new sound cut off the previous one; value indexes sounds,
            // e.g. 6 when firing.
            soundSource.Stop();
            soundSource.clip = sounds[value];
            soundSource.Play();
        }
    }


    public void PlayBGMusic()
    {

        // Music starts only in the scene named "Game" with music on.
        if(SceneManager.GetActiveScene().name == "Game" &&  isMusicOn)
        {
            musicSource.Play();
        }
        else
        {

        }
    }

    public void StopBGMusic()
    {

        musicSource.Stop();

    }



    void Update()
    {
		
	}
}
