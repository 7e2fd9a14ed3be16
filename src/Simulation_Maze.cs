/*
 * Drives a cube through a maze from three sensors (left, middle, right). Their hit flags are
 * combined into one of eight states, and each state selects a user-chosen command from an
 * eight-slot table. Each frame, Update runs in a fixed order: it counts the timer down, refreshes
 * and caches the sensor flags, derives the state, moves the state bar and makes the camera follow.
 * FixedUpdate reads the state and turns its command into forward motion and yaw. The public
 * methods are UI callbacks (command buttons, sliders, start/stop, reset) that edit the shared
 * fields these loops consume, and the countdown stops the run when it reaches zero.
 */
using UnityEngine;

public class Simulation_Maze : MonoBehaviour
{
	public UICamera _UICamera;
	
	/// <summary>
	/// One command per sensor state, indexed by _nState - 1, so states 1..8 use slots 0..7. Each
	/// slot starts at the enum's default value until a command button cycles it.
	/// </summary>
	EDirection[] _eSen = new EDirection[8]; 
	public UISprite _UISpr1;
	public UISprite _UISpr2;
	public UISprite _UISpr3;
	public UISprite _UISpr4;
	public UISprite _UISpr5;
	public UISprite _UISpr6;
	public UISprite _UISpr7;
	public UISprite _UISpr8;
	
	public UILabel _UILblAng1;
	public UILabel _UILblAng2;
	public UILabel _UILblAng3;
	public UILabel _UILblAng4;
	public UILabel _UILblAng5;
	public UILabel _UILblAng6;
	public UILabel _UILblAng7;
	public UILabel _UILblAng8;
	public Transform _trLblAng1;
	public Transform _trLblAng2;
	public Transform _trLblAng3;
	public Transform _trLblAng4;
	public Transform _trLblAng5;
	public Transform _trLblAng6;
	public Transform _trLblAng7;
	public Transform _trLblAng8;
	
	/// <summary>
	/// Current sensor state, 1..8, rebuilt every frame by Update_CheckState. _nStateOld is the
	/// state last drawn on the bar; setting it to 0 forces a redraw because _nState is never 0.
	/// </summary>
	int _nState = 1;
	public int _nStateOld = 1;
	
	public UILabel _lblTimer;
	public UILabel _lblPoint;
	public int _nPoint = 0;
	
	public UISlider _scrTimer;
	public UILabel _lblSliderTimer;
	public int _nTimer;
	/// <summary>
	/// Seconds remaining in the run; ChangeTimer fills it with whole minutes times 60.
	/// </summary>
	public float _fTimer = 0;
	string _strTimer_M;
	string _strTimer_S;
	string _strTimer_C;
	
	public UISlider _scrSpeed;
	public UILabel _lblSliderSpeed;
	
	public Transform _trSenL;
	public Transform _trSenM;
	public Transform _trSenR;
	public UISlider _scrSliderL;
	public UISlider _scrSliderM;
	public UISlider _scrSliderR;
	public UILabel _lblSliderL;
	public UILabel _lblSliderM;
	public UILabel _lblSliderR;
	public MeshRenderer _mrenL;
	public MeshRenderer _mrenM;
	public MeshRenderer _mrenR;
	public Material _matGreen;
	public Material _matRed;
	public EachIR _scrSenL;
	public EachIR _scrSenM;
	public EachIR _scrSenR;
	/// <summary>
	/// Cached sensor flags. Update_Check_IR copies them from the sensors, and Update_CheckState
	/// reads only these copies, so it must run after Update_Check_IR in the same frame.
	/// </summary>
	public bool _nIsHitOld_L = false;
	public bool _nIsHitOld_M = false;
	public bool _nIsHitOld_R = false;
	
	public bool _bIsStart;
	public UISprite _UISprStartIcon;
	public Material _matMazeBottom;
	public BoxCollider _BoxCollider;
	
	public Transform _trCurBar;
	public Transform _trCube;
	public CharacterController _ccCube;
	public Transform _trMovePoint;
	public float _fRotationSpeed = 1f;
	/// <summary>
	/// Requested yaw change for the current command, in degrees. For continuous turns (±1000) only
	/// its sign is used, because no target is ever reached.
	/// </summary>
	public float _fRotation;
	/// <summary>
	/// Current yaw in degrees, applied to the cube every physics step; it is never wrapped, so it
	/// can grow past 360.
	/// </summary>
	public float _fCurRotation;
	/// <summary>
	/// Target yaw for a fixed-angle turn, equal to _fCurRotation + _fRotation when the command was
	/// read.
	/// </summary>
	public float _fFinalRotation;
	/// <summary>
	/// True while a fixed-angle turn is in progress; while set, the command table is not re-read
	/// and the state bar is not moved.
	/// </summary>
	public bool _bIsRotation;
	public float _fSpeed = 1f;
	public TrailRenderer _TrailRenderer;
	
