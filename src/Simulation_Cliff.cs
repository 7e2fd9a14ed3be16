/*
 * Simulates a robot with three IR sensors driving on a cliff table. Each frame it caches the three
 * sensor flags, turns their combination into one of seven states, and runs the motion the player
 * assigned to that state for the duration set on that state's slider. Only after that duration has
 * run out does it read the sensors again. Player settings sit in parallel seven-entry arrays
 * indexed by state minus one: motions cycled by buttons, and durations in tenths of a second from
 * sliders. A 60-second countdown ends the run through GameOver. Stopping, restarting after game
 * over and falling off the table all go through GameReset, which restores positions, timer, points
 * and UI.
 */
using UnityEngine;

public class Simulation_Cliff : MonoBehaviour {
	public UISprite _UICliffSpr1;
	public UISprite _UICliffSpr2;
	public UISprite _UICliffSpr3;
	public UISprite _UICliffSpr4;
	public UISprite _UICliffSpr5;
	public UISprite _UICliffSpr6;
	public UISprite _UICliffSpr7;

	/// <summary>
	/// Motion assigned to each sensor state, indexed by state minus one, cycled by the
	/// ChangeCliffCommand_n buttons and read by Update_Move.
	/// </summary>
	private ECliffMotion[] _eCliffSen = new ECliffMotion[7];

	public bool _bIsStart;
	public UISprite _UISprStartIcon;
	
	/// <summary>
	/// Current sensor state, 1..7, chosen by Update_CheckState. One less gives the index into
	/// _eCliffSen, _nMoveTime and _sprMoveTimeBar.
	/// </summary>
	private int _nState = 1;
	/// <summary>
	/// True while the current state's duration is still counting down; it freezes _nState so sensor
	/// changes are ignored until the cell ends.
	/// </summary>
	private bool _bIsCellPlay;
	/// <summary>
	/// Duration per state in tenths of a second, 0..10, set from the sliders by Change_MoveTime.
	/// </summary>
	public int[] _nMoveTime = new int[7];
	public UISlider[] _sliMoveTime = new UISlider[7];
	public UISprite[] _sprMoveTimeBar = new UISprite[7];
	public UILabel[] _lblMoveTimeTxt = new UILabel[7];
	/// <summary>
	/// Seconds left in the current cell. Its bar is drawn 60 wide per second, the same scale as 6
	/// per tenth in Reset_TimeBar.
	/// </summary>
	private float _fCurCellTime;
	public BoxCollider[] _colSlider = new BoxCollider[7];
	public BoxCollider[] _colThumb = new BoxCollider[7];
	
	public MeshRenderer _mrenL;
	public MeshRenderer _mrenM;
	public MeshRenderer _mrenR;
	public Material _matGreen;
	public Material _matRed;
	public EachIR _scrSenL;
	public EachIR _scrSenM;
	public EachIR _scrSenR;
	/// <summary>
	/// Last seen sensor flags. Update_Check_IR copies them only when they change, and
	/// Update_CheckState reads these copies rather than the sensors.
	/// </summary>
	private bool _nIsHitOld_L;
	private bool _nIsHitOld_M;
	private bool _nIsHitOld_R;

	public Transform[] _trDust = new Transform[100];

	private float _fRandomAngle;

	public Transform _trCube;
	public Transform _trMovePoint;
	public float _fRotation;
	
	public Transform _trCamera;

	public BoxCollider _BoxCollider;
	public Rigidbody _rigCube;

	public UILabel _lblTimer;
	public UILabel _lblPoint;
	private string _strTimer_M;
	private string _strTimer_S;
	private string _strTimer_C;
	public int _nPoint;
	public int _nTimer;
	public float _fTimer;
	private bool _bIsGameOver;

	void Start(){
		// Minutes shown in the reset label; 1 matches the 60 seconds GameReset puts in _fTimer,
		// giving 01:00.00.
		_nTimer = 1;
	}

