/*
 * Watches the bubble-left label each frame. When it reaches zero or below, it shows the lose panel
 * with stars by score, the final score and an interstitial ad. Its isGameover flag also stops
 * BubbleGenerate's spawner. Escape or Backspace returns to the main scene at any time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class LoseUIManager : MonoBehaviour {

	public GameObject LosePanel;
	public bool isGameover = false;
	public GameObject BigStar;
	public GameObject SmallStar;

	public GameObject bellow_Pannel;
	public GameObject front_Pannel;

	public Vector3 screenLength;

	private static int interStitialFrequency=0;

	void Start () {
		LosePanel.SetActive(false);

		BigStar.SetActive(false);
		SmallStar.SetActive(false);
		screenLength = Camera.main.ViewportToWorldPoint(new Vector3(1,1,0));
	}
	
	public void Update () {

		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace))
		{
			MoveToMain();
		}


		// isGameover makes this fire only once. Both labels are found by tag and parsed as
		// integers.
		if(!isGameover && Convert.ToInt32(GameObject.FindGameObjectWithTag("bubbleleft").GetComponent<Text>().text) <= 0){
			isGameover = true;
			GameOver(Convert.ToInt32(GameObject.FindGameObjectWithTag("score").GetComponent<Text>().text));
		}
	}

	public void MoveToMain(){
		SceneManager.LoadScene("Main");
	}

	public void Retry(){
			SceneManager.LoadScene("Play");
	}


	public void GameOver(int score){
		isGameover = true;
        LosePanel.SetActive(true);
		// A score of 50–99 shows the small star, and 100 or more shows both; for example, 120
		// shows both.
		if(score >= 50){
				SmallStar.SetActive(true);
		}
		if(score >= 100){
				SmallStar.SetActive(true);
				BigStar.SetActive(true);						
			}

        // The ad appears 0.9 seconds after the panel.
        Invoke("adShow", 0.9f);
        GameObject.FindGameObjectWithTag("losescore").GetComponent<Text>().text = "" + score;
	}

    void adShow()
    {
        Ads.instance.ShowInterstitial();
    }

   
}