	public Transform _trCamera;
	
	//GoPoint
	public GameObject[] _goPointBall = new GameObject[100];
	
	// Use this for initialization
	void Start ()
	{
		// With ChangeTimer's formula, 0.3 gives floor(2.7) + 1 = 3 minutes. A speed of 0 gives
		// _fSpeed (0 + 0.3) * 3 = 0.9 and a speed label of 1.
		_scrTimer.value = 0.3f;
		_scrSpeed.value = 0;
		
		// With the SensorLength formula, 0.55 gives floor((0.2 + 0.44) * 10) = 6, a sensor z-scale
		// of 0.6.
		_scrSliderL.value = 0.55f;
		_scrSliderM.value = 0.55f;
		_scrSliderR.value = 0.55f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The order matters: sensor flags are cached before the state is derived, and the state is
		// derived before the bar reads it.
		Update_Timer();
		Update_Check_IR();
		Update_CheckState();
		Update_ShowStateUI();
		Update_Camera();
	}
	
	void FixedUpdate ()
	{
		FixedUpdate_Move();
	}
	
	void Update_Timer()
	{
		// The countdown runs only while a run is active.
		if(!_bIsStart) return;
		
		_fTimer -= Time.deltaTime;
		if( _fTimer <= 0 )
		{
			// _bIsStart is true here, so Start_Stop turns the run off; ChangeTimer then reloads
			// the full time from the slider.
			Start_Stop();
			ChangeTimer();
			return;
		}
		
		// For example, 125.5 s gives minutes floor(125.5 / 60) = 2, seconds floor(125.5 - 120) = 5
		// and hundredths (int)(0.5 * 100) = 50, shown as "02:05.50".
		_strTimer_M = string.Format("{0:d2}", (int)Mathf.Floor( _fTimer / 60 ) );
		_strTimer_S = string.Format("{0:d2}", (int)Mathf.Floor( _fTimer - (Mathf.Floor( _fTimer / 60 ) * 60) ) );
		_strTimer_C = string.Format("{0:d2}", (int)((_fTimer - Mathf.Floor(_fTimer)) * 100) );
		
		_lblTimer.text = _strTimer_M + ":" + _strTimer_S + "." + _strTimer_C;
	}
	
	void Update_Check_IR()
	{
		// The material is swapped only when a flag changes, and the new flag is then cached for
		// the next comparison.
		if( _nIsHitOld_L != _scrSenL._bIsHit )
		{
			if( _scrSenL._bIsHit ) _mrenL.material = _matRed;
			else _mrenL.material = _matGreen;
			
			_nIsHitOld_L = _scrSenL._bIsHit;
		}

		if( _nIsHitOld_M != _scrSenM._bIsHit )
		{
			if( _scrSenM._bIsHit ) _mrenM.material = _matRed;
			else _mrenM.material = _matGreen;
			
			_nIsHitOld_M = _scrSenM._bIsHit;
		}

		if( _nIsHitOld_R != _scrSenR._bIsHit )
		{
			if( _scrSenR._bIsHit ) _mrenR.material = _matRed;
			else _mrenR.material = _matGreen;
			
			_nIsHitOld_R = _scrSenR._bIsHit;
		}
	}
	
	void Update_CheckState()
	{
		// The states map as follows: 1 is no hits, 2 is middle only, 3 left only, 4 right only, 5
		// left and middle, 6 middle and right, 7 left and right, 8 all three. The eight branches
		// cover every combination, so _nState always ends up in 1..8.
		if( !_nIsHitOld_L && !_nIsHitOld_M && !_nIsHitOld_R ) // 1
		{
			_nState = 1;
		}
		else if(!_nIsHitOld_L && _nIsHitOld_M && !_nIsHitOld_R ) // 2
		{
			_nState = 2;
		}
		else if( _nIsHitOld_L && !_nIsHitOld_M && !_nIsHitOld_R ) // 3
		{
			_nState = 3;
		}
		else if( !_nIsHitOld_L && !_nIsHitOld_M && _nIsHitOld_R ) // 4
		{
			_nState = 4;
		}
		else if( _nIsHitOld_L && _nIsHitOld_M && !_nIsHitOld_R ) // 5
		{
			_nState = 5;
		}
		else if( !_nIsHitOld_L && _nIsHitOld_M && _nIsHitOld_R ) // 6
		{
			_nState = 6;
		}
		else if( _nIsHitOld_L && !_nIsHitOld_M && _nIsHitOld_R ) // 7
		{
			_nState = 7;
		}
		else if( _nIsHitOld_L && _nIsHitOld_M && _nIsHitOld_R ) // 8
		{
			_nState = 8;
		}
	}
	
