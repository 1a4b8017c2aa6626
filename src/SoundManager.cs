using UnityEngine;

/// <summary>
/// Plays the battle sounds. soundPlay is the one source they share, so a caller can check
/// soundPlay.isPlaying to let a sound finish before the next.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager _instance;
	public AudioSource soundPlay;

	void Awake () {
		_instance = this;
	}

	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// Plays the clip named n from Resources/Sound; a missing clip plays nothing.
	/// </summary>
	public void PlaySound(string n)
	{
		soundPlay.clip = Resources.Load ("Sound/" + n) as AudioClip;
		if (soundPlay.clip != null) {
			soundPlay.Play ();
		}
	}
}
