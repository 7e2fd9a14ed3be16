/*
 * Slides this object downward at increasing speed once CloseBox is called, then destroys it below
 * -500.
 */
using UnityEngine;

public class Warning : MonoBehaviour {

	public bool _bIsStart = false;
	float _fY = 0;

	public void CloseBox() {
		_bIsStart = true;
	}

	// Update is called once per frame
	void Update () {
		if( _bIsStart == false ) {
			return;
		}

		_fY += Time.deltaTime * 100;

		transform.localPosition = new Vector3( 0, transform.localPosition.y - _fY, 0 );
		if( transform.localPosition.y < -500 ) {
			Destroy( gameObject );
		}

	}
}