	void Update_ShowStateUI()
	{
		// The bar moves only when the state changes, and not during a fixed-angle turn. The state
		// that holds once the turn ends is drawn then.
		if( _nStateOld == _nState )
		{
			return;
		}
		if( _bIsRotation )
		{
			return;
		}
		_nStateOld = _nState;
		
		// x = -315 + 70 * state, so state 1 sits at -245 and state 8 at 245, spaced 70 apart.
		_trCurBar.localPosition = new Vector3( -315 + (70) * _nState, 105, 0 );
	}
	
	void FixedUpdate_Move()
	{
		if(!_bIsStart)
		{
			return;
		}
		
		// A new command is taken only between fixed-angle turns; a locked turn runs to its target
		// before the sensors steer again.
		if( !_bIsRotation )
		{
			// The command comes from the slot for the current state, so state 3 (left only) uses
			// _eSen[2].
			switch( _eSen[_nState-1] )
			{
				case EDirection.FORWARD:
					// A 0.5 forward offset on the move point makes the cube drive toward it. Turn
					// commands set the offset to zero, which removes that forward pull.
					_trMovePoint.localPosition = new Vector3( 0, 0, 0.5f );
					_fRotation = 0;
				    _fRotationSpeed = 1f;
					break;
				case EDirection.LEFT:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0.5f );
					// _bIsRotation stays false here, so this is a continuous left turn while
					// advancing, at half turn rate. LEFTTURN turns at full rate with no forward
					// offset.
					_fRotation = -1000;
					_fRotationSpeed = 0.5f;
					break;
				 case EDirection.LEFTTURN:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation = -1000;
					_fRotationSpeed = 1f;
					break;
				case EDirection.LEFTTURN30:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation = -30;
				    _fRotationSpeed = 1f;
					// Fixed-angle turns set _bIsRotation, which locks the cube into this turn
					// until _fCurRotation reaches _fFinalRotation.
					_bIsRotation = true;
					break;  
				 case EDirection.LEFTTURN60:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation = -60;
				    _fRotationSpeed = 1f;
					_bIsRotation = true;
					break;
				  case EDirection.LEFTTURN90:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation = -90;
				    _fRotationSpeed = 1f;
					_bIsRotation = true;
					break;
				 case EDirection.LEFTTURN120:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation = -120;
				    _fRotationSpeed = 1f;
					_bIsRotation = true;
					break;
				  case EDirection.LEFTTURN150:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation = -150;
				    _fRotationSpeed = 1f;
					_bIsRotation = true;
					break;
				  case EDirection.LEFTTURN180:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation = -180;
				    _fRotationSpeed = 1f;
					_bIsRotation = true;
					break;
				case EDirection.RIGHT:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0.5f );
					_fRotation =  1000;
					_fRotationSpeed = 0.5f;
					break;
				 case EDirection.RIGHTTURN:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation = 1000;
					_fRotationSpeed = 1f;
					break;
				case EDirection.RIGHTTURN30:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation =  30;
					_fRotationSpeed = 1f;
					_bIsRotation = true;
					break;  
				 case EDirection.RIGHTTURN60:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation =  60;
					_fRotationSpeed = 1f;
					_bIsRotation = true;
					break;
				  case EDirection.RIGHTTURN90:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation =  90;
					_fRotationSpeed = 1f;
					_bIsRotation = true;
					break;
				 case EDirection.RIGHTTURN120:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation =  120;
					_fRotationSpeed = 1f;
					_bIsRotation = true;
					break;
				  case EDirection.RIGHTTURN150:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation =  150;
					_fRotationSpeed = 1f;
					_bIsRotation = true;
					break;
				  case EDirection.RIGHTTURN180:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0 );
					_fRotation =  180;
					_fRotationSpeed = 1f;
					_bIsRotation = true;
					break;
				// Any other value drives straight with no rotation and leaves _fRotationSpeed as
				// it was.
				default:
					_trMovePoint.localPosition = new Vector3( 0, 0, 0.5f );
					_fRotation = 0;
					break;
			}
			
			// The target is relative to the current yaw; for example, a yaw of 90 with LEFTTURN90
			// gives a target of 0.
			_fFinalRotation = _fCurRotation + _fRotation;
		}
		
		// The cube moves along the gap to the move point, scaled by step time * 10 * speed. For
		// example, a 0.5 gap with a 0.02 s step and speed 0.9 moves 0.09 units per step.
		_ccCube.Move( (_trMovePoint.position - _trCube.position) * Time.fixedDeltaTime * 10 * _fSpeed );
		
		
		if( _bIsRotation )
		{
			if( _fRotation > 0 )
			{
				// Fixed turns run at 200 degrees per second times _fSpeed and ignore
				// _fRotationSpeed. At speed 0.9, a 90-degree turn takes 90 / 180 = 0.5 s.
				_fCurRotation += Time.fixedDeltaTime * 200 * _fSpeed;
			}
			else if( _fRotation < 0 )
			{
				_fCurRotation -= Time.fixedDeltaTime * 200 * _fSpeed;
			}
			
			// The overshoot from the last step is removed by snapping to the target, which also
			// releases the lock.
			if( _fRotation > 0 && _fCurRotation >= _fFinalRotation )
			{
				_fCurRotation = _fFinalRotation;
				_bIsRotation = false;
			}
			if( _fRotation < 0 && _fCurRotation <= _fFinalRotation )
			{
				_fCurRotation = _fFinalRotation;
				_bIsRotation = false;
			}
		}
		else
		{
			if( _fRotation > 0 )
			{
				// Continuous turns also scale by _fRotationSpeed, so LEFT and RIGHT turn at half
				// the rate of LEFTTURN and RIGHTTURN.
				_fCurRotation += Time.fixedDeltaTime * 200 * _fSpeed * _fRotationSpeed;
			}
			else if( _fRotation < 0 )
			{
				_fCurRotation -= Time.fixedDeltaTime * 200 * _fSpeed * _fRotationSpeed;
			}
		}
		
		_trCube.localEulerAngles = new Vector3( 0, _fCurRotation, 0 );
		
		// Height is forced to -1000 after every move, which discards any vertical motion from the
		// CharacterController and matches the height GameReset uses.
		_trCube.localPosition = new Vector3( _trCube.localPosition.x, -1000, _trCube.localPosition.z );
	}

	void Update_Camera()
	{
		// x and z close deltaTime * 2 of the gap each frame (about 3% at 60 fps), while y snaps to
		// the cube at once.
		_trCamera.localPosition = new Vector3( _trCamera.localPosition.x + (_trCube.localPosition.x - _trCamera.localPosition.x) * Time.deltaTime * 2, 
			                                   _trCube.localPosition.y, 
											   _trCamera.localPosition.z + (_trCube.localPosition.z - _trCamera.localPosition.z) * Time.deltaTime * 2  );
	}
	
	/// <summary>
	/// Touch ID -1 (left click) steps this slot forward through ChangeCommand, and -2 (right click)
	/// steps it backward. Any other ID leaves the command unchanged and only refreshes its icon.
	/// ChangeCommand_2 to _8 do the same for slots 1..7.
	/// </summary>
	public void ChangeCommand_1()
	{
		if( UICamera.currentTouchID == -1 )
 		{
			_eSen[0] = ChangeCommand( _eSen[0] );
		}
		else if( UICamera.currentTouchID == -2 )
		{
			_eSen[0] = ChangeCommand_R( _eSen[0] );
		}
		
		_UISpr1.spriteName = ChangeCommandIcon( _eSen[0], _trLblAng1, _UILblAng1 );
	}
	public void ChangeCommand_2()
	{
		if( UICamera.currentTouchID == -1 )
		{
			_eSen[1] = ChangeCommand( _eSen[1] );
		}
		else if( UICamera.currentTouchID == -2 )
		{
			_eSen[1] = ChangeCommand_R( _eSen[1] );
		}
		
		_UISpr2.spriteName = ChangeCommandIcon( _eSen[1], _trLblAng2, _UILblAng2 );
	}
	public void ChangeCommand_3()
	{
		if( UICamera.currentTouchID == -1 )
		{
			_eSen[2] = ChangeCommand( _eSen[2] );
		}
		else if( UICamera.currentTouchID == -2 )
		{
			_eSen[2] = ChangeCommand_R( _eSen[2] );
		}
		
		_UISpr3.spriteName = ChangeCommandIcon( _eSen[2], _trLblAng3, _UILblAng3 );
	}
	public void ChangeCommand_4()
	{
		if( UICamera.currentTouchID == -1 )
		{
			_eSen[3] = ChangeCommand( _eSen[3] );
		}
		else if( UICamera.currentTouchID == -2 )
		{
			_eSen[3] = ChangeCommand_R( _eSen[3] );
		}
		
		_UISpr4.spriteName = ChangeCommandIcon( _eSen[3], _trLblAng4, _UILblAng4 );
	}
	public void ChangeCommand_5()
	{
		if( UICamera.currentTouchID == -1 )
		{
			_eSen[4] = ChangeCommand( _eSen[4] );
		}
		else if( UICamera.currentTouchID == -2 )
		{
			_eSen[4] = ChangeCommand_R( _eSen[4] );
		}
		
		_UISpr5.spriteName = ChangeCommandIcon( _eSen[4], _trLblAng5, _UILblAng5 );
	}
	public void ChangeCommand_6()
	{
		if( UICamera.currentTouchID == -1 )
		{
			_eSen[5] = ChangeCommand( _eSen[5] );
		}
		else if( UICamera.currentTouchID == -2 )
		{
			_eSen[5] = ChangeCommand_R( _eSen[5] );
		}
		
		_UISpr6.spriteName = ChangeCommandIcon( _eSen[5], _trLblAng6, _UILblAng6 );
	}
	public void ChangeCommand_7()
	{
		if( UICamera.currentTouchID == -1 )
		{
			_eSen[6] = ChangeCommand( _eSen[6] );
		}
		else if( UICamera.currentTouchID == -2 )
		{
			_eSen[6] = ChangeCommand_R( _eSen[6] );
		}
		
		_UISpr7.spriteName = ChangeCommandIcon( _eSen[6], _trLblAng7, _UILblAng7 );
	}
	public void ChangeCommand_8()
	{
		if( UICamera.currentTouchID == -1 )
		{
			_eSen[7] = ChangeCommand( _eSen[7] );
		}
		else if( UICamera.currentTouchID == -2 )
		{
			_eSen[7] = ChangeCommand_R( _eSen[7] );
		}
		
		_UISpr8.spriteName = ChangeCommandIcon( _eSen[7], _trLblAng8, _UILblAng8 );
	}
	
	/// <summary>
	/// The forward cycle has 17 commands: FORWARD, LEFT, LEFTTURN, LEFTTURN30..180,
	/// RIGHTTURN180..30, RIGHTTURN, RIGHT, then back to FORWARD. Any unmatched value returns
	/// FORWARD.
	/// </summary>
	EDirection ChangeCommand( EDirection p_Direction )
	{
		if( p_Direction == EDirection.FORWARD )
		{
			return EDirection.LEFT;
		}
		
		if( p_Direction == EDirection.LEFT )
		{
			return EDirection.LEFTTURN;
		}
		
		if( p_Direction == EDirection.LEFTTURN )
		{
		    return EDirection.LEFTTURN30;
		}
		
		if( p_Direction == EDirection.LEFTTURN30 )
		{
			return EDirection.LEFTTURN60;
		}
		
		if( p_Direction == EDirection.LEFTTURN60 )
		{
			return EDirection.LEFTTURN90;
		}
		
		if( p_Direction == EDirection.LEFTTURN90 )
		{
			return EDirection.LEFTTURN120;
		}
		
		if( p_Direction == EDirection.LEFTTURN120 )
		{
			return EDirection.LEFTTURN150;   
		}
		
		if( p_Direction == EDirection.LEFTTURN150 )
		{
			return EDirection.LEFTTURN180;   
		}
		
		if( p_Direction == EDirection.LEFTTURN180 )
		{
			return EDirection.RIGHTTURN180;   
		}
		
		if( p_Direction == EDirection.RIGHTTURN180 )
		{
			return EDirection.RIGHTTURN150;
		}
		
		if( p_Direction == EDirection.RIGHTTURN150 )
		{
			return EDirection.RIGHTTURN120;
		}
		
		if( p_Direction == EDirection.RIGHTTURN120 )
		{
			return EDirection.RIGHTTURN90;
		}
		
		if( p_Direction == EDirection.RIGHTTURN90 )
		{
			return EDirection.RIGHTTURN60;
		}
		
		if( p_Direction == EDirection.RIGHTTURN60 )
		{
			return EDirection.RIGHTTURN30;
		}
		
		if( p_Direction == EDirection.RIGHTTURN30 )
		{
			return EDirection.RIGHTTURN;
		}
		
		if( p_Direction == EDirection.RIGHTTURN )
		{
			return EDirection.RIGHT;
		}
		
		if( p_Direction == EDirection.RIGHT )
		{
			return EDirection.FORWARD;
		}
		
		return EDirection.FORWARD;
	}
	
	/// <summary>
	/// This is the exact reverse of ChangeCommand's cycle, so a right click undoes a left click;
	/// for example, FORWARD goes to RIGHT and RIGHTTURN180 goes to LEFTTURN180.
	/// </summary>
	EDirection ChangeCommand_R( EDirection p_Direction )
	{
		if( p_Direction == EDirection.RIGHT )
		{
			return EDirection.RIGHTTURN;
		}
		
		if( p_Direction == EDirection.RIGHTTURN )
		{
			return EDirection.RIGHTTURN30;
		}
		
		if( p_Direction == EDirection.RIGHTTURN30 )
		{
			return EDirection.RIGHTTURN60;
		}
		
		if( p_Direction == EDirection.RIGHTTURN60 )
		{
			return EDirection.RIGHTTURN90;
		}
		
		if( p_Direction == EDirection.RIGHTTURN90 )
		{
			return EDirection.RIGHTTURN120;
		}
		
		if( p_Direction == EDirection.RIGHTTURN120 )
		{
			return EDirection.RIGHTTURN150;   
		}
		
		if( p_Direction == EDirection.RIGHTTURN150 )
		{
			return EDirection.RIGHTTURN180;   
		}
		
		if( p_Direction == EDirection.RIGHTTURN180 )
		{
			return EDirection.LEFTTURN180;   
		}
		
		if( p_Direction == EDirection.LEFTTURN180 )
		{
			return EDirection.LEFTTURN150;
		}
		
		if( p_Direction == EDirection.LEFTTURN150 )
		{
			return EDirection.LEFTTURN120;
		}
		
		if( p_Direction == EDirection.LEFTTURN120 )
		{
			return EDirection.LEFTTURN90;
		}
		
		if( p_Direction == EDirection.LEFTTURN90 )
		{
			return EDirection.LEFTTURN60;
		}
		
		if( p_Direction == EDirection.LEFTTURN60 )
		{
			return EDirection.LEFTTURN30;
		}
		
		if( p_Direction == EDirection.LEFTTURN30 )
		{
			return EDirection.LEFTTURN;
		}
		
		if( p_Direction == EDirection.LEFTTURN )
		{
			return EDirection.LEFT;
		}
		
		if( p_Direction == EDirection.LEFT )
		{
			return EDirection.FORWARD;
		}
		
		if( p_Direction == EDirection.FORWARD )
		{
			return EDirection.RIGHT;
		}
		
		return EDirection.FORWARD;
	}
	
	/// <summary>
	/// Returns the sprite name and also sets the slot's angle label, which is empty or the turn
	/// degrees. It places the label at x -12 for left commands and x 12 for right ones. FORWARD
	/// clears the text without moving the label, and an unmatched value returns the straight icon
	/// without touching the label.
	/// </summary>
	string ChangeCommandIcon( EDirection p_Direction, Transform p_Ang, UILabel p_Label )
	{
		if( p_Direction == EDirection.FORWARD )
		{
			p_Label.text = string.Empty;
			return "Icon_Straight";
		}
		
		if( p_Direction == EDirection.LEFT )
		{
			p_Label.text = string.Empty;
			p_Ang.localPosition = new Vector3( -12, 13, 0 );
			return "Icon_Left";
		}
		
		if( p_Direction == EDirection.LEFTTURN )
		{
			p_Label.text = string.Empty;
			p_Ang.localPosition = new Vector3( -12, 13, 0 );
			return "Icon_TurnLeft";
		}
		
		if( p_Direction == EDirection.LEFTTURN30 )
		{
			p_Label.text = "30";
			p_Ang.localPosition = new Vector3( -12, 13, 0 );
			return "Icon_TurnLeft";
		}
		
		if( p_Direction == EDirection.LEFTTURN60 )
		{
			p_Label.text = "60";
			p_Ang.localPosition = new Vector3( -12, 13, 0 );
			return "Icon_TurnLeft";
		}
		
		if( p_Direction == EDirection.LEFTTURN90 )
		{
			p_Label.text = "90";
			p_Ang.localPosition = new Vector3( -12, 13, 0 );
			return "Icon_TurnLeft";
		}
		
		if( p_Direction == EDirection.LEFTTURN120 )
		{
			p_Label.text = "120";
			p_Ang.localPosition = new Vector3( -12, 13, 0 );
			return "Icon_TurnLeft";
		}
		
		if( p_Direction == EDirection.LEFTTURN150 )
		{
			p_Label.text = "150";
			p_Ang.localPosition = new Vector3( -12, 13, 0 );
			return "Icon_TurnLeft";
		}
		
		if( p_Direction == EDirection.LEFTTURN180 )
		{
			p_Label.text = "180";
			p_Ang.localPosition = new Vector3( -12, 13, 0 );
			return "Icon_TurnLeft";
		}
		
		if( p_Direction == EDirection.RIGHT )
		{
			p_Label.text = string.Empty;
			p_Ang.localPosition = new Vector3( 12, 13, 0 );
			return "Icon_Right";
		}
		
		if( p_Direction == EDirection.RIGHTTURN )
		{
			p_Label.text = string.Empty;
			p_Ang.localPosition = new Vector3( 12, 13, 0 );
			return "Icon_TurnRight";
		}
		
		if( p_Direction == EDirection.RIGHTTURN30 )
		{
			p_Label.text = "30";
			p_Ang.localPosition = new Vector3( 12, 13, 0 );
			return "Icon_TurnRight";
		}
		
		if( p_Direction == EDirection.RIGHTTURN60 )
		{
			p_Label.text = "60";
			p_Ang.localPosition = new Vector3( 12, 13, 0 );
			return "Icon_TurnRight";
		}
		
		if( p_Direction == EDirection.RIGHTTURN90 )
		{
			p_Label.text = "90";
			p_Ang.localPosition = new Vector3( 12, 13, 0 );
			return "Icon_TurnRight";
		}
		
		if( p_Direction == EDirection.RIGHTTURN120 )
		{
			p_Label.text = "120";
			p_Ang.localPosition = new Vector3( 12, 13, 0 );
			return "Icon_TurnRight";
		}
		
		if( p_Direction == EDirection.RIGHTTURN150 )
		{
			p_Label.text = "150";
			p_Ang.localPosition = new Vector3( 12, 13, 0 );
			return "Icon_TurnRight";
		}
		
		if( p_Direction == EDirection.RIGHTTURN180 )
		{
			p_Label.text = "180";
			p_Ang.localPosition = new Vector3( 12, 13, 0 );
			return "Icon_TurnRight";
		}
		
		return "Icon_Straight";
	}
	
	public void Start_Stop()
	{
		// Setting _nStateOld to 0 forces the state bar to redraw on the next Update, since _nState
		// is never 0.
		_bIsStart = !_bIsStart;
		
		_nStateOld = 0;
		
		if( _bIsStart )
		{
			_UISprStartIcon.spriteName = "Icon_Pause";
			// This changes the shared floor material, so every renderer using it changes color
			// too.
			_matMazeBottom.color = new Color( 0.117f, 0.121f, 0.133f );
		}
		else
		{
			_UISprStartIcon.spriteName = "Icon_Start";
			_matMazeBottom.color = new Color( 0.05f, 0.054f, 0.058f );
		}
	}
	
	public void ChangeTimer()
	{
		// The slider maps 0..1 to floor(value * 9) + 1 minutes. For example, 0.5 gives floor(4.5)
		// + 1 = 5 minutes, so _fTimer is 300 and the label shows "05:00.00".
		_nTimer = (int)Mathf.Floor( (_scrTimer.value * 0.9f * 10) ) + 1;
		
		_fTimer = _nTimer * 60;
		
		_lblSliderTimer.text = _nTimer.ToString();
		
		_lblTimer.text = string.Format("{0:d2}", _nTimer) + ":00.00";
	}
	
	public void ChangeSpeed()
	{
		// The label uses the same 1..10 step formula as the timer. The real multiplier runs
		// continuously from 0.9 at 0 to 3.9 at 1, and it scales both movement and turn rates.
		int nSpeed = (int)Mathf.Floor( (_scrSpeed.value * 0.9f * 10)) + 1;
		_fSpeed = (_scrSpeed.value + 0.3f) * 3;
		
		_lblSliderSpeed.text = nSpeed.ToString();
	}
	
	public void SensorLength_L()
	{
		// Length steps run from 2 to 10 (floor((0.2 + 0.8 * value) * 10)), and the z-scale is that
		// step times 0.1, so 0.2..1.0.
		int nSensorLength = (int)Mathf.Floor( (0.2f + (_scrSliderL.value * 0.8f)) * 10);
		
		_trSenL.localScale = new Vector3( 1f, 1f, (nSensorLength * 0.1f) );
		
		// The left and right sensors are kept mirrored: setting one slider copies its value to the
		// other.
		_scrSliderR.value = _scrSliderL.value;
		_lblSliderL.text = nSensorLength.ToString();
	}
	public void SensorLength_M()
	{
		int nSensorLength = (int)Mathf.Floor( (0.2f + (_scrSliderM.value * 0.8f)) * 10);
		
		_trSenM.localScale = new Vector3( 1f, 1f, (nSensorLength * 0.1f) );
		_lblSliderM.text = nSensorLength.ToString();
	}
	public void SensorLength_R()
	{
		int nSensorLength = (int)Mathf.Floor( (0.2f + (_scrSliderR.value * 0.8f)) * 10);
		
		_trSenR.localScale = new Vector3( 1f, 1f, (nSensorLength * 0.1f) );
		
		_scrSliderL.value = _scrSliderR.value;
		_lblSliderR.text = nSensorLength.ToString();
	}
	
	public void GetPoint()
	{
		// Each call adds one point and refreshes the score label.
		_nPoint++;
		ShowPoint();
	}
	public void ResetPoint()
	{
		_nPoint = 0;
		ShowPoint();
	}
	public void ShowPoint()
	{
		_lblPoint.text = _nPoint.ToString();
	}
	
	/// <summary>
	/// Returns the run to its idle starting pose. It clears points, places the cube and camera at
	/// (0, -1000, 100), clears sensor flags and rotation state, and reloads the timer. It also
	/// reactivates every point ball and stops the run without going through Start_Stop.
	/// </summary>
	public void GameReset()
	{
		ResetPoint();
		_trCube.localPosition = new Vector3( 0,-1000, 100 );
		_trCube.localEulerAngles = Vector3.zero;
		
		_trCamera.localPosition = new Vector3( 0, -1000, 100 );
		
		// Clearing the sensors' flags here, with the cached copies reset by the state lines below,
		// keeps the next frame from seeing stale hits.
		_scrSenL._bIsHit = false;
		_scrSenM._bIsHit = false;
		_scrSenR._bIsHit = false;
		
		_nState = 1;
		_nStateOld = 1;
		// The bar is parked off-screen. Because _nState and _nStateOld are both 1, it stays hidden
		// until the state changes or Start_Stop forces a redraw.
		_trCurBar.localPosition = new Vector3( -3000, 105, 0 );
		
		_bIsStart = false;
		_UISprStartIcon.spriteName = "Icon_Start";
		
		// A trail time of 0 erases the trail left from before the jump, and On_Trail restores a 20
		// s trail 0.1 s later.
		_TrailRenderer.time = 0;
		Invoke("On_Trail", 0.1f );
		// The box collider stays off for 0.1 s across the reset and is re-enabled by
		// On_BoxCollider.
		_BoxCollider.enabled = false;
		Invoke("On_BoxCollider", 0.1f );
		
		ChangeTimer();
		ResetPoint();
		
		//GoPoint
		foreach(GameObject pointBall in _goPointBall)
		{
			pointBall.SetActive(true);
		}
		
		_bIsRotation = false;
		_fCurRotation = 0;
		_fFinalRotation = 0;
		
		_matMazeBottom.color = new Color( 0.05f, 0.054f, 0.058f );
	}
	
	/// <summary>
	/// Called by name through Invoke in GameReset, so renaming it breaks the delayed call.
	/// </summary>
	void On_Trail()
	{
		_TrailRenderer.time = 20f;
	}
	
	/// <summary>
	/// Called by name through Invoke in GameReset 0.1 s after the reset.
	/// </summary>
	void On_BoxCollider()
	{
		_BoxCollider.enabled = true;
	}
}
