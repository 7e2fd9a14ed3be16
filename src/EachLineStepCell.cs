/*
 * Holds the editable settings of one step cell in a line-following sequence and reports them to
 * the shared Simulation_Line. A click toggles the cell's selection and passes it to Select_Cell.
 * Other clicks cycle the crossing shape and the move direction and swap the matching icon. The
 * ChangeState_* methods tint this cell and switch the Working and Error indicators held by
 * Simulation_Line. Those indicators are shared by all cells, so the most recent call from any cell
 * decides which one shows. Every edit is refused while _bIsStart is set.
 */
using UnityEngine;




public class EachLineStepCell : MonoBehaviour {

	//--------------------
	// Simulation_Line 참조
	//--------------------
	public Simulation_Line	_Simulation_Line;
	
	/// <summary>
	/// Index this cell reports to Select_Cell.
	/// </summary>
	public int				_nCellNumber;

	// ----- ----- ----- ----- -----



	//--------------------
	// 셀 체크(사용 여부 결정)
	//--------------------
	public bool			_bCheck;
	public UISprite		_sprCheck;

	public ECross		_eCross;
	public UISprite		_sprCross;
	
	public ELineMove	_eLineMove;
	public UISprite		_sprLineMove;

	public ECellState	_eCellState;
	public UISprite		_sprCellState;



	//--------------------
	// 셀 클릭
	//--------------------
	public void Check_OnOff(){
		// Simulation 실행 중
		if (_Simulation_Line._bIsStart)
			return;

		// Flips only the flag and leaves _sprCheck unchanged; Check_OnOff_UI is the method that
		// sets both the flag and the sprite.
		_bCheck = !_bCheck;
		
		_Simulation_Line.Select_Cell(_nCellNumber, _bCheck);
	}

	public void Check_OnOff_UI(bool p_OnOff) {
		// 체크 상태 변경
		_bCheck = p_OnOff;

		// 셀 표시
		_sprCheck.enabled = p_OnOff;
	}


	//--------------------
	// 크로스 상황 체크
	//--------------------
	public void ChangeCross() {
		// Simulation 실행 중
		if (_Simulation_Line._bIsStart)
			return;


		// NGUI reports the left mouse button as -1 and the right as -2. Other touch ids, such as
		// finger touches, change nothing. A left click walks a ring of nine shapes: C4, C3L, C3B,
		// C3R, C3F, C2L, C2R, C2BR, C2BL and back to C4.
		if (UICamera.currentTouchID == -1) {
			switch (_eCross) {
				case ECross.C4:
					_eCross = ECross.C3L;
					_sprCross.spriteName = "Icon_Cross3L";
					break;

				case ECross.C3L:
					_eCross = ECross.C3B;
					_sprCross.spriteName = "Icon_Cross3B";
					break;
		
				case ECross.C3B:
					_eCross = ECross.C3R;
					_sprCross.spriteName = "Icon_Cross3R";
					break;

				case ECross.C3R:
					_eCross = ECross.C3F;
					_sprCross.spriteName = "Icon_Cross3F";
					break;


				case ECross.C3F:
					_eCross = ECross.C2L;
					_sprCross.spriteName = "Icon_Cross2L";
					break;


				case ECross.C2L:
					_eCross = ECross.C2R;
					_sprCross.spriteName = "Icon_Cross2R";
					break;

				case ECross.C2R:
					_eCross = ECross.C2BR;
					_sprCross.spriteName = "Icon_Cross2BR";
					break;

		
				case ECross.C2BR:
					_eCross = ECross.C2BL;
					_sprCross.spriteName = "Icon_Cross2BL";
					break;

				case ECross.C2BL:
					_eCross = ECross.C4;
					_sprCross.spriteName = "Icon_Cross4";
					break;
			}
		}

		else if (UICamera.currentTouchID == -2) {
			// A right click walks the same ring backwards, so one left click followed by one right
			// click restores the starting shape.
			switch (_eCross) {
				case ECross.C2BL:
					_eCross = ECross.C2BR;
					_sprCross.spriteName = "Icon_Cross2BR";
					break;

				case ECross.C2BR:
					_eCross = ECross.C2R;
					_sprCross.spriteName = "Icon_Cross2R";
					break;

				case ECross.C2R:
					_eCross = ECross.C2L;
					_sprCross.spriteName = "Icon_Cross2L";
					break;

				case ECross.C2L:
					_eCross = ECross.C3F;
					_sprCross.spriteName = "Icon_Cross3F";
					break;

				case ECross.C3F:
					_eCross = ECross.C3R;
					_sprCross.spriteName = "Icon_Cross3R";
					break;

				case ECross.C3R:
					_eCross = ECross.C3B;
					_sprCross.spriteName = "Icon_Cross3B";
					break;

				case ECross.C3B:
					_eCross = ECross.C3L;
					_sprCross.spriteName = "Icon_Cross3L";
					break;

				case ECross.C3L:
					_eCross = ECross.C4;
					_sprCross.spriteName = "Icon_Cross4";
					break;

				case ECross.C4:
					_eCross = ECross.C2BL;
					_sprCross.spriteName = "Icon_Cross2BL";
					break;
			}
		}
	}



