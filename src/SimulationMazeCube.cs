/*
 * On contact with a Ball-tagged collider, spawns the effect at the ball's position, starts the
 * ball's hide animation if the ball has a SimulationMazeBall, and calls GetPoint.
 */
using UnityEngine;

public class SimulationMazeCube : MonoBehaviour {

	public Simulation_Maze	_Simulation_Maze;

	public GameObject		_goEffect;

	void OnTriggerEnter (Collider other) {
	
		if(other.tag != "Ball") return;

		GameObject goEF = Object.Instantiate(_goEffect);
		goEF.transform.position = other.transform.position;

		SimulationMazeBall ball = other.GetComponent<SimulationMazeBall>();
		if(ball != null) ball.DelayHideBall();

		_Simulation_Maze.GetPoint();
	}
}
