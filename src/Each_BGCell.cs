/*
 * Represents one background cell of the board editor and records which object is placed on it
 * through the _bIsPut* flags and _eCurObject. Taps are forwarded to Control_Input.ClickBG unless a
 * game is running. The Key_* handlers change whatever the current object supports: level for cubes
 * and cylinders, rotation, game element, or the shared timer held in Control_Input. Set_Hight,
 * Set_Rotation and Set_GameElement apply a value to the visuals and also store it, so they can be
 * called directly to restore a saved setting. Each Clear_* method resets this cell and the
 * matching Control_Input state together.
 */
using UnityEngine;

public class Each_BGCell : MonoBehaviour
{
	//----------
	// 컨트롤러 참조
	//----------
	public Control_Input	_Control_Input;



	//----------
	// BG 셀 구분 번호
	//----------
	public int	_nPositionNumber;

	/// <summary>
	/// Placed object whose own scale Set_Hight stretches for CYLINDER.
	/// </summary>
	public GameObject	_goObject;



	//----------
	// BG 셀 설정값
	//----------
	public	bool		_bIsPutBoard;
	public	bool		_bIsPutDrone;
	public	bool		_bIsPutCar;
	public	bool		_bIsPutBowlingPin;
	public	bool		_bIsPutBall;
	public	bool		_bIsPutTimer;

	public	BoxCollider	_colBtn;
	public	UISprite	_UISpr;

	public	EObject		_eCurObject;

	/// <summary>
	/// The level stays within 0 to 8 for CUBE and within 1 to 8 for CYLINDER and CUBESLASH when
	/// changed through the Key_* handlers.
	/// </summary>
	public	int		_nLevel 	= 1;
	/// <summary>
	/// The key handlers keep this value at a multiple of 90.
	/// </summary>
	public	float	_fRotation	= 0;

	public	EGameElement	_eCurGameElement;

	public	Each_Cube		_Each_Cube;
	public	Each_CubeSlash	_Each_CubeSlash;




	//----------
	// BG 셀 터치
	//----------
	public void ClickBG_EachCell() {
		//------ 게임이 작동 중이면 대기!
		if (_Control_Input._bIsStart)
			return;


		// Passes this cell so Control_Input can call back into it, for example to clear or
		// configure the cell.
		_Control_Input.ClickBG(_nPositionNumber, transform, this);
	}



	//----------
	// 설정
	//----------
	public void Key_Up() {
		// ----- 레벨을 조절
		if (_eCurObject == EObject.CUBE || _eCurObject == EObject.CYLINDER || _eCurObject == EObject.CUBESLASH) {
			// Caps the level at 8. Set_Hight runs even when the level is already 8.
			if (_nLevel < 8)
				_nLevel++;

			Set_Hight(_nLevel);
		}

		// ----- 타이머
		else if (_eCurObject == EObject.TIMER) {
			// Up steps the timer by 10 with a ceiling of 600. The clamp below catches values that
			// Left and Right leave off the 10-grid, for example 595 + 10 = 605, which becomes 600.
			if (_Control_Input._nSetTimer < 600)
				_Control_Input._nSetTimer += 10;

			if (_Control_Input._nSetTimer > 600)
				_Control_Input._nSetTimer = 600;

			// SetTimer is called after every change so Control_Input can act on the new
			// _nSetTimer.
			_Control_Input.SetTimer();			
		}
	}

	public void Key_Down() {
		// ----- 레벨을 조절
		if (_eCurObject == EObject.CUBE) {
			// A cube can drop to level 0, which gives a body scale of 0 and puts the head at y =
			// -50.
			if (_nLevel > 0)
				_nLevel--;

			Set_Hight(_nLevel);
		}

		else if (_eCurObject == EObject.CYLINDER || _eCurObject == EObject.CUBESLASH) {
			// Cylinders and slashed cubes stop at level 1.
			if (_nLevel > 1)
				_nLevel--;

			Set_Hight(_nLevel);
		}

		// ----- 타이머
		else if (_eCurObject == EObject.TIMER) {
			if (_Control_Input._nSetTimer > 0)
				_Control_Input._nSetTimer -= 10;

			if (_Control_Input._nSetTimer < 0)
				_Control_Input._nSetTimer = 0;

			_Control_Input.SetTimer();			
		}
	}

