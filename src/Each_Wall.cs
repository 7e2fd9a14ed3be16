/*
 * Moves one wall toward the player during drone play, lifts it away during a reset, and swaps it
 * for a crash object when the player hits it. Each frame it moves 5 units per second along -z
 * while _bPlay is set and 12 units per second upward while _bReset is set. In either case it is
 * destroyed once it passes its limit.
 */
using UnityEngine;

public class Each_Wall : MonoBehaviour {
	public Game_Drone	_Game_Drone;
	public GameObject	_goWallCase;
	public Transform	_trWallCase;
	public GameObject	_goWallCrash;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Update_Move();
		Update_Destroy();
	}
	void Update_Move(){
		if ( !_Game_Drone._bPlay ){
			return;
		}
		_trWallCase.Translate( 0, 0, -Time.deltaTime * 5f );
		if ( _trWallCase.localPosition.z < -5100f ){
			Destroy( _goWallCase );
		}
	}
	void Update_Destroy(){
		if ( _Game_Drone._bReset ){
			_trWallCase.Translate( 0, Time.deltaTime * 12f, 0 );
			if ( _trWallCase.localPosition.y > 2500f ){
				Destroy( _goWallCase );
			}
		}
	}
	void OnTriggerEnter( Collider other ){
		if ( other.tag == "Player" ){
			GameObject	goCrash;
			// The crash object takes the wall's parent and local position, so it appears where the
			// wall was. The wall is removed even outside play, but Crash is reported only during
			// play.
			goCrash = Instantiate( _goWallCrash );
			goCrash.transform.parent = _goWallCase.transform.parent;
			goCrash.transform.localPosition = _goWallCase.transform.localPosition;
			goCrash.transform.localScale = Vector3.one;
			Destroy( _goWallCase );
			if ( !_Game_Drone._bPlay ){
				return;
			}
			_Game_Drone.Crash();
		}
	}
}
