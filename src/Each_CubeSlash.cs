/*
 * Keeps head and body transforms for a cell variant and forwards clicks to its linked cell, if
 * any.
 */
using UnityEngine;

public class Each_CubeSlash : MonoBehaviour {
	public Transform	_trHead;
	public Transform	_trBody;
	public Each_BGCell	_Each_BGCell;
	
	public void Click_Obj(){
		if ( _Each_BGCell != null ){
			_Each_BGCell.ClickBG_EachCell();
		}
	}
}
