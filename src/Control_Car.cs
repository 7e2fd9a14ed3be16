/*
 * Reads raw stick and button values from a RobotConnector each frame and drives a simulated car's
 * WheelColliders from the final outputs of eight Each_Control_Car mapping panels. A panel is
 * picked with Select_EachControl, and the Link_ methods then bind it to an input channel: indices
 * 0–3 are the analog axes and 4–11 are the digital buttons. ChangeControlType switches between
 * wheel mode and caterpillar mode. Wheel mode uses the TL/TR/F/B panels for steering and drive,
 * while caterpillar mode uses the LF/RF/LB/RB panels for left/right differential torque. Physics
 * and the tail-camera alignment run only once _Control_Input._bIsStart is true.
 */
using UnityEngine;

public class Control_Car : MonoBehaviour {
	public RobotConnector _RobotConnector;
	public Control_Input _Control_Input;
	
	/// <summary>
	/// The four stick axes after Value_Codron2Joy conversion, refreshed in every Update.
	/// </summary>
	public int _nLX;
	public int _nLY;
	public int _nRX;
	public int _nRY;
	/// <summary>
	/// Latched button states, set true when the connector reports 1 and false when it reports 3,
	/// held unchanged otherwise.
	/// </summary>
	public bool _bSh_L;
	public bool _bSh_R;
	public bool _bReset;
	public bool _bPair;
	public bool _bTrim_L;
	public bool _bTrim_R;
	public bool _bTrim_F;
	public bool _bTrim_B;
	
	/// <summary>
	/// Starts true, so Start hides the four caterpillar panels to match.
	/// </summary>
	public bool _bWheelMode = true;
	
	public Each_Control_Car _scrEachControl_TL;
	public Each_Control_Car _scrEachControl_TR;
	public Each_Control_Car _scrEachControl_F;
	public Each_Control_Car _scrEachControl_B;
	public Each_Control_Car _scrEachControl_LF;
	public Each_Control_Car _scrEachControl_RF;
	public Each_Control_Car _scrEachControl_LB;
	public Each_Control_Car _scrEachControl_RB;
	
	/// <summary>
	/// The panel currently being edited, and the target of the Link_ and Unlink_Port methods, which
	/// all return early while it is null.
	/// </summary>
	public Each_Control_Car _scrCur_EachControl;
	
	public Transform _trWheelFL;
	public Transform _trWheelFR;
	public Rigidbody _rbCar;
	public WheelCollider _colFL;
	public WheelCollider _colFR;
	public WheelCollider _colBL;
	public WheelCollider _colBR;
	
	public UISprite _sprWheel;
	public UISprite _sprCaterpillar;
	
	public GameObject _goCaterpillar;
	public GameObject _goEachControl_TL;
	public GameObject _goEachControl_TR;
	public GameObject _goEachControl_F;
	public GameObject _goEachControl_B;
	public GameObject _goEachControl_LF;
	public GameObject _goEachControl_RF;
	public GameObject _goEachControl_LB;
	public GameObject _goEachControl_RB;
	
	public bool _bIsSetBallGuide;
	public GameObject _goBallGuide;
	public UISprite _sprBallGuideOff;
	public UISprite _sprBallGuideOn;
	
	public Transform _trCaseCarTail3;
	public Transform _trCarHead;
	public Transform _trCaseCarTail;

	void Start () {
		_goEachControl_LF.SetActive(false);
		_goEachControl_RF.SetActive(false);
		_goEachControl_LB.SetActive(false);
		_goEachControl_RB.SetActive(false);
	}

	/// <summary>
	/// Moves the selection mark from the previously selected panel to p_Scr, so at most one panel
	/// shows the mark at a time.
	/// </summary>
	public void Select_EachControl (Each_Control_Car p_Scr) {
		if (_scrCur_EachControl != null) 
			_scrCur_EachControl._UISprSelectMark.enabled = false;
		
		_scrCur_EachControl = p_Scr;
		_scrCur_EachControl._UISprSelectMark.enabled = true;
	}

	// <----- Link ----- //

	public void Unlink_Port () {
		if (_scrCur_EachControl == null) 
			return;
		
		// The label is reset to "?" to show the panel has no input bound.
		_scrCur_EachControl._UILblPortName.text = "?";
		_scrCur_EachControl.Unlink();
	}