	public void Set_Hight(int p_Hight) {
		// 레벨에 따른 위치 조절
		if (_eCurObject == EObject.CUBE) {
			// The cube body scales to the level, and the head sits at (level-1)*50. Level 3 gives
			// a body y-scale of 3 and a head y of 100.
			_Each_Cube._trBody.localScale = new Vector3(1f, (float)p_Hight, 1f);
			_Each_Cube._trHead.localPosition = new Vector3(50f, (float)(p_Hight - 1)*50, -50f);

		} else if (_eCurObject == EObject.CYLINDER) {
			_goObject.transform.localScale = new Vector3(1f, (float)p_Hight, 1f);

		} else if (_eCurObject == EObject.CUBESLASH) {
			if (_Each_CubeSlash != null) {
				// The slashed-cube body scales to one less than the level. At level 1 the body has
				// zero height and the head sits at y = 0.
				_Each_CubeSlash._trBody.localScale = new Vector3(1f, (float)(p_Hight - 1), 1f);
				_Each_CubeSlash._trHead.localPosition = new Vector3(50f, (float)(p_Hight - 1)*50, -50f);
			}
		}

		// The level is stored even when the current object has no height, so the value persists
		// across object changes.
		_nLevel = p_Hight;
	}



	//----------
	// 설정
	//----------
	public void Key_Left() {
		// 각도 조절
		if (_eCurObject == EObject.BOWLINGPIN) {
			// Wraps 360 to 0 before adding, so repeated presses give 90, 180, 270, 360, 90. The
			// value 360 is kept until the next press.
			if (_fRotation >= 360) {
				_fRotation = 0;
			}
			_fRotation += 90;
			Set_Rotation(_fRotation);

		} else if (_eCurObject == EObject.CUBE) {
			// Left steps through eight elements: NORMAL, RELOAD, DESTROYITEM, POINTITEM, OUT,
			// GOAL, DANGER, DESTINATION and back to NORMAL. Any other value falls to NORMAL.
			switch (_eCurGameElement) {
				case EGameElement.NORMAL:
					_eCurGameElement = EGameElement.RELOAD;
					break;
				case EGameElement.RELOAD:
					_eCurGameElement = EGameElement.DESTROYITEM;
					break;
				case EGameElement.DESTROYITEM:
					_eCurGameElement = EGameElement.POINTITEM;
					break;
				case EGameElement.POINTITEM:
					_eCurGameElement = EGameElement.OUT;
					break;
				case EGameElement.OUT:
					_eCurGameElement = EGameElement.GOAL;
					break;
				case EGameElement.GOAL:
					_eCurGameElement = EGameElement.DANGER;
					break;
				case EGameElement.DANGER:
					_eCurGameElement = EGameElement.DESTINATION;
					break;
				case EGameElement.DESTINATION:
					_eCurGameElement = EGameElement.NORMAL;
					break;
				default:
					_eCurGameElement = EGameElement.NORMAL;
					break;
			}

			Set_GameElement(_eCurGameElement);

		} else if (_eCurObject == EObject.CUBESLASH) {
			// Wraps 0 to 360 before subtracting, so starting from 0 presses give 270, 180, 90, 0.
			if (_fRotation <= 0) {
				_fRotation = 360;
			}
			_fRotation -= 90;
			Set_Rotation(_fRotation);

		// ----- 타이머
		} else if (_eCurObject == EObject.TIMER) {
			// Left and Right change the timer by 1 and Up and Down by 10. This decrement cannot go
			// below 0 because it only runs when the value is above 0.
			if (_Control_Input._nSetTimer > 0)
				_Control_Input._nSetTimer--;

			_Control_Input.SetTimer();
		}
	}

	public void Key_Right() {
		// 각도 조절
		if (_eCurObject == EObject.BOWLINGPIN) {
			if (_fRotation <= 0) {
				_fRotation = 360;
			}
			_fRotation -= 90;
			Set_Rotation(_fRotation);

		} else if (_eCurObject == EObject.CUBE) {
			// Right walks the same eight-element ring as Key_Left, in reverse.
			switch (_eCurGameElement) {
				case EGameElement.NORMAL:
					_eCurGameElement = EGameElement.DESTINATION;
					break;
				case EGameElement.DESTINATION:
					_eCurGameElement = EGameElement.DANGER;
					break;
				case EGameElement.DANGER:
					_eCurGameElement = EGameElement.GOAL;
					break;
				case EGameElement.GOAL:
					_eCurGameElement = EGameElement.OUT;
					break;
				case EGameElement.OUT:
					_eCurGameElement = EGameElement.POINTITEM;
					break;
				case EGameElement.POINTITEM:
					_eCurGameElement = EGameElement.DESTROYITEM;
					break;
				case EGameElement.DESTROYITEM:
					_eCurGameElement = EGameElement.RELOAD;
					break;
				case EGameElement.RELOAD:
					_eCurGameElement = EGameElement.NORMAL;
					break;
				default:
					_eCurGameElement = EGameElement.NORMAL;
					break;
			}

			Set_GameElement(_eCurGameElement);

		} else if (_eCurObject == EObject.CUBESLASH) {
			if (_fRotation >= 360) {
				_fRotation = 0;
			}
			_fRotation += 90;
			Set_Rotation(_fRotation);

		// ----- 타이머
		} else if (_eCurObject == EObject.TIMER) {
			if (_Control_Input._nSetTimer < 600)
				_Control_Input._nSetTimer++;

			_Control_Input.SetTimer();
		}
	}

