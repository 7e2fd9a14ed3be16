/*
 * Forwards a click to the linked cell, and does nothing when no cell is linked.
 */
using UnityEngine;

public class Each_Cylinder : MonoBehaviour {
	public Each_BGCell	_Each_BGCell;
	public void Click_Obj(){
		if ( _Each_BGCell != null ){
			_Each_BGCell.ClickBG_EachCell();
		}
	}
}
