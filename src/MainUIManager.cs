/*
 * Drives the main menu: shows the persisted coin total, loads the play scene, toggles sound and
 * opens the leaderboard UI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
public class MainUIManager : MonoBehaviour {

	public RawImage musicButton;
	public Texture[] musicTexture;

	public  Text coin;


	public void Start () {

		coin.text = string.Empty + PlayerPrefs.GetInt("score",0);
	}

	public  void MovePlay(){
		SceneManager.LoadScene ("Play");
	}

	public void Music(){
		// Uses texture 0 when ToggleSound returns true and texture 1 otherwise.
		musicButton.texture = musicTexture[SoundManager.instance.ToggleSound()?0:1];
	}

	public void Setting(){
	}


	public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
}
