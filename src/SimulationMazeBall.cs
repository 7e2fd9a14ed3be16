/*
 * Plays the collect animation: DelayHideBall disables the collider, sets the scale to 100 and
 * shrinks it by 500 per second, reaching about 0 at the 0.2 s HideBall call.
 */
using UnityEngine;

public class SimulationMazeBall : MonoBehaviour {

	public Simulation_Maze	_Simulation_Maze;

	public SphereCollider	_colBall;

	private bool			_bAni;

	void Update () {

		if(_bAni) transform.localScale = Vector3.one*(transform.localScale.x -  Time.deltaTime*500);
	}

	public void DelayHideBall () {

		_bAni = true;

		_colBall.enabled = false;
		transform.localScale = Vector3.one*100;
		Invoke("HideBall", 0.2f);
	}

	public void HideBall () {

		_bAni = false;

		gameObject.SetActive(false);
		// Restores scale 70 and the collider, so the ball can be shown again.
		transform.localScale = Vector3.one*70;

		_colBall.enabled = true;

		if(!_Simulation_Maze._bIsStart && _Simulation_Maze._nStateOld==1)
			gameObject.SetActive(true);	// 최초 공 등장
	}

}
