/*
 * Moves a point marker sideways with x = speed³ × _fLR, where speed starts at 1 and rises by 10
 * per second. Once |x| passes 430, it credits _nPoint to the left side if _fLR is negative and to
 * the right side otherwise, then destroys itself.
 */
using UnityEngine;

public class Pong_GetPoint : MonoBehaviour {

	public Game_Pong	_game_Pong;

	public float		_fLR;

	public int			_nPoint;

	public UILabel		_lblPoint;

	private float		_fSpeed = 1;

	void Update () {
	
		transform.localPosition = new Vector3( _fSpeed*_fSpeed*_fSpeed*_fLR , transform.localPosition.y, 0 );

		_fSpeed += Time.deltaTime*10;

		// With _fLR of 1, x passes 430 once speed exceeds about 7.55, which is about 0.66 s after
		// the marker appears.
		if(Mathf.Abs(transform.localPosition.x) > 430){
			if(_fLR < 0 ) {
				_game_Pong._scrGetPointEF_L.StartEffect();
				_game_Pong.GetPoint_L(_nPoint);
			} else {
				_game_Pong._scrGetPointEF_R.StartEffect();
				_game_Pong.GetPoint_R(_nPoint);
			}

			Destroy(gameObject);
		}
	}
}