	/// <summary>
	/// Order matters: the sensor flags are cached before the state is chosen, and the state is
	/// chosen before the cell timer decides whether it keeps running, so Update_Move acts on this
	/// frame's state.
	/// </summary>
	void Update () {
		Update_Timer(); //타이머 업데이트

		Update_Check_IR(); //광센서의 값 체크
		Update_CheckState(); //광센서의 값에 따른 State 체크
		Update_CellTimer(); //Cell이 재생되는 시간 업데이트

		Update_Move(); //로봇의 이동 (큐브 이동)
		Update_Camera(); //카메라 이동
		
		Update_AutoReset(); //바닥 아래로 가면 리셋
	}
	#region 타이머 업데이트
		/// <summary>
		/// Counts _fTimer down only while running and writes it as mm:ss.cc. For 75.25 s that is
		/// 01:15.25, from floor(75.25/60)=1, 75.25-60=15 and 0.25×100=25.
		/// </summary>
		void Update_Timer(){

			if(!_bIsStart){
				return;
			}

			_fTimer -= Time.deltaTime;
			// At zero the value is clamped so the label ends at 00:00.00. GameOver then clears
			// _bIsStart, so this branch runs once per run.
			if(_fTimer <= 0){
				_fTimer = 0;
				_strTimer_M = string.Format("{0:d2}",(int)Mathf.Floor(_fTimer/60));
				_strTimer_S = string.Format("{0:d2}",(int)Mathf.Floor(_fTimer - (Mathf.Floor(_fTimer / 60) * 60) ));
				_strTimer_C = string.Format("{0:d2}",(int)((_fTimer - Mathf.Floor(_fTimer)) * 100));
				_lblTimer.text = _strTimer_M +":"+ _strTimer_S +"."+ _strTimer_C;
				GameOver();
			}
			else{
				_strTimer_M = string.Format("{0:d2}",(int)Mathf.Floor(_fTimer/60));
				_strTimer_S = string.Format("{0:d2}",(int)Mathf.Floor(_fTimer - (Mathf.Floor(_fTimer / 60) * 60) ));
				_strTimer_C = string.Format("{0:d2}",(int)((_fTimer - Mathf.Floor(_fTimer)) * 100));
				_lblTimer.text = _strTimer_M +":"+ _strTimer_S +"."+ _strTimer_C;
			}
		}
	#endregion
	
	#region 광센서의 값 체크
		/// <summary>
		/// Recolours each sensor's marker green when hit and red when not, touching the material
		/// only on the frame the flag changes.
		/// </summary>
		void Update_Check_IR(){
			if(_nIsHitOld_L != _scrSenL._bIsHit){
				if(_scrSenL._bIsHit == true){
					_mrenL.material = _matGreen;
				}
				else{
					_mrenL.material = _matRed;
				}
				_nIsHitOld_L = _scrSenL._bIsHit;
			}

			if(_nIsHitOld_M != _scrSenM._bIsHit){
				if(_scrSenM._bIsHit == true){
					_mrenM.material = _matGreen;
				}
				else{
					_mrenM.material = _matRed;
				}
				_nIsHitOld_M = _scrSenM._bIsHit;
			}

			if(_nIsHitOld_R != _scrSenR._bIsHit){
				if(_scrSenR._bIsHit == true){
					_mrenR.material = _matGreen;
				}
				else{
					_mrenR.material = _matRed;
				}
				_nIsHitOld_R = _scrSenR._bIsHit;
			}
		}
	#endregion

	#region 광센서의 값에 따른 State 체크
		/// <summary>
		/// Skipped while a cell is playing. Otherwise maps the three cached flags to a state: for
		/// example left clear with middle and right hit gives 2. Left hit, middle clear and right
		/// hit matches no branch and keeps the previous state.
		/// </summary>
		void Update_CheckState(){
			if(_bIsCellPlay){
				return;
			}

			if(_nIsHitOld_L && _nIsHitOld_M && _nIsHitOld_R){ //1
				_nState = 1;
			}
			else if(!_nIsHitOld_L && _nIsHitOld_M && _nIsHitOld_R){ //2
				_nState = 2;
			}
			else if(_nIsHitOld_L && _nIsHitOld_M && !_nIsHitOld_R){ //3
				_nState = 3;
			}
			else if(!_nIsHitOld_L && !_nIsHitOld_M && _nIsHitOld_R){ //4
				_nState = 4;
			}
			else if(_nIsHitOld_L && !_nIsHitOld_M && !_nIsHitOld_R){ //5
				_nState = 5;
			}
			else if(!_nIsHitOld_L && _nIsHitOld_M && !_nIsHitOld_R){ //6
				_nState = 6;
			}
			else if(!_nIsHitOld_L && !_nIsHitOld_M && !_nIsHitOld_R){ //7
				_nState = 7;
			}

			// Reloaded on every idle frame, so a slider change applies at once; a duration of 5
			// gives 0.5 s.
			_fCurCellTime = _nMoveTime[_nState - 1] * .1f; //다음 Cell이 재생될 시간 계산
		}
	#endregion

