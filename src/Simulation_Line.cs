/*
 * Plays back a line-tracer program of up to 15 cells one at a time. When no cell is playing,
 * Update_StepControl takes the next checked cell and compares the crossing the tracer faces at its
 * current point with the crossing the cell expects. It then marks the cell as error or working.
 * Update_Turn or Update_Forward animates a 90-degree turn or an 80-unit move and clears
 * _bIsPlayCell so the next cell can be taken. An unchecked cell or the end of the list shows the
 * finish object.
 */
using UnityEngine;

public class Simulation_Line : MonoBehaviour {
	public bool _bIsStart;
	public UISprite _UISprStartIcon;

	/// <summary>
	/// Number of checked cells, set by Select_Cell.
	/// </summary>
	public int _nPlayCount;
	/// <summary>
	/// Number of cells taken so far; the cell being played is at index _nCurCellNum - 1.
	/// </summary>
	public int _nCurCellNum;
	/// <summary>
	/// True while a cell's turn or move is animating; Update_StepControl takes the next cell only
	/// when it is false.
	/// </summary>
	public bool _bIsPlayCell;
	
	public EachLinePoint _scrCurPoint;
	public GameObject _goLineTracer;
	public LineTracer _scrLineTracer;

	public ECompass _eCurDirection;
	public ECross _eCurCrossPoint;
	private float _fTurnAngle;
	private float _fMoveDistance;
	
	public EachLineStepCell[] scrCell = new EachLineStepCell[15];
	public GameObject _goState_Working;
	public GameObject _goState_Error;
	public GameObject _goState_Finish;
	public Camera _camViewCam;
	public Camera _camTopCam;

	void Update () {
		Update_StepControl();
		Update_Turn();
		Update_Forward();
	}

	#region Selecet_CellUI 선택에 따른 개수 조절
		/// <summary>
		/// Checks cells 1..p_Number and unchecks the rest. When b_Check is false, cell p_Number is
		/// unchecked too, so p_Number 4 leaves cells 1-3 on and _nPlayCount at 3; p_Number must
		/// then be 1..15.
		/// </summary>
		public void Select_Cell(int p_Number, bool b_Check){
			_nPlayCount = p_Number;
			for(int k = 1; k <= 15; k++){
				if(k<=p_Number){
					scrCell[k-1].Check_OnOff_UI(true);
				}
				else{
					scrCell[k-1].Check_OnOff_UI(false);
				}
			}

			if(!b_Check){
				scrCell[p_Number - 1].Check_OnOff_UI(false);
				_nPlayCount = p_Number - 1;
			}
		}

		void Reset_CellState(){
			foreach(EachLineStepCell _scrEach in scrCell){
				_scrEach.ChangeState_Standby();
			}
		}
	#endregion

	#region 시작 버튼
		/// <summary>
		/// Starting rewinds to the first cell and lightens both camera backgrounds; stopping
		/// repeats the reset steps of GameReset.
		/// </summary>
		public void Start_Stop(){
			_bIsStart = !_bIsStart;
			if(_bIsStart){ //시작 버튼
				_UISprStartIcon.spriteName = "Icon_Stop";

				_nCurCellNum = 0;
				_bIsPlayCell = false;


				_camViewCam.backgroundColor = new Color(0.25f, 0.21f, 0.49f);
				_camTopCam.backgroundColor = new Color(0.25f, 0.21f, 0.49f);
			}
			else{ //중지 버튼
				_UISprStartIcon.spriteName = "Icon_Start";
				Reset_CellState();
				_fTurnAngle = 0;
				_fMoveDistance = 0;
				_goLineTracer.transform.localPosition = new Vector3(160, -990, -60);
				_goLineTracer.transform.localEulerAngles = Vector3.zero;
				
				_camViewCam.backgroundColor = new Color(0.17f, 0.15f, 0.32f);
				_camTopCam.backgroundColor = new Color(0.17f, 0.15f, 0.32f);
			}
		}

		public void GameReset(){
			_bIsStart = false;
			_UISprStartIcon.spriteName = "Icon_Start";
			Reset_CellState();
			_fTurnAngle = 0;
			_fMoveDistance = 0;
			_goLineTracer.transform.localPosition = new Vector3(160, -990, -60);
			_goLineTracer.transform.localEulerAngles = Vector3.zero;

			_camViewCam.backgroundColor = new Color(0.17f, 0.15f, 0.32f);
			_camTopCam.backgroundColor = new Color(0.17f, 0.15f, 0.32f);
		}
	#endregion
	
