/*
 * Turns the remote controller's raw stick and button readings into 0–1023 stick values and latched
 * button flags, then flies a Rigidbody drone from eight per-direction Each_Control_Drone mappers.
 * FixedUpdate subtracts each opposing pair of mapper outputs to get lift, yaw and planar force. UI
 * callbacks first pick a mapper with Select_EachControl, then bind it to a controller port through
 * a Link_ method; AutoSetting and AllClear set all eight at once. Physics, the tail reset and wind
 * wait for _Control_Input._bIsStart. Wind is computed in Update and applied in FixedUpdate, and a
 * cannon mode spawns bullets from a limited or unlimited magazine.
 */
using UnityEngine;

/// <summary>
/// 드론의 조이스틱 입력 방법 설정
/// </summary>
public class Control_Drone : MonoBehaviour
{
	public RobotConnector _RobotConnector; 

	public Control_Input _Control_Input;



	/// <summary>
	/// Stick value after Value_Codron2Joy, in 0..1023 for a signed reading of -100..100; the other
	/// three sticks follow the same rule.
	/// </summary>
	public int _nLX;

	public int _nLY;

	public int _nRX;

	public int _nRY;

	/// <summary>
	/// Latched button state: set true when the connector reports 1, false when it reports 3, and
	/// left unchanged for any other value. The other button flags follow the same rule.
	/// </summary>
	public bool _bSh_L;

	public bool _bSh_R;

	public bool _bReset;

	public bool _bPair;

	public bool _bTrim_L;

	public bool _bTrim_R;

	public bool _bTrim_F;

	public bool _bTrim_B;

	

	public Each_Control_Drone _scrEachControl_U;

	public Each_Control_Drone _scrEachControl_D;

	public Each_Control_Drone _scrEachControl_TL;

	public Each_Control_Drone _scrEachControl_TR;

	public Each_Control_Drone _scrEachControl_F;

	public Each_Control_Drone _scrEachControl_B;

	public Each_Control_Drone _scrEachControl_L;

	public Each_Control_Drone _scrEachControl_R;

	public Each_Control_Drone _scrEachControl_Cannon;



	/// <summary>
	/// Mapper that the Link_ and Unlink_Port callbacks act on; those callbacks do nothing while it
	/// is null.
	/// </summary>
	public Each_Control_Drone _scrCur_EachControl;



	public Rigidbody _rbDrone;

	public Transform _trDrone;

	public Transform _trUp;

	public Transform _trLeft;

	public Transform _trForward;

	/// <summary>
	/// Recomputed every physics step from marker positions and not normalized, so the distance from
	/// _trDrone to each marker scales the force applied along it.
	/// </summary>
	public Vector3 _v3Drone_Up;

	public Vector3 _v3Drone_Left;

	public Vector3 _v3Drone_Forward;



	public float _fForceU;

	public float _fSpinY;

	public float _fForceL;

	public float _fForceF;

	public float _fForceL_A;

	public float _fForceF_A;



	public UILabel _UILblModeNum;



	public bool _bIsCannonUI;

	public bool _bIsSetCannon;

	public GameObject _goCannon;

	public UISprite _sprCannonOff;

	public UISprite _sprCannonOn;

	public Transform _trGrpInputDroneControl;

	public Transform _trGrpInputCannon;

	public GameObject _goBullet;

	public Transform _trBulletPos;

	public Transform _trRecoil;

	public Transform _trCam;

	/// <summary>
	/// Magazine size; 0 means unlimited, which skips all ammo counting in Update_Fire.
	/// </summary>
	public int _nBulletMax;

	public int _nCurBulletNum;

	public UILabel _lblBulletNumBtn;

	public UISprite _sprInfinity;

	public UISprite _sprOneShot;

	public UISprite _sprAutoShot;



	public bool _bIsOneShot = true;

	/// <summary>
	/// Minimum gap between shots in tenths of a second, so 10 allows one shot per 1.0 s and 3 one
	/// per 0.3 s.
	/// </summary>
	public int _nBulletInterval = 10;

	/// <summary>
	/// In one-shot mode this stays true after a shot until the cannon mapper's output drops back to
	/// 0, which blocks refiring while the trigger is held.
	/// </summary>
	public bool _bIsOnTrigger;

