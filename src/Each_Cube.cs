/*
 * Each_Cube controls how one board cell looks and reacts to what touches it. ChangeGameElement
 * swaps the head material and shows at most one of the point or destroy pickup objects. Child
 * trigger scripts call TriggerEnter for "Player" and TriggerEnterBall for "Ball"; both read the
 * linked Each_BGCell's current element and pass the matching game event to Control_Input. Clicks
 * are forwarded to the linked cell when one is set.
 */
using UnityEngine;

public class Each_Cube : MonoBehaviour {
	public Control_Input _Control_Input;
	public Transform	_trHead;
	public Transform	_trBody;
	public GameObject	_goBody;
	public Renderer		_renHead;
	public Material		_matNormal;
	public Material		_matDestination;
	public Material		_matDanger;
	public Material		_matGoal;
	public Material		_matOut;
	public Material		_matReload;
	public Each_BGCell	_Each_BGCell;
	public GameObject	_goPointItem;
	public GameObject	_goDestroyItem;

	public void Click_Obj(){
		if ( _Each_BGCell != null ){
			_Each_BGCell.ClickBG_EachCell();
		}
	}
	/// <summary>
	/// Each case sets the material and both item objects together, so switching away from a pickup
	/// element hides its item. POINTITEM and DESTROYITEM keep the normal material and show only
	/// their own item, and unknown values get the NORMAL look.
	/// </summary>
	public void ChangeGameElement( EGameElement p_element ){
		switch( p_element ){
			case EGameElement.NORMAL:
				_renHead.material = _matNormal;
				_goPointItem.SetActive( false );
				_goDestroyItem.SetActive( false );
				break;
			case EGameElement.DESTINATION:
				_renHead.material = _matDestination;
				_goPointItem.SetActive( false );
				_goDestroyItem.SetActive( false );
				break;
			case EGameElement.DANGER:
				_renHead.material = _matDanger;
				_goPointItem.SetActive( false );
				_goDestroyItem.SetActive( false );
				break;
			case EGameElement.GOAL:
				_renHead.material = _matGoal;
				_goPointItem.SetActive( false );
				_goDestroyItem.SetActive( false );
				break;
			case EGameElement.OUT:
				_renHead.material = _matOut;
				_goPointItem.SetActive( false );
				_goDestroyItem.SetActive( false );
				break;
			case EGameElement.POINTITEM:
				_renHead.material = _matNormal;
				_goPointItem.SetActive( true );
				_goDestroyItem.SetActive( false );
				break;
			case EGameElement.DESTROYITEM:
				_renHead.material = _matNormal;
				_goPointItem.SetActive( false );
				_goDestroyItem.SetActive( true );
				break;
			case EGameElement.RELOAD:
				_renHead.material = _matReload;
				_goPointItem.SetActive( false );
				_goDestroyItem.SetActive( false );
				break;
			default:
				_renHead.material = _matNormal;
				_goPointItem.SetActive( false );
				_goDestroyItem.SetActive( false );
				break;
		}
	}
	/// <summary>
	/// Needs _Each_BGCell to be linked, since it is read without a check. GOAL, OUT and the other
	/// unlisted elements do nothing for the player.
	/// </summary>
	public void TriggerEnter(){
		if ( _Each_BGCell._eCurGameElement == EGameElement.DESTINATION ){
			_Control_Input.Game_Arrive();
		}else if ( _Each_BGCell._eCurGameElement == EGameElement.DANGER ){
			_Control_Input.Game_Danger();
		}else if ( _Each_BGCell._eCurGameElement == EGameElement.RELOAD ){
			_Control_Input._Control_Drone.ReloadBullet();
		}
	}
	/// <summary>
	/// Only GOAL and OUT elements report an event for the ball.
	/// </summary>
	public void TriggerEnterBall(){
		if ( _Each_BGCell._eCurGameElement == EGameElement.GOAL ){
			_Control_Input.Game_Goal();
		}else if ( _Each_BGCell._eCurGameElement == EGameElement.OUT ){
			_Control_Input.Game_Out();
		}
	}
	public void GetPointItem(){
		_Control_Input.Game_GetPoint();
	}
	/// <summary>
	/// Shows the item again after Each_Cube_ColPoint has hidden it on pickup.
	/// </summary>
	public void ResetPointItem(){
		_goPointItem.SetActive( true );
	}
	public void GetDestroyItem(){
		_Control_Input.Game_ItemDestroy();
	}
	public void ResetDestroyItem(){
		_goDestroyItem.SetActive( true );
	}
}
