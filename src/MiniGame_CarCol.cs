/*
 * Awards a car point in Game_Drive whenever a trigger collider tagged MiniGameBall enters.
 */
using UnityEngine;

public class MiniGame_CarCol : MonoBehaviour {
	
	public Game_Drive		_Game_Drive;
	
	void OnTriggerEnter (Collider other) {
		
		if(other.tag == "MiniGameBall"){
			_Game_Drive.GetPoint_Car();
		}
	}
}