	#region Cell이 재생되고 있는 시간 업데이트와 타임바
		/// <summary>
		/// Does nothing until the run starts. While time remains it sets _bIsCellPlay and shrinks
		/// that state's bar. Once the time is negative the cell ends, the bars refill and the next
		/// frame picks a new state. A duration of 0 still holds for one frame, because 0 is not
		/// below 0.
		/// </summary>
		void Update_CellTimer(){
			if(!_bIsStart){
				return;
			}

			if(_fCurCellTime < 0){
				_bIsCellPlay = false;
				Reset_TimeBar();
			}
			else{
				_bIsCellPlay = true;
				_fCurCellTime -= Time.deltaTime;
				// With 0.5 s left the bar is 30 wide, the same as the full width 6×5 for a
				// duration of 5, so the bar shrinks from full to empty.
				_sprMoveTimeBar[_nState - 1].width = (int) (60 * _fCurCellTime);
			}
		}
		void Reset_TimeBar(){ //값 설정시 타임바 리셋
			for(int k = 0; k < 7; k++){
				_sprMoveTimeBar[k].width = 6 * _nMoveTime[k];
			}
		}
	#endregion

	#region Cell 시간 설정과 UI
		public void Change_MoveTime1(){ 
			Change_MoveTime(0);
		}
		public void Change_MoveTime2(){ 
			Change_MoveTime(1);
		}
		public void Change_MoveTime3(){ 
			Change_MoveTime(2);
		}

		public void Change_MoveTime4(){ 
			Change_MoveTime(3);
		}
		public void Change_MoveTime5(){ 
			Change_MoveTime(4);
		}
		public void Change_MoveTime6(){ 
			Change_MoveTime(5);
		}
		public void Change_MoveTime7(){ 
			Change_MoveTime(6);
		}

		/// <summary>
		/// Buckets the slider value into tenths: 0.35 gives 3, anything below 0.1 gives 0, and
		/// exactly 1 gives 10.
		/// </summary>
		void Change_MoveTime(int p_Num){
			if(_sliMoveTime[p_Num].value < .1f){
				_nMoveTime[p_Num] = 0;
			}
			else if(_sliMoveTime[p_Num].value < .2f){
				_nMoveTime[p_Num] = 1;
			}
			else if(_sliMoveTime[p_Num].value < .3f){
				_nMoveTime[p_Num] = 2;
			}
			else if(_sliMoveTime[p_Num].value < .4f){
				_nMoveTime[p_Num] = 3;
			}
			else if(_sliMoveTime[p_Num].value < .5f){
				_nMoveTime[p_Num] = 4;
			}
			else if(_sliMoveTime[p_Num].value < .6f){
				_nMoveTime[p_Num] = 5;
			}
			else if(_sliMoveTime[p_Num].value < .7f){
				_nMoveTime[p_Num] = 6;
			}
			else if(_sliMoveTime[p_Num].value < .8f){
				_nMoveTime[p_Num] = 7;
			}
			else if(_sliMoveTime[p_Num].value < .9f){
				_nMoveTime[p_Num] = 8;
			}
			else if(_sliMoveTime[p_Num].value < 1f){
				_nMoveTime[p_Num] = 9;
			}
			else{
				_nMoveTime[p_Num] = 10;
			}
			
			// A duration of 0 hides the bar and shows N; otherwise the bar is 6 wide per tenth, 60
			// at the maximum.
			if(_nMoveTime[p_Num] == 0){
				_sprMoveTimeBar[p_Num].enabled = false;
				_lblMoveTimeTxt[p_Num].text = "N";
			}
			else{
				_sprMoveTimeBar[p_Num].enabled = true;
				_sprMoveTimeBar[p_Num].width = 6 * _nMoveTime[p_Num];
				_lblMoveTimeTxt[p_Num].text = _nMoveTime[p_Num].ToString();
			}
		}
	#endregion


