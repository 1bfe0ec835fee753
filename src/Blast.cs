/*
 * Drives one rising bubble that BubbleGenerate spawns and sets up through Init with its speed, row
 * and a reference back to the generator. Each frame the bubble moves up unless the generator is
 * frozen, bombing or paused. Once above the screen top, it leaves its row list and is destroyed. A
 * type 0 bubble also lowers the bubbles-left counter, unless the game is over. Clicking a type 1
 * bubble ends the game with the current score. Clicking any other bubble scores, plays a tap sound
 * and spawns the Blasts effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Blast : MonoBehaviour
{

	//vars for the whole sheebang
	private Vector3 screenSize;
	private Vector3 obj_Pos;
	private float yinc = 1f;
	public int type = 0;
	public int rowno;
	private bool canMove;
	private BubbleGenerate bubbleGenerate;

	public GameObject Blasts;

    public void Start()
    {
		// Top-right corner of the viewport in world space; only its y is used, as the exit height.
		screenSize = Camera.main.ViewportToWorldPoint (new Vector3 (1.0f, 1.0f,0));
		canMove = true;
    }

	/// <summary>
	/// Call right after instantiation, since Update and OnMouseDown dereference bubbleGenerate.
	/// </summary>
	public void Init(float yin, int rn, BubbleGenerate bg){
		yinc = yin;
		rowno = rn;
		bubbleGenerate = bg;
	}

	//uh... yeah, pretty straight forward
	public void Update ()
	{
		if (bubbleGenerate.freezed || bubbleGenerate.bombing) {
			return;
		}
		// The exit line is 10% above the top edge; with the top at y=5, removal happens past
		// y=5.5.
		if (transform.position.y > screenSize.y * 1.1F) {
			if (!GameObject.FindGameObjectWithTag ("loseui").GetComponent<LoseUIManager> ().isGameover) {
				
				if (type == 0) {
					var bubleft = GameObject.FindGameObjectWithTag ("bubbleleft").GetComponent<Text> ();	
					// The counter lives only as text, so it is parsed, decremented and written
					// back; "12" becomes "11".
					bubleft.text = Convert.ToInt32 (bubleft.text) - 1 + "";
				}
			}	
			bubbleGenerate.removeFromList (rowno, gameObject);
			Destroy (gameObject);
		}
		else {
			// Unlike freezed, pause only stops movement, so bubbles already past the top are still
			// removed.
			if (!canMove || bubbleGenerate.pause) {
				return;
			}
			obj_Pos = transform.position;
			// yinc is in world units per second, so speed does not depend on frame rate.
			obj_Pos.y += yinc * Time.deltaTime;
			transform.position = obj_Pos;
		}
	}

	//called once per time the game object (the bubble) is clicked
	public void OnMouseDown ()
	{
		if (bubbleGenerate.freezed) {
			return;
		}
		if (!GameObject.FindGameObjectWithTag ("loseui").GetComponent<LoseUIManager> ().isGameover) {
			var score = GameObject.FindGameObjectWithTag ("score").GetComponent<Text> ();
			if (type == 1) {
				bubbleGenerate.PlayBombSound ();
				Instantiate (Blasts, transform.position, Quaternion.identity);
				GameObject.FindGameObjectWithTag ("loseui").GetComponent<LoseUIManager> ().GameOver (Convert.ToInt32 (score.text));
				bubbleGenerate.removeFromList (rowno, gameObject);
				Destroy (gameObject);
			} else {
				bubbleGenerate.incScore ();
				bubbleGenerate.PlayTapSound ();
				bubbleGenerate.removeFromList (rowno, gameObject);
				Destroy (gameObject);
				// Destroy takes effect at the end of the frame, so transform.position is still
				// readable here.
				Instantiate (Blasts, transform.position, Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Plays a sound and spawns the effect, but leaves the row list and score unchanged.
	/// </summary>
	public void selfDestroy ()
	{
		if (this.type == 1) {
			GameObject.FindGameObjectWithTag ("bombsound").GetComponent<AudioSource> ().Play ();
		} else {
			GameObject.FindGameObjectWithTag ("audio").GetComponent<AudioSource> ().Play ();
		}
		Instantiate (Blasts, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}
}