	//--------------------
	// 비콘 이동 방향 체크
	//--------------------
	public void ChangeLineMove() {
		// Simulation 실행 중
		if (_Simulation_Line._bIsStart)
			return;


		// A left click cycles FORWARD, LEFTTURN, RIGHTTURN and back to FORWARD.
		if (UICamera.currentTouchID == -1) {
			switch(_eLineMove) {
				case ELineMove.FORWARD:
					_eLineMove = ELineMove.LEFTTURN;
					_sprLineMove.spriteName = "Icon_TurnLeft";
					break;

				case ELineMove.LEFTTURN:
					_eLineMove = ELineMove.RIGHTTURN;
					_sprLineMove.spriteName = "Icon_TurnRight";
					break;


				case ELineMove.RIGHTTURN:
					_eLineMove = ELineMove.FORWARD;
					_sprLineMove.spriteName = "Icon_Straight";
					break;
			}
		}

		else if (UICamera.currentTouchID == -2) {
			// A right click walks the same three-step ring in reverse.
			switch(_eLineMove) {
				case ELineMove.RIGHTTURN:
					_eLineMove = ELineMove.LEFTTURN;
					_sprLineMove.spriteName = "Icon_TurnLeft";
					break;

				case ELineMove.LEFTTURN:
					_eLineMove = ELineMove.FORWARD;
					_sprLineMove.spriteName = "Icon_Straight";
					break;


				case ELineMove.FORWARD:
					_eLineMove = ELineMove.RIGHTTURN;
					_sprLineMove.spriteName = "Icon_TurnRight";
					break;
			}
		}
	}



	//--------------------
	// 셀의 상태 변경
	//--------------------
	public void ChangeState_Standby() {
		_eCellState = ECellState.STANDBY;

		// Standby is shown by hiding the cell's state sprite rather than tinting it.
		_sprCellState.enabled = false;

		// Turns off all three shared indicators, including Finish, which no method in this class
		// switches on.
		_Simulation_Line._goState_Working.SetActive			(false);
		_Simulation_Line._goState_Error.SetActive		(false);
		_Simulation_Line._goState_Finish.SetActive		(false);
	}

	public void ChangeState_Working() {
		_eCellState = ECellState.WORKING;

		_sprCellState.enabled = true;
		// The Working and Error states use distinct tints on the same sprite so the state can be
		// read from the cell itself.
		_sprCellState.color = new Color(0.27f, 1.00f, 0.72f);

		_Simulation_Line._goState_Working.SetActive(true);
		_Simulation_Line._goState_Error.SetActive(false);
		_Simulation_Line._goState_Finish.SetActive(false);
	}

	public void ChangeState_Error() {
		_eCellState = ECellState.ERROR;

		_sprCellState.enabled = true;
		_sprCellState.color = new Color(0.98f, 0.35f, 0.50f);

		_Simulation_Line._goState_Working.SetActive(false);
		_Simulation_Line._goState_Error.SetActive(true);
		_Simulation_Line._goState_Finish.SetActive(false);
	}
}
