using UnityEngine;

/// <summary>
/// Keeps the sound on/off state across scenes. The state is stored under "sound" (1 on, 0 off) and
/// is on when nothing is stored yet.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance = null;

	void Start () {
		// Only the first instance survives; later copies destroy their own GameObject.
		if (instance == null)
			instance = this;
		else
			Destroy(gameObject);
		DontDestroyOnLoad(instance);
	}

	public bool MusicStatus(){
		return PlayerPrefs.GetInt("sound",1) == 1;
	}

	/// <summary>
	/// Flips and stores the state, and returns the new one.
	/// </summary>
	public bool ToggleSound(){
		PlayerPrefs.SetInt("sound",MusicStatus()?0:1);
		return MusicStatus();
	}
}