	#region 로봇의 이동 (큐브 이동)
		/// <summary>
		/// Drives the cube with the motion assigned to the current state; _trMovePoint only carries
		/// the step direction.
		/// </summary>
		void Update_Move(){
			if(!_bIsStart){
				return;
			}
			switch(_eCliffSen[_nState - 1]){
				case ECliffMotion.FORWARD : 
					_trMovePoint.localPosition = new Vector3(0, 0, .05f);
					_fRotation = 0;

					break;
				case ECliffMotion.BACKLEFT : 
					_trMovePoint.localPosition = new Vector3(0, 0, -.05f);
					_fRotation = 50;
					
					break;
				case ECliffMotion.BACKRIGHT : 
					_trMovePoint.localPosition = new Vector3(0, 0, -.05f);
					_fRotation = -50;

					break;
				case ECliffMotion.LEFTTURN : 
					_trMovePoint.localPosition = new Vector3(0, 0, 0);
					_fRotation = -100;
					break;
				case ECliffMotion.RIGHTTURN : 
					_trMovePoint.localPosition = new Vector3(0, 0, 0);
					_fRotation = 100;
					break;
					
				default :
					_trMovePoint.localPosition = new Vector3(0, 0, 0);
					_fRotation = 0;
					break;
			}
			
			// Translate works in the cube's local axes, so 0.05×10 moves 0.5 units per second
			// forward or back. Rotation is in degrees per second: ±50 while backing and ±100 when
			// turning in place.
			_trCube.Translate(_trMovePoint.localPosition * Time.deltaTime * 10); //큐브 이동
			_trCube.Rotate(0, _fRotation * Time.deltaTime, 0); //큐브 회전
		}
	#endregion

	#region 카메라 이동
		/// <summary>
		/// Eases the camera toward the cube in x and z by 4×deltaTime of the remaining gap each
		/// frame, about 7% at 60 fps, and keeps the height fixed at -1000.
		/// </summary>
		void Update_Camera(){
			_trCamera.localPosition = new Vector3(
				_trCamera.localPosition.x + ( (_trCube.localPosition.x - _trCamera.localPosition.x) * Time.deltaTime * 4),
				-1000,
				_trCamera.localPosition.z + ( (_trCube.localPosition.z - _trCamera.localPosition.z) *  Time.deltaTime * 4));

		}
	#endregion
	
	#region 바닥 아래로 가면 리셋
		/// <summary>
		/// Falling below -1500 restarts through GameReset, which puts the cube back at -800 and
		/// also stops the run.
		/// </summary>
		void Update_AutoReset(){
			if(_trCube.localPosition.y < -1500){
				GameReset();
			}
		}
	#endregion

