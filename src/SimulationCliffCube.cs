/*
 * When a collider tagged Dust enters, calls GetPoint once and drops that object to local y -30,
 * keeping its x and z.
 */
using UnityEngine;

public class SimulationCliffCube : MonoBehaviour {

	public Simulation_Cliff	_Simulation_Cliff;

	void OnTriggerEnter (Collider other) {
	
		if(other.tag == "Dust") {

			_Simulation_Cliff.GetPoint();
			other.transform.localPosition = new Vector3( other.transform.localPosition.x, -30 , other.transform.localPosition.z);
		}
	}
}