	public UILabel _lblBulletInterval;

	public float _fCurInterval;



	/// <summary>
	/// True applies planar forces along world axes; false applies them along the drone's own marker
	/// directions.
	/// </summary>
	public bool _bIsAbsolute = true;

	public Transform _trCaseDroneTail3;

	/// <summary>
	/// Target tilt angles; _fCurAngFB and _fCurAngLR are the smoothed values that are actually
	/// displayed.
	/// </summary>
	public float _fAngFB;

	public float _fCurAngFB;

	public float _fAngLR;

	public float _fCurAngLR;

	public Transform _trDroneInnerAbsolute;

	public Transform _trDroneInner;



	/// <summary>
	/// Length of the current gust; _fCurWindTime counts up to it, then a new gust is rolled.
	/// </summary>
	public float _fWindTime;

	public float _fCurWindTime;

	public float _fWindPower;

	/// <summary>
	/// Envelope from 0 to 1 that fades each gust in and out.
	/// </summary>
	public float _fWindPowerControl;

	public Vector3 _v3WindDir = new Vector3();

	public Vector3 _v3WindPower = new Vector3();



	void Start ()
	{
		// Parks the cannon panel 1000 units up so only the flight-control panel is visible at
		// startup; ToggleCannonUI swaps the two the same way.
		_trGrpInputCannon.localPosition = new Vector3(0, 1000, 0);
	}

	/// <summary>
	/// Moves the selection mark from the old mapper to p_Scr. p_Scr must be non-null, since its
	/// mark is enabled without a check.
	/// </summary>
	public void Select_EachControl (Each_Control_Drone p_Scr)
	{
		if(_scrCur_EachControl != null)
			_scrCur_EachControl._UISprSelectMark.enabled	= false;

		_scrCur_EachControl			= p_Scr;

		_scrCur_EachControl._UISprSelectMark.enabled		= true;
	}

