/*
 * Spawns rising background bubbles on the menu. Each round places five, each with a random sprite,
 * from left to right below the bottom edge, then pauses 3.1–5.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;



public class MainBackground : MonoBehaviour {
	public Sprite[] background;
	public GameObject mainbgparticle;
	public Vector3 objectsize;
	public Vector3 screenSize;
	

	void Start () {
		objectsize = Vector3.Scale(mainbgparticle.transform.localScale,mainbgparticle.GetComponent<Renderer>().bounds.size);
		screenSize = Camera.main.ViewportToWorldPoint(new Vector3(1,1,0));
		StartCoroutine(GenrateParticles());
	}
	
	IEnumerator GenrateParticles(){
		while(true){
			// With the camera centred at x=0, a half-width of 3 and an object width of 1 give x
			// values of -2, -0.9, 0.2, 1.3 and 2.4.
			float x_pos =objectsize.x-screenSize.x;
			for(int i =0;i<5;i++){
				// The sprite is set on the template itself, so each Instantiate copies the choice.
				// Only the first five entries are used.
				mainbgparticle.GetComponent<SpriteRenderer>().sprite = background[UnityEngine.Random.Range(0,5)];
				
				Instantiate(mainbgparticle,new Vector3(x_pos,UnityEngine.Random.Range(-screenSize.y-objectsize.y*1.5f,-screenSize.y),-0.1f),Quaternion.identity);
				yield return new WaitForSeconds(UnityEngine.Random.Range(.2f,1.1f));
				x_pos+=objectsize.x+0.1f;
			}
			yield return new WaitForSeconds(UnityEngine.Random.Range(3.1f,5.1f));

		}

	}
}
