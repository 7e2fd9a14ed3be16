/*
 * Relays trigger entries to the owning Each_Cube: "Player" goes to TriggerEnter, "Ball" goes to
 * TriggerEnterBall, and other tags are ignored.
 */
using UnityEngine;

public class Each_Cube_Col : MonoBehaviour {
	public Each_Cube	_Each_Cube;
	
	void OnTriggerEnter( Collider other ){
		if ( other.tag == "Player" ){
			_Each_Cube.TriggerEnter();
		}else if ( other.tag == "Ball" ){
			_Each_Cube.TriggerEnterBall();
		}
	}
}
