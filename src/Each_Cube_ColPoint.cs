/*
 * While the game state is nonzero, a Player, Ball or Bullet touching the point item reports the
 * point and then hides the item.
 */
using UnityEngine;

public class Each_Cube_ColPoint : MonoBehaviour {
	public Each_Cube	_Each_Cube;
	
	void OnTriggerEnter( Collider other ){
		if ( _Each_Cube._Control_Input._nCurGameState == 0 ){
			return;
		}
		if ( other.tag == "Player" || other.tag == "Ball" || other.tag == "Bullet" ){
			_Each_Cube.GetPointItem();
			_Each_Cube._goPointItem.SetActive( false );
		}
	}
}
