using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Persistent menu music player; a box flagged for the game scene neither registers as audiobox nor
/// plays music on start.
/// </summary>
public class AudioBox : MonoBehaviour {

	public static AudioBox audiobox;
	[SerializeField] private bool isGameAudioBox; // use whether at game scene
	public AudioClip[] sound; // 0: BGM menu 1: BGM game 2: Win sound 3: Lose sound

	private AudioSource aud; // Audio source comp of object

    private string gameId = "YOUR_GAME_ID";
    
    void Start () 
	{ // if not at game scene, add DontDestroyOnLoad
		if (!isGameAudioBox) {
			if (audiobox != null && audiobox != this) {
				Destroy (this.gameObject);
			} else {
				audiobox = this;	
			} 
			DontDestroyOnLoad (this.gameObject);
		}

		aud = this.gameObject.GetComponent<AudioSource> ();
		
		// A game-scene box stays silent until changeMusic is called.
		if (!isGameAudioBox) {
			aud.clip = sound [0];
			aud.Play ();
		}
        Advertisement.Initialize(gameId);
    }
   
    public void changeMusic (string sceneType)
    { // change BGM for scene
		// Any value other than "menu" selects the game track.
		if (sceneType == "menu") {
			aud.clip = sound [0];
			aud.Play ();
		} else {
			aud.clip = sound [1];
			aud.Play ();
		}
	}

	public void playSoundEffect(int soundNo)
	{ // play sound effect of the menu and game
		// Numbers outside 0 to 3 play nothing.
		if (soundNo == 0) {
			aud.PlayOneShot (sound [0]);
		} else if (soundNo == 1) {
			aud.PlayOneShot (sound [1]);
		} else if (soundNo == 2) {
			aud.PlayOneShot (sound [2]);
		} else if (soundNo == 3) {
			aud.PlayOneShot (sound [3]);
		}
	}

	public void stopMusic ()
	{
		aud.Stop ();
	}

}