	#region 버튼 누를 때 EachFunction의 값 변경(TouchID별로 다르게)
		/// <summary>
		/// Left click (touch ID -1 in NGUI) steps the first state's motion forward through the
		/// cycle, and right click (-2) steps it back; other touch IDs do nothing. The other six
		/// handlers do the same for their own index and sprite.
		/// </summary>
		public void ChangeCliffCommand_1(){ 
			if(UICamera.currentTouchID == -1){
				_eCliffSen[0] = ChangeCliffCommand(_eCliffSen[0]);
				_UICliffSpr1.spriteName = ChangeCommandIcon(_eCliffSen[0]);
			}
			else if(UICamera.currentTouchID == -2){
				_eCliffSen[0] = ChangeCliffCommandRev(_eCliffSen[0]);
				_UICliffSpr1.spriteName = ChangeCommandIcon(_eCliffSen[0]);
			}
		}
		public void ChangeCliffCommand_2(){ 
			if(UICamera.currentTouchID == -1){
				_eCliffSen[1] = ChangeCliffCommand(_eCliffSen[1]);
				_UICliffSpr2.spriteName = ChangeCommandIcon(_eCliffSen[1]);
			}
			else if(UICamera.currentTouchID == -2){
				_eCliffSen[1] = ChangeCliffCommandRev(_eCliffSen[1]);
				_UICliffSpr2.spriteName = ChangeCommandIcon(_eCliffSen[1]);
			}
		}
		public void ChangeCliffCommand_3(){ 
			if(UICamera.currentTouchID == -1){
				_eCliffSen[2] = ChangeCliffCommand(_eCliffSen[2]);
				_UICliffSpr3.spriteName = ChangeCommandIcon(_eCliffSen[2]);
			}
			else if(UICamera.currentTouchID == -2){
				_eCliffSen[2] = ChangeCliffCommandRev(_eCliffSen[2]);
				_UICliffSpr3.spriteName = ChangeCommandIcon(_eCliffSen[2]);
			}
		}
		public void ChangeCliffCommand_4(){ 
			if(UICamera.currentTouchID == -1){
				_eCliffSen[3] = ChangeCliffCommand(_eCliffSen[3]);
				_UICliffSpr4.spriteName = ChangeCommandIcon(_eCliffSen[3]);
			}
			else if(UICamera.currentTouchID == -2){
				_eCliffSen[3] = ChangeCliffCommandRev(_eCliffSen[3]);
				_UICliffSpr4.spriteName = ChangeCommandIcon(_eCliffSen[3]);
			}
		}
		public void ChangeCliffCommand_5(){ 
			if(UICamera.currentTouchID == -1){
				_eCliffSen[4] = ChangeCliffCommand(_eCliffSen[4]);
				_UICliffSpr5.spriteName = ChangeCommandIcon(_eCliffSen[4]);
			}
			else if(UICamera.currentTouchID == -2){
				_eCliffSen[4] = ChangeCliffCommandRev(_eCliffSen[4]);
				_UICliffSpr5.spriteName = ChangeCommandIcon(_eCliffSen[4]);
			}
		}
		public void ChangeCliffCommand_6(){ 
			if(UICamera.currentTouchID == -1){
				_eCliffSen[5] = ChangeCliffCommand(_eCliffSen[5]);
				_UICliffSpr6.spriteName = ChangeCommandIcon(_eCliffSen[5]);
			}
			else if(UICamera.currentTouchID == -2){
				_eCliffSen[5] = ChangeCliffCommandRev(_eCliffSen[5]);
				_UICliffSpr6.spriteName = ChangeCommandIcon(_eCliffSen[5]);
			}
		}
		public void ChangeCliffCommand_7(){ 
			if(UICamera.currentTouchID == -1){
				_eCliffSen[6] = ChangeCliffCommand(_eCliffSen[6]);
				_UICliffSpr7.spriteName = ChangeCommandIcon(_eCliffSen[6]);
			}
			else if(UICamera.currentTouchID == -2){
				_eCliffSen[6] = ChangeCliffCommandRev(_eCliffSen[6]);
				_UICliffSpr7.spriteName = ChangeCommandIcon(_eCliffSen[6]);
			}
		}


		/// <summary>
		/// Cycles FORWARD, LEFTTURN, BACKLEFT, BACKRIGHT, RIGHTTURN and back to FORWARD; any other
		/// value goes to FORWARD.
		/// </summary>
		ECliffMotion ChangeCliffCommand(ECliffMotion p_CliffMotion){
			if(p_CliffMotion == ECliffMotion.FORWARD){
				return ECliffMotion.LEFTTURN;
			}
			else if(p_CliffMotion == ECliffMotion.LEFTTURN){
				return ECliffMotion.BACKLEFT;
			}
			else if(p_CliffMotion == ECliffMotion.BACKLEFT){
				return ECliffMotion.BACKRIGHT;
			}
			else if(p_CliffMotion == ECliffMotion.BACKRIGHT){
				return ECliffMotion.RIGHTTURN;
			}
			else if(p_CliffMotion == ECliffMotion.RIGHTTURN){
				return ECliffMotion.FORWARD;
			}
			else {
				return ECliffMotion.FORWARD;
			}
		}
		
		/// <summary>
		/// Exact reverse of ChangeCliffCommand for the five listed motions, so a left click
		/// followed by a right click restores the motion.
		/// </summary>
		ECliffMotion ChangeCliffCommandRev(ECliffMotion p_CliffMotion){
			if(p_CliffMotion == ECliffMotion.FORWARD){
				return ECliffMotion.RIGHTTURN;
			}
			else if(p_CliffMotion == ECliffMotion.RIGHTTURN){
				return ECliffMotion.BACKRIGHT;
			}
			else if(p_CliffMotion == ECliffMotion.BACKRIGHT){
				return ECliffMotion.BACKLEFT;
			}
			else if(p_CliffMotion == ECliffMotion.BACKLEFT){
				return ECliffMotion.LEFTTURN;
			}
			else if(p_CliffMotion == ECliffMotion.LEFTTURN){
				return ECliffMotion.FORWARD;
			}
			else {
				return ECliffMotion.FORWARD;
			}
		}
		
