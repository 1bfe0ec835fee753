/*
 * Runs the play scene's bubble spawner, power-ups and score. Start measures the screen and a
 * bubble, sets up four column x positions with one list each, and then starts BubbleGenerates.
 * That coroutine keeps calling GenerateBubbleOnPos until LoseUIManager reports game over. Bomb,
 * Freeze and Health spend stock kept in PlayerPrefs. When a stock is empty, they pause and open
 * the inventory, whose buttons call inventoryClicked to buy items with the coin total. That total
 * is stored under the same "score" key that incScore raises. checkPannels redraws the power-up
 * labels from PlayerPrefs after each change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class BubbleGenerate : MonoBehaviour {

	Vector3 screenSize;
	Vector3 objectSize;
	public GameObject[] bubbles;
	float Speed =2f;
	public Text bombText;
	public Text freezeText;
	public Text healthText;
	public Text Score;
	int scoreCount;
	public bool freezed = false;
	public Text bubbleLeft;
	public bool bombing = false;
	public AudioSource bombTap;
	public AudioSource bubbleTap;
	GameObject lastGameObject;
	/// <summary>
	/// Starts at 99 so the first spawn never matches a real column (0–3).
	/// </summary>
	int previousGeneratedX =99;


	void Start () { 
		screenSize = Camera.main.ViewportToWorldPoint(new Vector3(1,1,0));
		objectSize =Vector3.Scale(bubbles[0].transform.localScale,bubbles[0].GetComponent<Renderer>().bounds.size);
		posToGenerate = new float[4];
		posToGenerate[0] = -2.25f;
		posToGenerate[1] = -0.75f;
		posToGenerate[2] = 0.73f;
		posToGenerate[3] =2.25f;
		tempPosition = Vector3.zero;
		bubbleCol = new List<GameObject>[4];
		for(int i=0;i<4;i++){
			bubbleCol[i] = new List<GameObject>();
		}
		// incScore parses this label, so it must hold a number before the first tap.
		Score.text = 0 + string.Empty;

		totalCoins.text = string.Empty+ PlayerPrefs.GetInt("score");
		checkPannels();


		StartCoroutine(BubbleGenerates());	
	}

	List<GameObject>[] bubbleCol;
	Vector3 tempPosition;
	public float[] posToGenerate;

	public Text invBombText;
	public Text invHealthText;
	public Text invFreezeText;
	public GameObject inventory;
	public Texture plussign;
	public Texture bindusign;
	public RawImage bombTimagel;
	public RawImage healthTimagel;
	public RawImage freezeTimagel;
	public  bool pause = false;
	public GameObject gameover;
	public Text totalCoins;

	bool GenerateBubbleOnPos(int colno){
		// Y lies between one and two bubble heights below the screen's bottom edge. For example, a
		// half-height of 5 and a bubble height of 1 give a y in [-7, -6].
		tempPosition.Set(posToGenerate[colno],UnityEngine.Random.Range(-screenSize.y-objectSize.y,-screenSize.y-objectSize.y*2),-2.16f);
		// No two spawns in a row share a column.
		if(colno == previousGeneratedX){return false;}
		if(lastGameObject != null){
			// Spacing rule: if the previous bubble's y plus one bubble height is still below the
			// new y, this spawn is rejected. For example, a previous bubble at -8 with height 1
			// gives -7 < -6.5, so it is rejected.
			if(lastGameObject.transform.position.y + objectSize.y < tempPosition.y) return false;
		}
		GameObject tempObject;
		// The int overload excludes its maximum, so this yields 0–4 and hits 4 about one time in
		// five. The other branch never picks the array's last entry.
		if(UnityEngine.Random.Range(0,5)==4){
		 tempObject = Instantiate(bubbles[6],tempPosition,Quaternion.identity);	
		}else{
			 tempObject = Instantiate(bubbles[UnityEngine.Random.Range(0,bubbles.Length-1)],tempPosition,Quaternion.identity);	
		}
		tempObject.GetComponent<Blast>().Init(Speed,colno,this);
		tempObject.transform.parent = this.transform;
		previousGeneratedX = colno;
		bubbleCol[colno].Add(tempObject);
		lastGameObject = tempObject;
		// Speed rises by 0.02 per spawn until it passes 7, then stays there.
		Speed += Speed>7?0:0.02f;

		return true;
	}

	IEnumerator BubbleGenerates(){
		while(true){
			// Up to four random columns are tried per tick. A column can come up again, so a tick
			// may spawn nothing.
			for(int retry = 0; retry < 4; retry++){
				int next = UnityEngine.Random.Range(0,4);
				// Nothing spawns while frozen, bombing or paused, but the wait below still runs.
				if((freezed || bombing) || pause){
					break;
				}
				if(GenerateBubbleOnPos(next)){break;}
			}
			yield return new WaitForSeconds(UnityEngine.Random.Range(.5f,.8f));
			// LoseUIManager is looked up by tag each tick, and the loop ends once its game-over
			// flag is set.
			if(GameObject.FindGameObjectWithTag("loseui").GetComponent<LoseUIManager>().isGameover){break;}
		}
	}


	public void incScore(){

		// The 5 added here goes both to this round's score and to the persisted "score" total that
		// inventoryClicked spends as coins.
		int i= Convert.ToInt32(Score.text);
		i+=5;
		Score.text = i+string.Empty;

		int scc = PlayerPrefs.GetInt("score",0);
		PlayerPrefs.SetInt("score",scc+5);

		// The value reported is this round's running score, not the persisted total.
		Social.ReportScore(i, GPGSIds.leaderboard_hiscore, null);

	}

	/// <summary>
	/// Clears the freeze 2.5 seconds after Freeze sets it, so spawning resumes then.
	/// </summary>
	IEnumerator Freez(){
		yield return new WaitForSeconds(2.5f);
		freezed=false;
		checkPannels();
	}

	public  void Freeze(){
		// Ignored during another effect, while paused, or with the inventory or game-over panel
		// open.
		if(bombing || freezed || inventory.activeInHierarchy || pause || gameover.activeInHierarchy){return;}
		int val = PlayerPrefs.GetInt("freeze",0);
		// With no stock, the inventory opens with fresh counts and spawning pauses until
		// inventoryClicked(4) closes it.
		if(val==0){
			setInvText();
			pause = true;
			inventory.SetActive(true);
			return;
		}
		PlayerPrefs.SetInt("freeze",val-1);
		// The label is only parsed when stock is nonzero, which is the case where checkPannels
		// leaves a number in it.
		freezeText.text = Convert.ToInt32(freezeText.text) -1 + string.Empty;
		freezed=true;
		StartCoroutine(Freez());

	}


	IEnumerator ClearBubble(){
		bombing = true;
		yield return new WaitForSeconds(.4f);
		bombing=false;
		checkPannels();
	}

	public  void Bomb(){
		if(bombing || freezed || inventory.activeInHierarchy || pause || gameover.activeInHierarchy){return;}
		int val = PlayerPrefs.GetInt("bmb",0);
		if(val==0){
			setInvText();
			pause = true;
			inventory.SetActive(true);
			return;
		}
		PlayerPrefs.SetInt("bmb",val-1);
		bombText.text = Convert.ToInt32(bombText.text) -1 + string.Empty;
	
		bombing = true;

		// Destroys every tracked bubble in all four columns and empties the lists.
		for(int j =0;j<4;j++){
			List<GameObject> obj = bubbleCol[j];
			foreach(GameObject o in obj){
				o.GetComponent<Blast>().selfDestroy();
			}
			bubbleCol[j].RemoveRange(0,bubbleCol[j].Count);
		}

		bombing = false;
		checkPannels();

	}

	public void Health(){
		if(bombing || freezed || inventory.activeInHierarchy || pause || gameover.activeInHierarchy){return;}
		int val = PlayerPrefs.GetInt("health",0);
		if(val==0){
			setInvText();
			pause = true;
			inventory.SetActive(true);
			return;
		}
		PlayerPrefs.SetInt("health",val-1);
		healthText.text = Convert.ToInt32(healthText.text) -1 + string.Empty;
		// Adds one to the bubble-left counter. LoseUIManager reads that counter each frame and
		// ends the game at zero or below.
		bubbleLeft.text = Convert.ToInt32(bubbleLeft.text)+1 + string.Empty;
		checkPannels();
	}

	/// <summary>
	/// Takes a bubble out of its column list so that Bomb no longer reaches it.
	/// </summary>
	public void removeFromList(int no,GameObject o){
		bubbleCol[no].Remove(o);
	}


	public void PlayTapSound(){
		if(SoundManager.instance.MusicStatus()){
			bubbleTap.Play();
		}
	}	
	public void PlayBombSound(){
		if(SoundManager.instance.MusicStatus()){
			bombTap.Play();
		}
	}


	/// <summary>
	/// Button 1 buys a bomb for 200 coins, 2 a health for 100, and 3 a freeze for 150. Button 4
	/// closes the inventory and unpauses. For example, buying a bomb with 250 coins leaves 50. A
	/// purchase with too few coins does nothing.
	/// </summary>
	public void inventoryClicked(int invno){
		int scc = PlayerPrefs.GetInt("score",0);
		int bmb = PlayerPrefs.GetInt("bmb",0);
		int health = PlayerPrefs.GetInt("health",0);
		int freeze = PlayerPrefs.GetInt("freeze",0);
		switch (invno)
		{

		case 1:
			if(scc>=200){
				scc-=200;
				PlayerPrefs.SetInt("score",scc);
				int a = Convert.ToInt32(invBombText.text.Trim());
				a++;
				invBombText.text =  a+string.Empty;
				bombText.text = a+string.Empty;
				totalCoins.text = scc+string.Empty;
				PlayerPrefs.SetInt("bmb",bmb+1);
				checkPannels();

			}
			break;
		case 2:
			if(scc>=100){
				scc-=100;
				PlayerPrefs.SetInt("score",scc);
				int a = Convert.ToInt32(invHealthText.text.Trim());
				a++;
				invHealthText.text =  a+string.Empty;
				healthText.text = a+string.Empty;
				totalCoins.text = scc+string.Empty;
				PlayerPrefs.SetInt("health",health+1);
				checkPannels();
			}
			break;
		case 3:
			if(scc>=150){
				scc-=150;
				PlayerPrefs.SetInt("score",scc);
				int a = Convert.ToInt32(invFreezeText.text.Trim());
				a++;
				invFreezeText.text = a + string.Empty;
				freezeText.text = a + string.Empty;
				totalCoins.text = scc+string.Empty;
				PlayerPrefs.SetInt("freeze",freeze+1);
				checkPannels();
			}
			break;

		case 4:
			inventory.SetActive(false);
			pause = false;
			break;

		default: break;


		}
	}

	public void setInvText(){

		invBombText.text = PlayerPrefs.GetInt("bmb",0)+string.Empty;
		invHealthText.text = PlayerPrefs.GetInt("health",0)+string.Empty;
		invFreezeText.text = PlayerPrefs.GetInt("freeze",0)+string.Empty;
		totalCoins.text = 	PlayerPrefs.GetInt("score")+string.Empty;

	}


	/// <summary>
	/// A zero stock shows the plus texture with an empty count. Any other stock shows the other
	/// texture and the number.
	/// </summary>
	void checkPannels(){

		int a = PlayerPrefs.GetInt("bmb",0);
		int b = PlayerPrefs.GetInt("health",0);
		int c = PlayerPrefs.GetInt("freeze",0);

		if(a==0){
			bombTimagel.texture = plussign;
			bombText.text = string.Empty;
		}else{
			bombTimagel.texture = bindusign;
			bombText.text = a+string.Empty;
		}



		if(b==0){
			healthTimagel.texture = plussign;
			healthText.text = string.Empty;
		}else{
			healthTimagel.texture = bindusign;
			healthText.text = b+string.Empty;
		}



		if(c==0){
			freezeTimagel.texture = plussign;
			freezeText.text = string.Empty;
		}else{
			freezeTimagel.texture = bindusign;
			freezeText.text = c+string.Empty;
		}

		totalCoins.text = 	PlayerPrefs.GetInt("score")+string.Empty;
	}


}