	// Analog
	public void Link_A_LX () {
		if (_scrCur_EachControl == null) 
			return;
		
		// Each Link_ method unlinks first so the panel's previous binding is cleared before the
		// new channel index is set; the label shown is independent of the index passed.
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Left X";

		// Analog channel indices are 0 Left X, 1 Left Y, 2 Right X, 3 Right Y, matching the labels
		// the Link_A_ methods set.
		_scrCur_EachControl.Set_Analog(0);
	}
	
	public void Link_A_LY () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Left Y";

		_scrCur_EachControl.Set_Analog(1);
	}
	
	public void Link_A_RX () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Right X";

		_scrCur_EachControl.Set_Analog(2);
	}
	
	public void Link_A_RY () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Right Y";

		_scrCur_EachControl.Set_Analog(3);
	}

	// digital
	public void Link_D_Sh_L () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Speed";

		// Digital channel indices run 4 to 11 across the Link_D_ methods, in the same order as the
		// latched button fields.
		_scrCur_EachControl.Set_Digital(4);
	}
	
	public void Link_D_Sh_R () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "LED";

		_scrCur_EachControl.Set_Digital(5);
	}
	
	public void Link_D_Reset () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Resrt";

		_scrCur_EachControl.Set_Digital(6);
	}
	
	public void Link_D_Pair () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Pair";

		_scrCur_EachControl.Set_Digital(7);
	}
	
	public void Link_D_Trim_L () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Trim L";

		_scrCur_EachControl.Set_Digital(8);
	}
	
	public void Link_D_Trim_R () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Trim R";

		_scrCur_EachControl.Set_Digital(9);
	}
	
	public void Link_D_Trim_F () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Trim F";

		_scrCur_EachControl.Set_Digital(10);
	}
	
	public void Link_D_Trim_B () {
		if (_scrCur_EachControl == null) 
			return;
		
		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text = "Trim B";

		_scrCur_EachControl.Set_Digital(11);
	}

	/// <summary>
	/// Flips the mode and shows only the four panels that FixedUpdate_AddForce reads in that mode,
	/// along with the matching mode sprite.
	/// </summary>
	public void ChangeControlType () {
		_bWheelMode = !_bWheelMode;
		
		if (_bWheelMode) {
			_goCaterpillar.SetActive(false);
			_goEachControl_TL.SetActive(true);
			_goEachControl_TR.SetActive(true);
			_goEachControl_F.SetActive(true);
			_goEachControl_B.SetActive(true);
			
			_goEachControl_LF.SetActive(false);
			_goEachControl_RF.SetActive(false);
			_goEachControl_LB.SetActive(false);
			_goEachControl_RB.SetActive(false);
			_sprWheel.enabled = true;
			_sprCaterpillar.enabled = false;
			
			// Wheel mode puts the collider centers back at their local origin.
			_colFL.center = new Vector3(0, 0, 0);
			_colFR.center = new Vector3(0, 0, 0);
			_colBL.center = new Vector3(0, 0, 0);
			_colBR.center = new Vector3(0, 0, 0);
		}
		else {
			_goCaterpillar.SetActive(true);
			_goEachControl_TL.SetActive(false);
			_goEachControl_TR.SetActive(false);
			_goEachControl_F.SetActive(false);
			_goEachControl_B.SetActive(false);
			
			_goEachControl_LF.SetActive(true);
			_goEachControl_RF.SetActive(true);
			_goEachControl_LB.SetActive(true);
			_goEachControl_RB.SetActive(true);
			_sprWheel.enabled = false;
			_sprCaterpillar.enabled = true;
			
			// Caterpillar mode moves the front colliders -0.30 and the back colliders +0.30 along
			// local z, bringing the front and back axles 0.6 closer together.
			_colFL.center = new Vector3(0, 0, -0.30f);
			_colFR.center = new Vector3(0, 0, -0.30f);
			_colBL.center = new Vector3(0, 0, 0.30f);
			_colBR.center = new Vector3(0, 0, 0.30f);
		}
	}
	
	void Update () {
		Update_InputData();
	}
	
	/// <summary>
	/// CamTail runs here and also in FixedUpdate, so the tail is realigned after both the physics
	/// step and the frame's other updates.
	/// </summary>
	void LateUpdate () {
		if (!_Control_Input._bIsStart) 
			return;

		CamTail();
	}
	
	void FixedUpdate () {
		if (!_Control_Input._bIsStart) 
			return;
		
		FixedUpdate_AddForce();
		CamTail();
	}

	/// <summary>
	/// Points the tail transform at the car head, then zeroes pitch and roll so it keeps only the
	/// yaw. _trCaseCarTail3 is forced back to an identity world rotation.
	/// </summary>
	void CamTail () {
		_trCaseCarTail.LookAt(_trCarHead);
		_trCaseCarTail.eulerAngles = new Vector3(0, _trCaseCarTail.eulerAngles.y, 0);
		_trCaseCarTail3.eulerAngles = Vector3.zero;
	}

	void Update_InputData () {
		_nLX = Value_Codron2Joy (_RobotConnector._LX);
		_nLY = Value_Codron2Joy (_RobotConnector._LY);
		_nRX = Value_Codron2Joy (_RobotConnector._RX);
		_nRY = Value_Codron2Joy (_RobotConnector._RY);
		
		// Values other than 1 or 3 leave the flag as it was, so a button stays pressed from its
		// press report until its release report.
		if (_RobotConnector._nSh_L == 1) {
			_bSh_L = true;
		}
		else if (_RobotConnector._nSh_L == 3) {
			_bSh_L = false;
		}
		
		if (_RobotConnector._nSh_R == 1) {
			_bSh_R = true;
		}
		else if (_RobotConnector._nSh_R == 3) {
			_bSh_R = false;
		}
		
		if (_RobotConnector._nReset == 1) {
			_bReset = true;
		}
		else if (_RobotConnector._nReset == 3) {
			_bReset = false;
		}

		if (_RobotConnector._nPair == 1) {
			_bPair = true;
		}
		else if (_RobotConnector._nPair == 3) {
			_bPair = false;
		}
		
		if (_RobotConnector._nTrim_L == 1) {
			_bTrim_L = true;
		}
		else if (_RobotConnector._nTrim_L == 3) {
			_bTrim_L = false;
		}
		
		if (_RobotConnector._nTrim_R == 1) {
			_bTrim_R = true;
		}
		else if (_RobotConnector._nTrim_R == 3) {
			_bTrim_R = false;
		}
		
		if (_RobotConnector._nTrim_F == 1) {
			_bTrim_F = true;
		}
		else if (_RobotConnector._nTrim_F == 3) {
			_bTrim_F = false;
		}
		
		if (_RobotConnector._nTrim_B == 1) {
			_bTrim_B = true;
		}
		else if (_RobotConnector._nTrim_B == 3) {
			_bTrim_B = false;
		}
	}

	/// <summary>
	/// Steering and torque are recomputed every physics step from the panels' current outputs;
	/// nothing accumulates between steps.
	/// </summary>
	void FixedUpdate_AddForce () {
		if (_bWheelMode) {
			// Steer angle is (TR − TL) × 0.6 degrees. For example, TR 30 and TL 0 give 18 degrees,
			// and TL 30 and TR 0 give −18. Equal outputs give straight ahead.
			_colFL.steerAngle = (_scrEachControl_TR._nFinalOutValue - _scrEachControl_TL._nFinalOutValue) * 0.6f;
			_colFR.steerAngle = (_scrEachControl_TR._nFinalOutValue - _scrEachControl_TL._nFinalOutValue) * 0.6f;
			// The visible front wheels get the same yaw as the colliders, while their z rotation
			// is held at 90.
			_trWheelFL.localEulerAngles = new Vector3(0, (_scrEachControl_TR._nFinalOutValue - _scrEachControl_TL._nFinalOutValue) * 0.6f, 90);
			_trWheelFR.localEulerAngles = new Vector3(0, (_scrEachControl_TR._nFinalOutValue - _scrEachControl_TL._nFinalOutValue) * 0.6f, 90);
			// All four wheels get the same torque, (F − B) × 100. For example, F 5 and B 0 give
			// 500, and F 0 and B 5 give −500.
			_colFL.motorTorque = (_scrEachControl_F._nFinalOutValue - _scrEachControl_B._nFinalOutValue) * 100.0f;
			_colFR.motorTorque = (_scrEachControl_F._nFinalOutValue - _scrEachControl_B._nFinalOutValue) * 100.0f;
			_colBL.motorTorque = (_scrEachControl_F._nFinalOutValue - _scrEachControl_B._nFinalOutValue) * 100.0f;
			_colBR.motorTorque = (_scrEachControl_F._nFinalOutValue - _scrEachControl_B._nFinalOutValue) * 100.0f;
			
		}
		else {
			// Caterpillar mode never steers, so the front angle and the wheel visuals are zeroed.
			_colFL.steerAngle = 0;
			_colFR.steerAngle = 0;
			_trWheelFL.localEulerAngles = new Vector3(0, 0, 90);
			_trWheelFR.localEulerAngles = new Vector3(0, 0, 90);
			// Left-side colliders take (LF − LB) × 100 and right-side colliders take (RF − RB) ×
			// 100, so opposite signs on the two sides turn the car.
			_colFL.motorTorque = (_scrEachControl_LF._nFinalOutValue - _scrEachControl_LB._nFinalOutValue) * 100.0f;
			_colFR.motorTorque = (_scrEachControl_RF._nFinalOutValue - _scrEachControl_RB._nFinalOutValue) * 100.0f;
			_colBL.motorTorque = (_scrEachControl_LF._nFinalOutValue - _scrEachControl_LB._nFinalOutValue) * 100.0f;
			_colBR.motorTorque = (_scrEachControl_RF._nFinalOutValue - _scrEachControl_RB._nFinalOutValue) * 100.0f;
		}
	}

	/// <summary>
	/// Toggles the guide object and shows whichever of the on/off sprites matches the new state.
	/// </summary>
	public void SetBallGuide () {
		_bIsSetBallGuide = !_bIsSetBallGuide;
		
		_goBallGuide.SetActive(_bIsSetBallGuide);
		_sprBallGuideOff.enabled = !_bIsSetBallGuide;
		_sprBallGuideOn.enabled = _bIsSetBallGuide;
	}

	/// <summary>
	/// Binds each pair of opposing panels to one shared axis, with exactly one panel of the pair
	/// reversed: TL, B, LB and RB end reversed, while TR, F, LF and RF end unreversed. Checking
	/// _bIsReverse before Toggle_InputValue means repeated calls leave the same reversal state
	/// rather than flipping it.
	/// </summary>
	public void AutoSetting () {
		// _TL - left x / initial: up
		_scrEachControl_TL._UILblPortName.text = "Left X";
		_scrEachControl_TL.Set_Analog(0);
		
		if (_scrEachControl_TL._bIsReverse == false) {
			_scrEachControl_TL.Toggle_InputValue();
		}
		
		// _bUseDigital is cleared before Change_Analog is called.
		_scrEachControl_TL._bUseDigital = false;
		_scrEachControl_TL.Change_Analog ();
		
		// Every panel gets the same up/down slider values and a power of 2, and Change_Power is
		// called after _nPower is assigned.
		_scrEachControl_TL._UISlUp.value = 0.55f;
		_scrEachControl_TL._UISlDown.value = 1.0f;
		_scrEachControl_TL._nPower = 2;
		_scrEachControl_TL.Change_Power ();
		
		
		// _TR
		_scrEachControl_TR._UILblPortName.text = "Left X";
		_scrEachControl_TR.Set_Analog(0);

		if (_scrEachControl_TR._bIsReverse == true) {
			_scrEachControl_TR.Toggle_InputValue();
		}	

		_scrEachControl_TR._bUseDigital = false;
		_scrEachControl_TR.Change_Analog ();

		_scrEachControl_TR._UISlUp.value = 0.55f;
		_scrEachControl_TR._UISlDown.value = 1.0f;
		_scrEachControl_TR._nPower = 2;
		_scrEachControl_TR.Change_Power ();

		
		// _F - right y / initial: up
		_scrEachControl_F._UILblPortName.text = "Right Y";
		_scrEachControl_F.Set_Analog(3);

		if (_scrEachControl_F._bIsReverse == true) {
			_scrEachControl_F.Toggle_InputValue();
		}	

		_scrEachControl_F._bUseDigital = false;
		_scrEachControl_F.Change_Analog ();

		_scrEachControl_F._UISlUp.value = 0.55f;
		_scrEachControl_F._UISlDown.value = 1.0f;
		_scrEachControl_F._nPower = 2;
		_scrEachControl_F.Change_Power ();

		
		// _B
		_scrEachControl_B._UILblPortName.text = "Right Y";
		_scrEachControl_B.Set_Analog(3);

		if (_scrEachControl_B._bIsReverse == false) {
			_scrEachControl_B.Toggle_InputValue();
		}	

		_scrEachControl_B._bUseDigital = false;
		_scrEachControl_B.Change_Analog ();

		_scrEachControl_B._UISlUp.value = 0.55f;
		_scrEachControl_B._UISlDown.value = 1.0f;
		_scrEachControl_B._nPower = 2;
		_scrEachControl_B.Change_Power ();
		
		
		// _LF - left y / initial : up
		_scrEachControl_LF._UILblPortName.text = "Left Y";
		_scrEachControl_LF.Set_Analog(1);

		if (_scrEachControl_LF._bIsReverse == true) {
			_scrEachControl_LF.Toggle_InputValue();
		}	

		_scrEachControl_LF._bUseDigital = false;
		_scrEachControl_LF.Change_Analog ();

		_scrEachControl_LF._UISlUp.value = 0.55f;
		_scrEachControl_LF._UISlDown.value = 1.0f;
		_scrEachControl_LF._nPower = 2;
		_scrEachControl_LF.Change_Power ();

		
		// _RF
		_scrEachControl_RF._UILblPortName.text = "Right Y";
		_scrEachControl_RF.Set_Analog(3);

		if (_scrEachControl_RF._bIsReverse == true) {
			_scrEachControl_RF.Toggle_InputValue();
		}	

		_scrEachControl_RF._bUseDigital = false;
		_scrEachControl_RF.Change_Analog ();

		_scrEachControl_RF._UISlUp.value = 0.55f;
		_scrEachControl_RF._UISlDown.value = 1.0f;
		_scrEachControl_RF._nPower = 2;
		_scrEachControl_RF.Change_Power ();

		
		// _LB
		_scrEachControl_LB._UILblPortName.text = "Left Y";
		_scrEachControl_LB.Set_Analog(1);

		if (_scrEachControl_LB._bIsReverse == false) {
			_scrEachControl_LB.Toggle_InputValue();
		}	

		_scrEachControl_LB._bUseDigital = false;
		_scrEachControl_LB.Change_Analog ();

		_scrEachControl_LB._UISlUp.value = 0.55f;
		_scrEachControl_LB._UISlDown.value = 1.0f;
		_scrEachControl_LB._nPower = 2;
		_scrEachControl_LB.Change_Power ();

		
		// _RB
		_scrEachControl_RB._UILblPortName.text = "Right Y";
		_scrEachControl_RB.Set_Analog(3);

		if (_scrEachControl_RB._bIsReverse == false) {
			_scrEachControl_RB.Toggle_InputValue();
		}	

		_scrEachControl_RB._bUseDigital = false;
		_scrEachControl_RB.Change_Analog ();

		_scrEachControl_RB._UISlUp.value = 0.55f;
		_scrEachControl_RB._UISlDown.value = 1.0f;
		_scrEachControl_RB._nPower = 2;
		_scrEachControl_RB.Change_Power ();
	}
	
	/// <summary>
	/// Unlinks all eight panels but, unlike Unlink_Port, leaves their port labels as they were.
	/// </summary>
	public void AllClear () {
		_scrEachControl_TL.Unlink();
		_scrEachControl_TR.Unlink();
		_scrEachControl_F.Unlink();
		_scrEachControl_B.Unlink();
		_scrEachControl_LF.Unlink();
		_scrEachControl_RF.Unlink();
		_scrEachControl_LB.Unlink();
		_scrEachControl_RB.Unlink();
	}

	/// <summary>
	/// Treats values above 100 as negative by subtracting 256, then maps −100..100 linearly onto
	/// 0..1023. For example, 156 becomes −100 and maps to 0, 100 maps to 200 × 5.115 = 1023, and 0
	/// gives 511.5, which Mathf.Round rounds to the even value 512.
	/// </summary>
	int Value_Codron2Joy (int p_Joy) {
		if (p_Joy > 100) 
			p_Joy -= 256;
		
		return (int)Mathf.Round ((p_Joy + 100) * 5.115f);
	}
}