		/// <summary>
		/// Sprite name for each motion; any value not listed shows the straight icon, matching the
		/// FORWARD fallback of both cycles.
		/// </summary>
		string ChangeCommandIcon(ECliffMotion p_CliffMotion){
			if(p_CliffMotion == ECliffMotion.FORWARD){
				return "Icon_Straight";
			}
			else if(p_CliffMotion == ECliffMotion.BACKLEFT){
				return "Icon_BackLeft";
			}
			else if(p_CliffMotion == ECliffMotion.BACKRIGHT){
				return "Icon_BackRight";
			}
			else if(p_CliffMotion == ECliffMotion.LEFTTURN){
				return "Icon_TurnLeft";
			}
			else if(p_CliffMotion == ECliffMotion.RIGHTTURN){
				return "Icon_TurnRight";
			}
			else {
				return "Icon_Straight";
			}

		}
	#endregion

	#region 포인트
		/// <summary>
		/// Public so other objects can award points; each call adds one and refreshes the label.
		/// </summary>
		public void GetPoint(){
			_nPoint += 1;
			ShowPoint();
		}

		public void ShowPoint(){
			_lblPoint.text = _nPoint.ToString();
		}
	#endregion

	#region 버튼 누를 때
		/// <summary>
		/// Toggles the run. Stopping goes through GameReset, so a later start begins from the reset
		/// position.
		/// </summary>
		public void Start_Stop(){
			_bIsStart = !_bIsStart;
			if(_bIsStart){
				_UISprStartIcon.spriteName = "Icon_Stop";

				// After a game over, a reset is needed first; GameReset clears _bIsStart and shows
				// the Start icon, so StartDelay starts the run with the Stop icon 0.4 s later.
				if(_bIsGameOver){
					_bIsGameOver = false;
					GameReset();
					Invoke("StartDelay", 0.4f);
				}
			}
			else{
				GameReset();
			}
		}

		public void GameReset(){
			// Puts the cube and camera back at their start points and clears the sensor flags and
			// state. On the next frame Update_Check_IR sees any flag that differs from its cached
			// copy.
			_trCube.localPosition = new Vector3(0, -800, 100);
			_trCube.localEulerAngles = Vector3.zero;
			_trCamera.localPosition = new Vector3(0, -1000, 100);
			_scrSenL._bIsHit = false;
			_scrSenM._bIsHit = false;
			_scrSenR._bIsHit = false;
			_nState = 1;
			_fCurCellTime = 0;
			Reset_TimeBar();

			_bIsStart = false;
		    _UISprStartIcon.spriteName = "Icon_Start";

		 	// Lifts every dust object back to height 11, keeping its x and z.
		 	foreach(Transform _trEach in _trDust){
		 		_trEach.localPosition = new Vector3(_trEach.localPosition.x, 11, _trEach.localPosition.z);
			}

			// Restores the 60-second countdown and zero points.
			_fTimer = 60;
			_nPoint = 0;
			_lblTimer.text = string.Format("{0:d2}",_nTimer) +":00.00";
			ShowPoint();

			// The collider is switched off and back on 0.1 s later through On_BoxCollider, and the
			// rigidbody's velocities are cleared, so the moved cube starts at rest.
			_BoxCollider.enabled = false;
			Invoke("On_BoxCollider", 0.1f);
			_rigCube.angularVelocity = Vector3.zero;
			_rigCube.velocity = Vector3.zero;
		}

		/// <summary>
		/// Called when the timer reaches zero; _bIsGameOver makes the next Start_Stop reset before
		/// running.
		/// </summary>
		public void GameOver(){
			_bIsStart = false;
		    _UISprStartIcon.spriteName = "Icon_Start";
		    _bIsGameOver = true;
		}

		/// <summary>
		/// Invoked 0.4 s after a start that follows a game over, because GameReset cleared
		/// _bIsStart in between.
		/// </summary>
		void StartDelay(){
			_bIsStart = true;
			_UISprStartIcon.spriteName = "Icon_Stop";
		}
		void On_BoxCollider(){
			_BoxCollider.enabled = true;
		}
	#endregion
}
