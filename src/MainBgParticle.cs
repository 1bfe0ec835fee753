/*
 * Moves its object up by a random 0.01–0.03 world units each frame, so its speed depends on frame
 * rate. It destroys the object once it is more than its own height above the top edge.
 */
using UnityEngine;

public class MainBgParticle : MonoBehaviour {

	Vector3 screenSize;
	public Vector3 size;
	float yinc;
	
	
	void Start () {
		screenSize = Camera.main.ViewportToWorldPoint(new Vector3(1,1,0));
		size = Vector3.Scale(transform.localScale,GetComponent<Renderer>().bounds.size);
		yinc = UnityEngine.Random.Range(.01f,.03f);
		
	}
	
	Vector3 obj_Pos;
	void Update () {
		if(this.transform.position.y > screenSize.y + size.y){
			Destroy(this.gameObject);
			return;
		}
		obj_Pos = this.transform.position;
		obj_Pos.y += yinc;
		this.transform.position = obj_Pos;
		
	}
}
