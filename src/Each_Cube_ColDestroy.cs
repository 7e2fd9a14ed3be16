/*
 * While the game state is nonzero, a Player, Ball or Bullet touching the destroy item reports the
 * pickup and then hides the item.
 */
using UnityEngine;

public class Each_Cube_ColDestroy : MonoBehaviour {
	public Each_Cube	_Each_Cube;
	
	void OnTriggerEnter( Collider other ){
		if ( _Each_Cube._Control_Input._nCurGameState == 0 ){
			return;
		}
		if ( other.tag == "Player" || other.tag == "Ball" || other.tag == "Bullet" ){
			_Each_Cube.GetDestroyItem();
			_Each_Cube._goDestroyItem.SetActive( false );
		}
	}
}
