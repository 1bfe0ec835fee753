/*
 * Destroys its own game object 0.4 seconds after it starts.
 */
using UnityEngine;

public class sprites : MonoBehaviour {

	void Start () {
        Invoke("DistroyO",0.4f);
	}
	
    void DistroyO(){
        Destroy(this.gameObject);
    }
}
