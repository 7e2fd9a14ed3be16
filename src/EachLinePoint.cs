using UnityEngine;





/// <summary>
/// Holds the passage state of this point in each of the four directions.
/// </summary>
public class EachLinePoint : MonoBehaviour {

	//--------------------
	// 각 포인트 통로 상황
	//--------------------
	public ECross _eNorth;
	public ECross _eEast;
	public ECross _eSouth;
	public ECross _eWest;



	//--------------------
	// 함수
	//--------------------

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
}