	#region Update_StepControl ECross, Cell 체크 후 이동 (리코딩 + 로봇 이동)
		/// <summary>
		/// Takes the next cell when none is playing. The cell is marked as error if the tracer's
		/// crossing differs from the cell's expected one, or if the cell moves forward at a C2L,
		/// C2R or C3B crossing.
		/// </summary>
		void Update_StepControl(){
			if(!_bIsStart){
				return;
			}

			if(_bIsPlayCell){
				return;
			}

			if(_nCurCellNum >= scrCell.Length || !scrCell[_nCurCellNum]._bCheck){ //Cell의 숫자보다 누른게 많으면 Finish
				_goState_Finish.SetActive(true);
				return;
			}
			else{ //아니면..
				_nCurCellNum += 1; //+1

				Catch_CurPoint(); //각 포인트의 정보를 캐치 _scrCurPoint

				_eCurDirection = _scrLineTracer.Check_Direction(); //현재 방향 체크

				if(_eCurDirection == ECompass.NORTH){ //방향과
					_eCurCrossPoint = _scrCurPoint._eNorth; //해당 십자가를 넣어준다
				}
				else if(_eCurDirection == ECompass.EAST){ //방향과
					_eCurCrossPoint = _scrCurPoint._eEast; //해당 십자가를 넣어준다
				}
				else if(_eCurDirection == ECompass.SOUTH){ //방향과
					_eCurCrossPoint = _scrCurPoint._eSouth; //해당 십자가를 넣어준다
				}
				else if(_eCurDirection == ECompass.WEST){ //방향과
					_eCurCrossPoint = _scrCurPoint._eWest; //해당 십자가를 넣어준다
				}

				if(_eCurCrossPoint != scrCell[_nCurCellNum - 1]._eCross){ //현재 십자가와 누른 커맨드의 십자가가 다르면 error
					scrCell[_nCurCellNum - 1].ChangeState_Error();
				}

				if(scrCell[_nCurCellNum - 1]._eLineMove == ELineMove.FORWARD){ //직진인데
					if(_eCurCrossPoint == ECross.C2L ||
						_eCurCrossPoint == ECross.C2R ||
						_eCurCrossPoint == ECross.C3B){ //현재 십자가가 C2L, C2R, C3B이면 에러
						scrCell[_nCurCellNum - 1].ChangeState_Error();
					}
				}

				if(scrCell[_nCurCellNum - 1]._eCellState != ECellState.ERROR){ //에러가 아니면
					scrCell[_nCurCellNum - 1].ChangeState_Working();
				}
				
				// Set even for an error cell. Update_Turn and Update_Forward both return on error,
				// so _bIsPlayCell stays true and no further cell is taken until stop or reset.
				_bIsPlayCell = true;
			}
		}
	#endregion

	#region Update_Turn 턴 업데이트
		/// <summary>
		/// Rotates 90 degrees per second around y, negative for left and positive for right, and
		/// ends the cell once the summed angle reaches 90. The last frame's step is applied before
		/// the check, so the total can pass 90 by up to one frame's rotation.
		/// </summary>
		void Update_Turn(){
			if(!_bIsStart){
				return;
			}

			if(!_bIsPlayCell){
				return;
			}

			if(scrCell[_nCurCellNum - 1]._eCellState == ECellState.ERROR){
				return;
			}
			
			if(scrCell[_nCurCellNum - 1]._eLineMove != ELineMove.LEFTTURN &&
				scrCell[_nCurCellNum - 1]._eLineMove != ELineMove.RIGHTTURN){
				return;
			}

			if(scrCell[_nCurCellNum - 1]._eLineMove == ELineMove.LEFTTURN){ //좌회전 우회전 이동
				_goLineTracer.transform.localEulerAngles = new Vector3(
					0,
					_goLineTracer.transform.localEulerAngles.y - (Time.deltaTime * 90),
					0
				);
			}
			else if(scrCell[_nCurCellNum - 1]._eLineMove == ELineMove.RIGHTTURN){ //좌회전 우회전 이동
				_goLineTracer.transform.localEulerAngles = new Vector3(
					0,
					_goLineTracer.transform.localEulerAngles.y + (Time.deltaTime * 90),
					0
				);
			}

			_fTurnAngle += Time.deltaTime * 90;
			if(_fTurnAngle >= 90){
				_fTurnAngle = 0;
				_bIsPlayCell = false;
				scrCell[_nCurCellNum - 1].ChangeState_Standby();
			}
		}
	#endregion

	#region Update_Forward 직진 이동
		/// <summary>
		/// Moves 80 units per second along the compass direction read when the cell started, with
		/// the height pinned at -990. The cell ends after 80 units, one second, and as with turns
		/// the final frame can carry it slightly past.
		/// </summary>
		void Update_Forward(){
			if(!_bIsStart){
				return;
			}

			if(!_bIsPlayCell){
				return;
			}

			if(scrCell[_nCurCellNum - 1]._eCellState == ECellState.ERROR){
				return;
			}
			
			if(scrCell[_nCurCellNum - 1]._eLineMove != ELineMove.FORWARD){
				return;
			}

			if(_eCurDirection == ECompass.NORTH){ //북
				_goLineTracer.transform.localPosition = new Vector3(
					_goLineTracer.transform.localPosition.x ,
					-990,
					_goLineTracer.transform.localPosition.z + (Time.deltaTime * 80)
				);
			}
			else if(_eCurDirection == ECompass.EAST){ //동
				_goLineTracer.transform.localPosition = new Vector3(
					_goLineTracer.transform.localPosition.x + (Time.deltaTime * 80) ,
					-990,
					_goLineTracer.transform.localPosition.z
				);
			}
			else if(_eCurDirection == ECompass.SOUTH){ //남
				_goLineTracer.transform.localPosition = new Vector3(
					_goLineTracer.transform.localPosition.x ,
					-990,
					_goLineTracer.transform.localPosition.z - (Time.deltaTime * 80)
				);
			}
			else if(_eCurDirection == ECompass.WEST){ //서
				_goLineTracer.transform.localPosition = new Vector3(
					_goLineTracer.transform.localPosition.x - (Time.deltaTime * 80) ,
					-990,
					_goLineTracer.transform.localPosition.z
				);
			}



			_fMoveDistance += Time.deltaTime * 80;
			if(_fMoveDistance >= 80){
				_fMoveDistance = 0;
				_bIsPlayCell = false;
				scrCell[_nCurCellNum - 1].ChangeState_Standby();
			}
		}
	#endregion

	#region Catch_CurPoint 포인트 확인
	/// <summary>
	/// Copies the point the tracer currently reports; called right after the cell counter advances
	/// and before the direction is read.
	/// </summary>
	void Catch_CurPoint(){
			_scrCurPoint = _scrLineTracer._ePointScr;
		}
	#endregion
}
