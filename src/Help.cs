using UnityEngine;
using System.Collections;
public class Help : MonoBehaviour {

	public Sprite[] helpSpriteAR;
	void Start () {
		// Picks one of the first seven entries, since the upper bound of the int overload of
		// Random.Range is exclusive; the array needs at least seven sprites.
		GetComponent<SpriteRenderer>().sprite = helpSpriteAR[Random.Range(0, 7)];
		// The hint object removes itself 3.5 seconds after it appears, whatever else is running.
		Destroy(gameObject, 3.5f);
	}

	IEnumerator ShowHelp()
	{
		// Start our Lerp MoveRoutine
		StartCoroutine(MoveRoutine(new Vector3(0,0,-2), 1));

		// Wait for 2 seconds
		yield return new WaitForSeconds(2);

		StartCoroutine(MoveRoutine(new Vector3(0,0,-2), 1));
		// Removes only this component, so the GameObject and any running MoveRoutine keep going.
		Destroy (this);
		yield return null;

	}
	IEnumerator MoveRoutine(Vector3 destination, float timeToMove)
	{
		// Cache the current Gameobject position
		var startPosition = transform.position;

		// performance optimization. Store reference to position while we're lerping
		var t = transform;

		// Start our timer
		var elepsedTime = 0f;

		// Check if we've reached our destination yet; reaching our destination is out exit condition
		while(Vector3.Distance(transform.position, destination) >= .01f)
		{
			
			// Adds the time since the last update() - we want to move straight to our last position within over the timeToMove period (1 sec.)
			elepsedTime += Time.deltaTime;


			// Set te pergentage we're going to move, we want it to move from 0 -> 1
			var lerpPercentage = Mathf.Clamp( (elepsedTime / timeToMove), 0f, 1f );



			// LERP the position to move the Gameobject to it's target position
			t.position = Vector3.Lerp(startPosition, destination, lerpPercentage);

			Debug.Log(transform.position);

			yield return null;
		}
		 
		// Done!
		yield return null;

	}

}