	public void Unlink_Port ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl._UILblPortName.text	= "?";
		_scrCur_EachControl.Unlink();
	}

	/// <summary>
	/// Unlinks first so the mapper ends up bound only to the new port. Set_Analog takes 0..3 for
	/// LX, LY, RX, RY, and Set_Digital takes 4..11 for the button ports in the order the fields are
	/// declared.
	/// </summary>
	public void Link_A_LX ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Left X";
		_scrCur_EachControl.Set_Analog (0);
	}

	public void Link_A_LY ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Left Y";
		_scrCur_EachControl.Set_Analog (1);
	}
	
	public void Link_A_RX ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Right X";
		_scrCur_EachControl.Set_Analog (2);
	}

	public void Link_A_RY ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Right Y";
		_scrCur_EachControl.Set_Analog (3);
	}
	public void Link_D_Sh_L ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Speed";
		_scrCur_EachControl.Set_Digital (4);
	}

	public void Link_D_Sh_R ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "LED";
		_scrCur_EachControl.Set_Digital (5);
	}

	public void Link_D_Reset ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Resrt";
		_scrCur_EachControl.Set_Digital (6);
	}

	public void Link_D_Pair ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Pair";
		_scrCur_EachControl.Set_Digital (7);
	}

	public void Link_D_Trim_L ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Trim L";
		_scrCur_EachControl.Set_Digital (8);
	}

	public void Link_D_Trim_R ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Trim R";
		_scrCur_EachControl.Set_Digital (9);
	}

	public void Link_D_Trim_F ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Trim F";
		_scrCur_EachControl.Set_Digital (10);
	}

	public void Link_D_Trim_B ()
	{
		if(_scrCur_EachControl == null)
			return;

		_scrCur_EachControl.Unlink();
		_scrCur_EachControl._UILblPortName.text	= "Trim B";
		_scrCur_EachControl.Set_Digital (11);
	}




	/// <summary>
	/// Each call flips the mode. The label reads 3 for absolute mode and 1 for relative mode.
	/// </summary>
	public void ChangeControlType ()
	{
		_bIsAbsolute	= !_bIsAbsolute;
		if(_bIsAbsolute == true)
			_UILblModeNum.text	= "3";
		else
			_UILblModeNum.text	= "1";
	}

	/// <summary>
	/// Runs every frame with no start check of its own; Update_Fire and Update_Wind each apply
	/// their own gates.
	/// </summary>
	void Update ()
	{
		Update_InputData();
		Update_Fire();
		Update_Wind();
	}

	void LateUpdate ()
	{
		if(_Control_Input._bIsStart == false)
			return;

		// Runs after this frame's motion and sets the tail's world rotation to zero, so it stays
		// level however the drone is oriented.
		_trCaseDroneTail3.eulerAngles	= Vector3.zero;
	}

	void FixedUpdate ()
	{
		if(_Control_Input._bIsStart == false)
			return;

		FixedUpdate_AddForce();
	}


	/// <summary>
	/// Codron 원격 조종기에서 조이스틱 입력 값 받아오기
	/// </summary>
	private void Update_InputData ()
	{
		
		#region 아날로그 입력 코드
		// Stick channels are converted here; the button channels below are only latched.
		_nLX	= Value_Codron2Joy(_RobotConnector._LX);
		_nLY	= Value_Codron2Joy(_RobotConnector._LY);

		_nRX	= Value_Codron2Joy(_RobotConnector._RX);
		_nRY	= Value_Codron2Joy(_RobotConnector._RY);
		
		#endregion
		
		#region 조이스틱 조작 입력 코드
		if(_RobotConnector._nSh_L == 1)
		{
			_bSh_L	= true;
		}
		else if (_RobotConnector._nSh_L == 3)
		{
			_bSh_L	= false;
		}

		if(_RobotConnector._nSh_R == 1)
		{
			_bSh_R	= true;
		}
		else if (_RobotConnector._nSh_R == 3)
		{
			_bSh_R	= false;
		}

		if(_RobotConnector._nReset == 1)
		{
			_bReset	= true;
		}
		else if (_RobotConnector._nReset == 3)
		{
			_bReset	= false;
		}

		if(_RobotConnector._nPair == 1)
		{
			_bPair	= true;
		}
		else if (_RobotConnector._nPair == 3)
		{
			_bPair	= false;
		}
		
		if(_RobotConnector._nTrim_L == 1)
		{
			_bTrim_L	= true;
		}
		else if (_RobotConnector._nTrim_L == 3)
		{
			_bTrim_L	= false;
		}

		if(_RobotConnector._nTrim_R == 1)
		{
			_bTrim_R	= true;
		}
		else if (_RobotConnector._nTrim_R == 3)
		{
			_bTrim_R	= false;
		}

		if(_RobotConnector._nTrim_F == 1)
		{
			_bTrim_F	= true;
		}
		else if (_RobotConnector._nTrim_F == 3)
		{
			_bTrim_F	= false;
		}

		if(_RobotConnector._nTrim_B == 1)
		{
			_bTrim_B	= true;
		}
		else if (_RobotConnector._nTrim_B == 3)
		{
			_bTrim_B	= false;
		}

		#endregion


	}




	/// <summary>
	/// 드론에 힘 더하기
	/// </summary>
	private void FixedUpdate_AddForce ()
	{
		
		// Direction vectors come from child marker transforms, so they rotate with the drone body.
		_v3Drone_Up				= _trUp.position - _trDrone.position;
		_v3Drone_Left			= _trLeft.position - _trDrone.position;
		_v3Drone_Forward		= _trForward.position - _trDrone.position;
		

		// Each axis is the difference of two opposing mappers. For example, U at 1023 and D at 0
		// give fU = 102300; with a 0.02 s step that is a force of 2046 times the up-marker vector.
		// Yaw uses 0.5 instead of 100, so the same inputs give fY = 511.5.
		float	fU	= (_scrEachControl_U._nFinalOutValue - _scrEachControl_D._nFinalOutValue) * 100;
		float	fY	= (_scrEachControl_TR._nFinalOutValue - _scrEachControl_TL._nFinalOutValue) * 0.5f;
		float	fFB	= (_scrEachControl_F._nFinalOutValue - _scrEachControl_B._nFinalOutValue) * 100;
		float	fLR	= (_scrEachControl_L._nFinalOutValue - _scrEachControl_R._nFinalOutValue) * 100;

		_rbDrone.AddForce	(_v3Drone_Up * (fU * Time.fixedDeltaTime))	;
		_rbDrone.AddTorque	(_trDrone.up * (fY * Time.fixedDeltaTime))	;


		// Target tilt is 0.002 degrees per force unit. For example, fFB = 5000 gives a tilt of 10
		// degrees.
		_fAngFB					= fFB * 0.002f;
		_fAngLR					= fLR * 0.002f;
		
		// Exponential approach to the target: each step closes fixedDeltaTime*10 of the gap. With
		// a 0.02 s step, a target of 10 from 0 gives 2, then 3.6, then 4.88.
		_fCurAngFB				+= (_fAngFB - _fCurAngFB) * Time.fixedDeltaTime * 10;		// Absolute Mode 기울기 보정
		_fCurAngLR				+= (_fAngLR - _fCurAngLR) * Time.fixedDeltaTime * 10;		

		// Absolute mode pushes along world forward and left at one tenth strength. One inner
		// transform gets the drone's yaw subtracted and the other gets it added, so the displayed
		// tilt goes with the world-axis forces.
		if(_bIsAbsolute == true)
		{
			_rbDrone.AddForce	(Vector3.forward	* 0.1f * (fFB * Time.fixedDeltaTime))			;
			_rbDrone.AddForce	(Vector3.left		* 0.1f * (fLR * Time.fixedDeltaTime))			;


			_trDroneInnerAbsolute.localEulerAngles	= new Vector3(_fCurAngFB, - _trDrone.localEulerAngles.y, _fCurAngLR);
			_trDroneInner.localEulerAngles			= new Vector3(0, _trDrone.localEulerAngles.y, 0);
		}
		else
		{
			// Relative mode pushes along the body markers at full strength, and only the inner
			// mesh tilts.
			_rbDrone.AddForce	(_v3Drone_Forward	* (fFB * Time.fixedDeltaTime))	;
			_rbDrone.AddForce	(_v3Drone_Left		* (fLR * Time.fixedDeltaTime))	;

			_trDroneInnerAbsolute.localEulerAngles	= new Vector3(0, 0, 0);
			_trDroneInner.localEulerAngles			= new Vector3(_fCurAngFB, 0, _fCurAngLR);
		}


		// Wind is applied as a raw force each physics step, not scaled by fixedDeltaTime.
		_rbDrone.AddForce	(_v3WindPower);

	}

	public void Update_Wind ()
	{
		if(_Control_Input._bIsStart == false)
			return;


		// Both timers start at 0, so the first call after start rolls a gust at once: strength
		// 0–0.5, duration 10–40 s, and a random unit direction.
		if(_fCurWindTime >= _fWindTime)
		{
			_fWindPower		= Random.Range(0f, 0.5f);
			_fWindTime		= Random.Range(10f, 40f);
			_fCurWindTime	= 0;
			_v3WindDir		= new Vector3 (Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(-1f,1f));
			_v3WindDir		= _v3WindDir.normalized;

		}

		_fCurWindTime		+= Time.deltaTime;
		// The envelope ramps up over the first 5 s and down over the last 5 s. For a 20 s gust it
		// is 0.4 at 2 s, 1 at 10 s and 0.6 at 17 s; the 10 s minimum duration keeps the two ramps
		// from overlapping.
		if(_fCurWindTime < 5)
			_fWindPowerControl	= _fCurWindTime * 0.2f;
		else if(_fCurWindTime > _fWindTime - 5)
			_fWindPowerControl	= (_fWindTime - _fCurWindTime) * 0.2f;
		else
			_fWindPowerControl	= 1;

		_v3WindPower			= _v3WindDir * _fWindPower * _fWindPowerControl;
	}




	/// <summary>
	/// Only one input panel is visible at a time; the hidden one is moved 1000 units up.
	/// </summary>
	public void ToggleCannonUI ()
	{
		_bIsCannonUI	= !_bIsCannonUI;

		_sprCannonOff.enabled	= !_bIsCannonUI;
		_sprCannonOn.enabled	= _bIsCannonUI;

		if(_bIsCannonUI == true)
		{

			_trGrpInputDroneControl.localPosition	= new Vector3(0, 1000, 0);
			_trGrpInputCannon.localPosition			= new Vector3(0, 000, 0);
		}
		else
		{
			_trGrpInputDroneControl.localPosition	= new Vector3(0, 000, 0);
			_trGrpInputCannon.localPosition			= new Vector3(0, 1000, 0);
		}
	}


	public void SetCannon ()
	{
		// The cannon model and the _bIsSetCannon flag follow whether the cannon mapper currently
		// has an input linked.
		_goCannon.SetActive(_scrEachControl_Cannon._bIsInput);
		_bIsSetCannon	= _scrEachControl_Cannon._bIsInput;
	}

	public void SetBulletMax ()
	{
		// Steps through 0,1..5,10,20..50,100..500 and then wraps back to 0 (unlimited). A value
		// not on the list stays as it is, but the refill below still runs.
		switch (_nBulletMax)
		{
		case 0:		_nBulletMax = 1;	break;
		case 1:		_nBulletMax = 2;	break;
		case 2:		_nBulletMax = 3;	break;
		case 3:		_nBulletMax = 4;	break;
		case 4:		_nBulletMax = 5;	break;
		case 5:		_nBulletMax = 10;	break;
		case 10:	_nBulletMax = 20;	break;
		case 20:	_nBulletMax = 30;	break;
		case 30:	_nBulletMax = 40;	break;
		case 40:	_nBulletMax = 50;	break;
		case 50:	_nBulletMax = 100;	break;
		case 100:	_nBulletMax = 200;	break;
		case 200:	_nBulletMax = 300;	break;
		case 300:	_nBulletMax = 400;	break;
		case 400:	_nBulletMax = 500;	break;

		case 500:	_nBulletMax = 0;	break;
		}

		SetBulletMax_NextStep();
	}

	public void SetBulletMax_NextStep ()
	{
		// ReloadBullet returns early for unlimited magazines or game state 0, but the count is
		// then set to the maximum here anyway.
		ReloadBullet();

		_nCurBulletNum		= _nBulletMax;
		ShowBullets ();

		// Unlimited magazines show an infinity icon instead of a number.
		if(_nBulletMax == 0)
		{
			_lblBulletNumBtn.text	= "";
			_sprInfinity.enabled	= true;
		}
		else
		{

			_lblBulletNumBtn.text	= _nBulletMax.ToString();
			_sprInfinity.enabled	= false;
		}
	}

	public void ChangeShotMode ()
	{
		_bIsOneShot	= !_bIsOneShot;
		
		_sprOneShot.enabled		= _bIsOneShot;
		_sprAutoShot.enabled	= !_bIsOneShot;

		// Clears the one-shot latch so a mode switch cannot leave firing blocked.
		_bIsOnTrigger			= false;
	}

	public void ChangeInterval ()
	{
		// Counts down from 10 to 1, then wraps to 9, so 10 is reachable only as the starting
		// value.
		switch (_nBulletInterval)
		{
		case 10:	_nBulletInterval	= 9;	break;
		case 9:		_nBulletInterval	= 8;	break;
		case 8:		_nBulletInterval	= 7;	break;
		case 7:		_nBulletInterval	= 6;	break;
		case 6:		_nBulletInterval	= 5;	break;
		case 5:		_nBulletInterval	= 4;	break;
		case 4:		_nBulletInterval	= 3;	break;
		case 3:		_nBulletInterval	= 2;	break;
		case 2:		_nBulletInterval	= 1;	break;

		case 1:		_nBulletInterval	= 9;	break;
		}

		ChangeInterval_NextStep();
	}

	public void ChangeInterval_NextStep ()
	{
		_lblBulletInterval.text	= _nBulletInterval.ToString();
	}



	
	public void Update_Fire ()
	{
		if(_Control_Input._bIsDrone == false)
			return;

		// The interval timer keeps running before start, so the first shot after start is not
		// delayed.
		_fCurInterval	+= Time.deltaTime;

		// The latch release sits above the start and input gates so that letting go of the trigger
		// is always seen.
		if(_bIsOneShot == true && _scrEachControl_Cannon._nFinalOutValue == 0)
			_bIsOnTrigger	= false;


		if(_Control_Input._bIsStart == false)
			return;

		if(_scrEachControl_Cannon._bIsInput == false)
			return;

		if(_bIsOnTrigger == true)
			return;
		if(_fCurInterval < _nBulletInterval * 0.1f)
			return;
		if(_scrEachControl_Cannon._nFinalOutValue == 0)
			return;


		_bIsOnTrigger	= true;
		_fCurInterval	= 0;

		// Auto mode clears the latch straight away, so a held trigger fires once every interval.
		if(_bIsOneShot == false)
			_bIsOnTrigger	= false;


		// With a limited magazine and no rounds left, the latch and timer have already been reset,
		// so a held trigger in one-shot mode still needs a release before it can try again.
		if(_nBulletMax > 0)
		{
			if(_nCurBulletNum <= 0)
				return;
			else
			{
				_nCurBulletNum	-= 1;
				ShowBullets();
			}
		}



		// The bullet is parented to the drone's parent rather than to the drone, so it does not
		// move with the drone. Its scale is reset after parenting to counter the parent's scale.
		GameObject	goObj		= Instantiate (_goBullet);
		goObj.transform.position		= _trBulletPos.position;
		goObj.transform.eulerAngles		= _trBulletPos.eulerAngles;
		goObj.transform.parent			= _trDrone.parent;
		goObj.transform.localScale		= Vector3.one;
		Each_Bullet	scrBullet			= goObj.GetComponent<Each_Bullet>();
		if(scrBullet != null)
		{
			scrBullet._Control_Input	= _Control_Input;
			scrBullet._LookTarget		= _trCam;
		}
		Rigidbody	rb					= goObj.GetComponent<Rigidbody>();
		if(rb != null)
		{
			// Pushes the bullet along its own forward axis, which was copied from _trBulletPos.
			rb.AddRelativeForce(Vector3.forward * 5000);
		}


		// Recoil Control
		_rbDrone.AddForce((_trBulletPos.position - _trRecoil.position) * 300);
	}

	/// <summary>
	/// Refills to the maximum unless the magazine is unlimited or the game state is 0.
	/// </summary>
	public void ReloadBullet ()
	{
		if(_nBulletMax == 0)
			return;

		if(_Control_Input._nCurGameState == 0)
			return;


		_nCurBulletNum	= _nBulletMax;
		ShowBullets();
	}


	public void ShowBullets ()
	{
		_Control_Input._lblBulletNum.text	= _nCurBulletNum.ToString();
	}






	public void AutoSetting ()
	{

		// Up
		_scrEachControl_U._UILblPortName.text	= "Left Y";
		// Each opposing pair shares one analog axis, with exactly one side reversed, so pushing
		// the stick one way drives one side and the other way drives the opposite side. The
		// reverse check toggles only when needed, so running AutoSetting twice gives the same
		// result.
		_scrEachControl_U.Set_Analog (1);
		if(_scrEachControl_U._bIsReverse == true)
			_scrEachControl_U.Toggle_InputValue();
		_scrEachControl_U._bUseDigital			= false;
		_scrEachControl_U.Change_Analog ();
		_scrEachControl_U._UISlUp.value			= 0.55f;
		_scrEachControl_U._UISlDown.value		= 1;
		_scrEachControl_U._nPower				= 2;
		_scrEachControl_U.Change_Power ();


		// Down
		_scrEachControl_D._UILblPortName.text	= "Left Y";
		_scrEachControl_D.Set_Analog (1);
		if(_scrEachControl_D._bIsReverse == false)
			_scrEachControl_D.Toggle_InputValue();
		_scrEachControl_D._bUseDigital			= false;
		_scrEachControl_D.Change_Analog ();
		_scrEachControl_D._UISlUp.value			= 0.55f;
		_scrEachControl_D._UISlDown.value		= 1;
		_scrEachControl_D._nPower				= 2;
		_scrEachControl_D.Change_Power ();


		// Turn Left
		_scrEachControl_TL._UILblPortName.text	= "Left X";
		_scrEachControl_TL.Set_Analog(0);
		if(_scrEachControl_TL._bIsReverse == false)
			_scrEachControl_TL.Toggle_InputValue();
		_scrEachControl_TL._bUseDigital			= false;
		_scrEachControl_TL.Change_Analog ();
		_scrEachControl_TL._UISlUp.value		= 0.55f;
		_scrEachControl_TL._UISlDown.value		= 1;
		_scrEachControl_TL._nPower				= 2;
		_scrEachControl_TL.Change_Power ();


		// Turn Right
		_scrEachControl_TR._UILblPortName.text	= "Left X";
		_scrEachControl_TR.Set_Analog(0);
		if(_scrEachControl_TR._bIsReverse == true)
			_scrEachControl_TR.Toggle_InputValue();
		_scrEachControl_TR._bUseDigital			= false;
		_scrEachControl_TR.Change_Analog ();
		_scrEachControl_TR._UISlUp.value		= 0.55f;
		_scrEachControl_TR._UISlDown.value		= 1;
		_scrEachControl_TR._nPower				= 2;
		_scrEachControl_TR.Change_Power ();


		// Forward
		_scrEachControl_F._UILblPortName.text	= "Right Y";
		_scrEachControl_F.Set_Analog (3);
		if(_scrEachControl_F._bIsReverse == true)
			_scrEachControl_F.Toggle_InputValue();
		_scrEachControl_F._bUseDigital			= false;
		_scrEachControl_F.Change_Analog ();
		_scrEachControl_F._UISlUp.value			= 0.55f;
		_scrEachControl_F._UISlDown.value		= 1;
		_scrEachControl_F._nPower				= 2;
		_scrEachControl_F.Change_Power ();


		// Back
		_scrEachControl_B._UILblPortName.text	= "Right Y";
		_scrEachControl_B.Set_Analog (3);
		if(_scrEachControl_B._bIsReverse == false)
			_scrEachControl_B.Toggle_InputValue();
		_scrEachControl_B._bUseDigital			= false;
		_scrEachControl_B.Change_Analog ();
		_scrEachControl_B._UISlUp.value			= 0.55f;
		_scrEachControl_B._UISlDown.value		= 1;
		_scrEachControl_B._nPower				= 2;
		_scrEachControl_B.Change_Power ();


		// Left
		_scrEachControl_L._UILblPortName.text	= "Right X";
		_scrEachControl_L.Set_Analog (2);
		if(_scrEachControl_L._bIsReverse == false)
			_scrEachControl_L.Toggle_InputValue();
		_scrEachControl_L._bUseDigital			= false;
		_scrEachControl_L.Change_Analog ();
		_scrEachControl_L._UISlUp.value			= 0.55f;
		_scrEachControl_L._UISlDown.value		= 1;
		_scrEachControl_L._nPower				= 2;
		_scrEachControl_L.Change_Power ();


		// Right
		_scrEachControl_R._UILblPortName.text	= "Right X";
		_scrEachControl_R.Set_Analog (2);
		if(_scrEachControl_R._bIsReverse == true)
			_scrEachControl_R.Toggle_InputValue();
		_scrEachControl_R._bUseDigital			= false;
		_scrEachControl_R.Change_Analog ();
		_scrEachControl_R._UISlUp.value			= 0.55f;
		_scrEachControl_R._UISlDown.value		= 1;
		_scrEachControl_R._nPower				= 2;
		_scrEachControl_R.Change_Power ();


		// ChangeControlType flips the flag, so setting it true first leaves the drone in relative
		// mode with label 1.
		_bIsAbsolute							= true;
		ChangeControlType();
	}

	public void AllClear ()
	{
		// Only the eight flight mappers are unlinked; the cannon mapper keeps its link.
		_scrEachControl_U.Unlink();
		_scrEachControl_D.Unlink();
		_scrEachControl_TL.Unlink();
		_scrEachControl_TR.Unlink();
		_scrEachControl_F.Unlink();
		_scrEachControl_B.Unlink();
		_scrEachControl_L.Unlink();
		_scrEachControl_R.Unlink();

		// The flip inside ChangeControlType leaves absolute mode on, with label 3.
		_bIsAbsolute = false;
		ChangeControlType();
	}

	/// <summary>
	/// Reads a raw byte as signed and scales it: 255 becomes -1, giving round(99*5.115) = 506; 100
	/// gives 1023 and 156 (that is, -100) gives 0.
	/// </summary>
	private int Value_Codron2Joy (int p_Joy)
	{

		if(p_Joy > 100)
		{
			p_Joy	= p_Joy - 256;
		}


		return (int)Mathf.Round ((p_Joy + 100) * 5.115f);
	} 
}