	public void Set_Rotation(float p_Rotation) {
		// 볼링핀 회전
		if (_eCurObject == EObject.BOWLINGPIN) {
			_Control_Input._goGrpBowlingPin.transform.localEulerAngles = new Vector3(0, p_Rotation, 0);
			// Runs after the group's new angle is set, so the reset sees the rotated group.
			_Control_Input.Reset_BowlingPinPosition();

		// 사각기둥 회전
		} else if (_eCurObject == EObject.CUBESLASH) {
			if (_Each_CubeSlash != null) {
				_Each_CubeSlash._trHead.localEulerAngles = new Vector3(0, p_Rotation, 0);
			}
		}

		// Stored for every object type, even when nothing was rotated.
		_fRotation = p_Rotation;
	}



	//----------
	// 게임 상황 설정
	//----------
	public void Set_GameElement(EGameElement p_GameElement) {
		// Stored even without a cube, so Key_Left and Key_Right keep cycling from this value.
		_eCurGameElement = p_GameElement;

		if (_Each_Cube != null) {
			_Each_Cube.ChangeGameElement(p_GameElement);
		}
	}

	/// <summary>
	/// Does nothing unless this cell holds a CUBE with POINTITEM or DESTROYITEM; every other
	/// combination is a no-op.
	/// </summary>
	public void ResetGameElement() {
		if (_Each_Cube == null)
			return;


		if (_eCurObject == EObject.CUBE) {
			if (_eCurGameElement == EGameElement.POINTITEM) {
				_Each_Cube.ResetPointItem();
			} else if (_eCurGameElement == EGameElement.DESTROYITEM) {
				_Each_Cube.ResetDestroyItem();
			}
		}
	}



	//----------
	// 초기화
	//----------
	public void Clear_Board() {
		// Each Clear_* method resets this cell to NONE and clears its own flag. It also hides the
		// matching object and its setting button where one exists, and clears the matching
		// Control_Input flag so the board-wide placement state matches this cell.
		_eCurObject		= EObject.NONE;
		_bIsPutBoard	= false;

		_Control_Input._goBtnBaseBoardSetting.SetActive	(false);

		_Control_Input._goUIBaseBoard.SetActive			(false);

		_Control_Input._bIsBoard	= false;
	}

	public void Clear_Drone() {
		_eCurObject		= EObject.NONE;
		_bIsPutDrone	= false;

		_Control_Input._goBtnDroneSetting.SetActive		(false);

		_Control_Input._goDrone.SetActive				(false);

		_Control_Input._bIsDrone	= false;
	}

	public void Clear_Car() {
		_eCurObject		= EObject.NONE;
		_bIsPutCar		= false;

		_Control_Input._goBtnCarSetting.SetActive		(false);

		_Control_Input._goCar.SetActive					(false);

		_Control_Input._bIsCar		= false;
	}

	public void Clear_BowlingPin() {
		_eCurObject		= EObject.NONE;
		_bIsPutBowlingPin	= false;

		// Bowling pins have no setting button, so only the pin group is hidden.
		_Control_Input._goGrpBowlingPin.SetActive(false);

		_Control_Input._bIsBowlingPin	= false;
	}

	public void Clear_Ball() {
		_eCurObject		= EObject.NONE;
		_bIsPutBall		= false;

		_Control_Input._goBtnBallSetting.SetActive(false);

		_Control_Input._goBall.SetActive(false);

		_Control_Input._bIsBall		= false;
	}

	public void Clear_Timer() {
		_eCurObject		= EObject.NONE;
		_bIsPutTimer	= false;

		// The timer has no setting button; only its UI is hidden, and _nSetTimer keeps its value.
		_Control_Input._goUITimer.SetActive	(false);

		_Control_Input._bIsTimer	= false;
	}


}
