using UnityEngine;

public class Each_WallCrash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The crash effect removes itself after 2 seconds.
		Invoke( "Destroy", 2f );
	}
	void Destroy(){
		Destroy( gameObject );
	}
}
