/*
 * Sets _bIsHit while any collider not tagged "Ball" enters or stays in this trigger, and clears it
 * when such a collider leaves.
 */
using UnityEngine;

public class EachIR : MonoBehaviour
{
	//----------
	// 변수
	//----------

	// 충돌 판정
	public	bool	_bIsHit;



	//----------
	// 함수
	//----------

	// TriggerEnter
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Ball")	{
			return;
		}
		_bIsHit = true;
	}

	// TriggerStay
	void OnTriggerStay(Collider other) {
		if (other.tag == "Ball")	{
			return;
		}
		_bIsHit = true;
	}

	// TriggerExit
	void OnTriggerExit(Collider other) {
		if (other.tag == "Ball")	{
			return;
		}
		_bIsHit = false;
	}
}
