/*
 * Runs a drone dodging game from a robot controller's stick bytes. Each frame it turns stick input
 * into a target height and yaw, moves and tilts the drone in one of two control modes, updates the
 * minimap and direction UI, spawns walls on a shrinking interval, and shakes the camera after a
 * crash. Update_InputKey writes _nAnalog1024_Filter_M and _fCurZ, which Update_Control_1 or
 * Update_Control_3 read later in the same frame. Spawned walls get a reference back to this
 * component. Crash stops the timer and spawning, and GameReset, triggered by _nSh_L, restarts
 * both.
 */
using System;
using System.IO.Ports;

using UnityEngine;

using Random=UnityEngine.Random;
using UIS=UnityEngine.Serialization.FormerlySerializedAsAttribute;

public class Game_Drone : MonoBehaviour {

  
    public RobotConnector   _RobotConnector;

    [NonSerialized][HideInInspector] public int         _nAnalog_L = 512; // 로직변수 ( 5V 이지만 1024 / 2) 
    [NonSerialized][HideInInspector] public int         _nAnalog_M = 512; // 로직변수 ( 5V 이지만 1024 / 2) 
    [NonSerialized][HideInInspector] public int         _nAnalog_R = 512; // 로직변수 ( 5V 이지만 1024 / 2) 
    [NonSerialized][HideInInspector] public int         _nAnalog1024_L = 512; // 실제 1024 * 5V 해상도
    [NonSerialized][HideInInspector] public int         _nAnalog1024_M = 512; // 실제 1024 * 5V 해상도
    [NonSerialized][HideInInspector] public int         _nAnalog1024_R = 512; // 실제 1024 * 5V 해상도
    [NonSerialized][HideInInspector] private int[]      _nAnalog1024_Buffer_L = new int[1]; 
    [NonSerialized][HideInInspector] private int[]      _nAnalog1024_Buffer_M = new int[1]; 
    [NonSerialized][HideInInspector] private int[]      _nAnalog1024_Buffer_R = new int[1]; 
    /// <summary>
    /// _nAnalog1024_Filter_M carries the height input in 1..1023, set from the accumulated stick
    /// value in Update_InputKey. L and R are set only to 0 or 1023 from the left and right key
    /// counters.
    /// </summary>
    [NonSerialized][HideInInspector] public int         _nAnalog1024_Filter_L = 512; // 실제 1024 * 5V 해상도
    [NonSerialized][HideInInspector] public int         _nAnalog1024_Filter_M = 512; // 실제 1024 * 5V 해상도
    [NonSerialized][HideInInspector] public int         _nAnalog1024_Filter_R = 512; // 실제 1024 * 5V 해상도
    [NonSerialized][HideInInspector] public int[]       _nUseAnalog_L = new int [2];       
    [NonSerialized][HideInInspector] public int[]       _nUseAnalog_M = new int [2];       
    [NonSerialized][HideInInspector] public int[]       _nUseAnalog_R = new int [2]; 


#region InputKey
    public bool _bKeyboardMode;
    /// <summary>
    /// Accumulated height input, clamped to 1..1023 each frame and copied into
    /// _nAnalog1024_Filter_M. ResetDron sets it to 0, which the next clamp raises to 1.
    /// </summary>
    private float _fHight = 0f;
    
    /// <summary>
    /// These counters are only read in this class; Update_InputKey treats any value above zero as
    /// held.
    /// </summary>
    private int _nKey_W;    
    private int _nKey_S;    
    private int _nKey_A;    
    private int _nKey_D;   
    private int _nKey_Up;    
    private int _nKey_Down;    
    private int _nKey_Left;    
    private int _nKey_Right;
    private int _nKey_Space;
    
    public UISprite _sprKey_W;
    public UISprite _sprKey_S;
    public UISprite _sprKey_A;
    public UISprite _sprKey_D;
    public UISprite _sprKey_Up;
    public UISprite _sprKey_Down;
    public UISprite _sprKey_Left;
    public UISprite _sprKey_Right;
    public UISprite _sprKey_Space;
#endregion



#region Param
    /// <summary>
    /// True selects mode 1, where movement follows _trMoveTarget and yaw sits on _trDrone. False
    /// selects mode 3, which uses absolute accumulated targets and puts yaw on _trInnerDrone.
    /// </summary>
    public bool     _bIsControlType1;
    public Transform _trMoveTarget;
    public UILabel  _lblControlMode;

    public bool  _bDigital_0;
    public bool  _bDigital_1;
    public bool  _bDigital_2;
    public bool  _bDigital_3;
    public bool  _bDigital_5;
    public bool  _bDigital_6;
    public bool  _bDigital_7;
    public float _fAnalogRatio_L;
    public float _fAnalogRatio_M;
    public float _fAnalogRatio_R;

    public float  _fTarget_Hight = -486f;           // 드론이 이동 할 목표 높이
    public float  _Cur_Hight = -486f;               // 드론의 현재 높이
    private int   _nBufferCounter;                  // Update 프레임 수 단위로 실행을 하기 위해서, 버퍼링 변수 
    /// <summary>
    /// In mode 3 this is the accumulated forward target, kept in 1079..5079. In mode 1 it is only
    /// this frame's step and is overwritten every frame.
    /// </summary>
    public float  _fCurFB = 1079f;                  // 현재 드론의 FB를 지정한 값 
    public Transform _trDrone;                      // 드론 Transform    
    public Transform _trInnerDrone;                 // 기체 Transform
    public float  _fCurLR;                          // 현재 드론 LR이동 정도 
    public float  _fCurZ;                           // 현재 드론 회전 정도    
    private float _fAngLR;                          // 현재 드론 LR회전 정도. 
    private float _fCurAngLR;                       // 현재 드론의 누적된 LR 정도
    private float _fAngFB;                          // 현재 드론 FB회전 정도. 
    private float _fCurAngFB;                       // 현재 드론의 FB 서서히 변하는 정도
    /// <summary>
    /// Bob added to the target height, ranging 0..20. It is recomputed only while all sticks are
    /// near centre; otherwise it keeps its last value.
    /// </summary>
    private float _fSin;                            // 공중 체공 상태의 드론에 땔림 정도.
#endregion


#region UI
    public Transform _trDronDirection;
    public Transform _trDronHight;
    public Transform _trDronX;
    public Transform _trDronY;
    public Transform _trDirectionTarget;
    public Transform _trDirectionUI;
    public Transform _trDirectionUIOffset;
    public Transform _trWallCase;
    public GameObject _goWall;
    public float _fWallTime;
    public bool  _bReset;
    public UILabel  _lblTime;
    public UILabel  _lblHighScore;
    public float _fTime;
    public float _fHighScore = 0;
    private string _strTime_M;
    private string _strTime_S;
    private string _strTime_C;
    
     private float _fTarget_Xp = 0f;
     private float _fTarget_Xm = 0f;
     private float _fTarget_Yp = 0f;
     private float _fTarget_Ym = 0f;
     private float _fTarget_Zp = 0f;
     private float _fTarget_Zm = 0f;
#endregion


#region CrashUI
    public Transform _trCamera;
    public float  _fSineTime;
    
    public Auto_Alpha _scrRerset;    
    public MeshRenderer _mes_U;
    public MeshRenderer _mes_D;
    public MeshRenderer _mes_L;
    public MeshRenderer _mes_R;
    public MeshRenderer _mes_F;
    public MeshRenderer _mes_B;
    public Material _matGray;
    public Material _matWhite;
    public bool _bUI_U;
    public bool _bUI_D;
    public bool _bUI_L;
    public bool _bUI_R;
    public bool _bUI_F;
    public bool _bUI_B;
    public bool _bUI_U_Check;
    public bool _bUI_D_Check;
    public bool _bUI_L_Check;
    public bool _bUI_R_Check;
    public bool _bUI_F_Check;
    public bool _bUI_B_Check;
#endregion

    public bool     _bPlay = true;
    /// <summary>
    /// Six spawn slots: three columns at x = -1400, 0 and 1400, in two rows at y = 512 and -512.
    /// </summary>
    private Vector3 _v3WallPos1 = new Vector3(-1400f, 512f, 0f);
    private Vector3 _v3WallPos2 = new Vector3(0f, 512f, 0f);
    private Vector3 _v3WallPos3 = new Vector3(1400f, 512f, 0f);
    private Vector3 _v3WallPos4 = new Vector3(-1400f, -512f, 0f);
    private Vector3 _v3WallPos5 = new Vector3(0f, -512f, 0f);
    private Vector3 _v3WallPos6 = new Vector3(1400f, -512f, 0f);
    public int _nGameLevel = 1;


    /// <summary>
    /// The label stays blank until Change_HighScore records the first run at a crash.
    /// </summary>
    void Start () {
        _lblHighScore.text = string.Empty;
    }
    /// <summary>
    /// Input runs first so the control methods see this frame's height and yaw; control runs before
    /// UI so the UI reads this frame's transforms.
    /// </summary>
    void Update () {   
        Update_InputKey();        
        
        if(_bIsControlType1 == true) {
            Update_Control_1();
        }
        else {
            Update_Control_3();
        }
        Update_UI();

        Update_CreateWallPtn();

        Update_Damage();
    }

    private void Update_InputKey() {
        // Stick bytes are converted to signed values, so height changes by 5 per second per stick
        // unit. For example, byte 20 adds 100 per second and byte 236 (-20) removes 100.
        _fHight = _fHight + (Time.deltaTime * (Value_Codron2Joy(_RobotConnector._LY) * 5f));
     
        if(_fHight > 1023f) {
            _fHight = 1023f;
        } 
        else if(_fHight < 1f) {
            _fHight = 1f;
        }

        _nAnalog1024_Filter_M = (int)(_fHight);        
        // Yaw in degrees, integrated at 2 degrees per second per stick unit with no wrap.
        _fCurZ = _fCurZ + (Time.deltaTime * (Value_Codron2Joy(_RobotConnector._LX) * 2f));
        
        
        // Up & Down
        if(_nKey_Up > 0 && _nKey_Down == 0) {
            // At most one of the two flags is true; holding both keys or neither clears both.
            _bDigital_0 = false;
            _bDigital_7 = true;
        }
        else if(_nKey_Up == 0 && _nKey_Down > 0) {
            _bDigital_0 = true;
            _bDigital_7 = false;
        }
        else {
            _bDigital_0 = false;
            _bDigital_7 = false;
        }

        // Left & Right
        if(_nKey_Left > 0 && _nKey_Right == 0) {
            // Left alone gives L=1023 and R=0, right alone gives the reverse, and both or neither
            // give 0 and 0.
            _nAnalog1024_Filter_L = 1023;
            _nAnalog1024_Filter_R = 0;            
        }
        else if(_nKey_Left == 0 && _nKey_Right > 0) {            
            _nAnalog1024_Filter_L = 0;
            _nAnalog1024_Filter_R = 1023;            
        }
        else {
            _nAnalog1024_Filter_L = 0;
            _nAnalog1024_Filter_R = 0;            
        }
        
        // This is checked every frame, so the effect and GameReset repeat for as long as _nSh_L
        // stays 1.
        if(_RobotConnector._nSh_L == 1)
        {
            _scrRerset.StartEffect();
            GameReset();
        }
        
        // Change_ControlMode flips the flag after it is set here, so _nTrim_F takes mode 1 to mode
        // 3 and _nTrim_B takes mode 3 to mode 1. In the target mode the early return skips the
        // switch, so a held byte does not flip back each frame. That return also skips the
        // _nTrim_B check this frame.
        if(_RobotConnector._nTrim_F == 1) {
            if(_bIsControlType1  == false) {
                return;
            }
            
            _bIsControlType1 = true;
            Change_ControlMode();
        }
        
        if(_RobotConnector._nTrim_B == 1) {
            if(_bIsControlType1 == true) {
                return;
            }
            
            _bIsControlType1 = false;
            Change_ControlMode();
        }
    }
    
    
    /// <summary>
    /// Mode 1: the right stick sets a fresh per-frame offset for _trMoveTarget, and the drone's
    /// world x and z ease toward that target's world position. Movement therefore follows the
    /// target's parent space and is not accumulated in _fCurLR or _fCurFB.
    /// </summary>
    public void Update_Control_1() {
     
        // Keeps the height input at least 1, the same floor Update_InputKey clamps to.
        if(_nAnalog1024_Filter_M == 0) {
            _nAnalog1024_Filter_M = 1;
        }
        
        // Maps input 1..1023 to a height of about -484 to 1512. For example, 512 gives
        // 2000*512/1024 - 486 = 514.
        _Cur_Hight = ((2000f * _nAnalog1024_Filter_M) / 1024f) - 486f;
        
                
        // While all four sticks are within ±10, the bob follows a sine with a period of about 1.26
        // s (2π/5).
        if(Mathf.Abs(Value_Codron2Joy(_RobotConnector._LY)) < 10f
            && Mathf.Abs(Value_Codron2Joy(_RobotConnector._LX)) < 10f
            && Mathf.Abs(Value_Codron2Joy(_RobotConnector._RY)) < 10f
            && Mathf.Abs(Value_Codron2Joy(_RobotConnector._RX)) < 10f) {
            _fSin = (Mathf.Sin(Time.time * 5f) + 1f) * 10f;
        }
        
        // The step is per frame, not accumulated: RX 50 at 60 fps gives 50*7/60 ≈ 5.8 units. The
        // tilt target is 0.2 degrees per stick unit.
        _fCurLR = Time.deltaTime * (Value_Codron2Joy(_RobotConnector._RX) * 7f);
        _fAngLR = Value_Codron2Joy(_RobotConnector._RX) * 0.2f;
        
        _fCurFB =  Time.deltaTime * (Value_Codron2Joy(_RobotConnector._RY) * 7f);        
        _fAngFB = Value_Codron2Joy(_RobotConnector._RY) * 0.2f;
        
        // Height closes deltaTime*10 of the remaining gap each frame, about one sixth of it at 60
        // fps.
        _trDrone.localPosition = new Vector3(_trDrone.localPosition.x, _trDrone.localPosition.y + (((_Cur_Hight + _fSin) - _trDrone.localPosition.y) * Time.deltaTime * 10f), _trDrone.localPosition.z);
        _trMoveTarget.localPosition = new Vector3(_fCurLR, 0f, _fCurFB);
        // Only x and z follow the target; y keeps the eased height just set.
        _trDrone.position = new Vector3((_trDrone.position.x + ((_trMoveTarget.position.x - _trDrone.position.x) * Time.deltaTime * 10f)), _trDrone.position.y, (_trDrone.position.z + ((_trMoveTarget.position.z - _trDrone.position.z) * Time.deltaTime * 10f)));
        
        // Clamps apply after the move, keeping local x in -2000..2000 and z in 1079..5079, the
        // same bounds mode 3 applies to its targets.
        if(_trDrone.localPosition.x > 2000f) {
            _trDrone.localPosition = new Vector3(2000f, _trDrone.localPosition.y, _trDrone.localPosition.z);
        }
        else if(_trDrone.localPosition.x < -2000f) {
            _trDrone.localPosition = new Vector3(-2000f, _trDrone.localPosition.y, _trDrone.localPosition.z);
        }
        
        if(_trDrone.localPosition.z > 5079f) {
            _trDrone.localPosition = new Vector3(_trDrone.localPosition.x, _trDrone.localPosition.y, 5079f);
        }
        else if(_trDrone.localPosition.z < 1079f) {
            _trDrone.localPosition = new Vector3(_trDrone.localPosition.x, _trDrone.localPosition.y, 1079f);
        }
        
        // Tilt eases toward the stick's tilt at rate 5 per second, so releasing the stick levels
        // the drone gradually.
        _fCurAngLR = (_fCurAngLR + ((_fAngLR - _fCurAngLR) * Time.deltaTime * 5f));
        _fCurAngFB = (_fCurAngFB + ((_fAngFB - _fCurAngFB) * Time.deltaTime * 5f));
        
        // Yaw is written, then read back and rewritten with x and z zeroed, so _trDrone carries
        // only yaw while tilt goes on _trInnerDrone.
        _trDrone.localEulerAngles = new Vector3(0f, _fCurZ, 0f);        
        _trInnerDrone.localEulerAngles = new Vector3(_fCurAngFB, 0f, -_fCurAngLR);  
        _trDrone.localEulerAngles = new Vector3(0f, _trDrone.localEulerAngles.y, 0f);
    }    
   
    /// <summary>
    /// Mode 3: the right stick integrates absolute targets _fCurLR and _fCurFB at 10 units per
    /// second per stick unit, clamped to the play area. The drone's local position eases toward
    /// them on all three axes.
    /// </summary>
    public void Update_Control_3() {

        if(_nAnalog1024_Filter_M == 0) {
            _nAnalog1024_Filter_M = 1;
        }
        
        _Cur_Hight = ((2000f * _nAnalog1024_Filter_M) / 1024f) - 486f;
        
        if(Mathf.Abs(Value_Codron2Joy(_RobotConnector._LY)) < 10f
            && Mathf.Abs(Value_Codron2Joy(_RobotConnector._LX)) < 10f
            && Mathf.Abs(Value_Codron2Joy(_RobotConnector._RY)) < 10f
            && Mathf.Abs(Value_Codron2Joy(_RobotConnector._RX)) < 10f) {
            _fSin = (Mathf.Sin(Time.time * 5f) + 1f) * 10f;
        }
        
        // For example, an RX byte of 30 held for 2 s moves the target 30*10*2 = 600 units.
        _fCurLR = _fCurLR + (Time.deltaTime * (Value_Codron2Joy(_RobotConnector._RX) * 10f));
        _fAngLR = Value_Codron2Joy(_RobotConnector._RX) * 0.2f;
        
        if(_fCurLR > 2000f) {
            _fCurLR = 2000f;
        }
        else if(_fCurLR < -2000f) {
            _fCurLR = -2000f;
        }
        
        _fCurFB = _fCurFB + (Time.deltaTime * (Value_Codron2Joy(_RobotConnector._RY) * 10f));
        _fAngFB = Value_Codron2Joy(_RobotConnector._RY) * 0.2f;
        
        if(_fCurFB > 5079f) {
            _fCurFB = 5079f;
        }
        else if(_fCurFB < 1079f) {
            _fCurFB = 1079f;
        }
        
        _trDrone.localPosition = new Vector3((_trDrone.localPosition.x + ((_fCurLR - _trDrone.localPosition.x) * Time.deltaTime * 10f)), (_trDrone.localPosition.y + (((_Cur_Hight + _fSin) - _trDrone.localPosition.y) * Time.deltaTime * 10f)), (_trDrone.localPosition.z + ((_fCurFB - _trDrone.localPosition.z) * Time.deltaTime * 10f)));
        _fCurAngLR = (_fCurAngLR + ((_fAngLR - _fCurAngLR) * Time.deltaTime * 5f));
        _fCurAngFB = (_fCurAngFB + ((_fAngFB - _fCurAngFB) * Time.deltaTime * 5f));
        
        // Yaw goes on the inner body here and tilt on _trDrone, the reverse of mode 1. This is why
        // Update_UI reads _trInnerDrone for the compass in this mode.
        _trInnerDrone.localEulerAngles = new Vector3(0f, _fCurZ, 0f);
        _trDrone.localEulerAngles = new Vector3(_fCurAngFB, 0f, -_fCurAngLR);
        _trInnerDrone.localEulerAngles = new Vector3(0f, _trInnerDrone.localEulerAngles.y, 0f);
    }    
    
   /// <summary>
   /// Toggles the mode, shows its number and resets the drone. The callers in Update_InputKey first
   /// set the flag to the current mode, so this toggle makes the change.
   /// </summary>
   public void Change_ControlMode() {
        _bIsControlType1 = !_bIsControlType1;
        
        if(_bIsControlType1 == true) {
            _lblControlMode.text = "1";
        }
        else {
            _lblControlMode.text = "3";
        }
        
        ResetDron();
    }   
   
   /// <summary>
   /// Maps drone state onto the UI: a compass from the active yaw transform, a height bar, a
   /// minimap dot, and a direction arrow driven by keyboard keys.
   /// </summary>
   private void Update_UI() {
        if(_bIsControlType1 == true) {
            _trDronDirection.localEulerAngles = new Vector3(0f, 0f, -_trDrone.localEulerAngles.y);
        }
        else {
            _trDronDirection.localEulerAngles = new Vector3(0f, 0f, -_trInnerDrone.localEulerAngles.y);
        }
       
        // The bar sits at 0 when the drone is at y 528.5, and each 100 units of height moves it
        // about 2.9.
        _trDronHight.localPosition = new Vector3(0f, (_trDrone.localPosition.y - 528.5f) * 0.02893f, 0f);
       
        // x in ±2000 maps to ±29. The z axis is centred on 3079, the middle of 1079..5079, giving
        // the same ±29.
        _trDronX.localPosition = new Vector3(_trDrone.localPosition.x * 0.0145f, 0f, 0f);
        _trDronY.localPosition = new Vector3(0f, (_trDrone.localPosition.z - 3079f) * 0.0145f, 0f);
        
        // Keys are read straight from Unity input, separately from the _nKey counters; opposite
        // keys cancel when summed below.
        if(Input.GetKey(KeyCode.W)) {
            _fTarget_Yp = 50f;
        }
        else {
            _fTarget_Yp = 0f;
        }
        
        if(Input.GetKey(KeyCode.S)) {
            _fTarget_Ym = -50f;
        }
        else {
            _fTarget_Ym = 0f;
        }
        
        if(Input.GetKey(KeyCode.UpArrow)) {
            _fTarget_Zp = 50f;
        }
        else {
            _fTarget_Zp = 0f;
        }
        
        if(Input.GetKey(KeyCode.DownArrow)) {
            _fTarget_Zm = -50f;
        }
        else {
            _fTarget_Zm = 0f;
        }
        
        if(Input.GetKey(KeyCode.LeftArrow)) {
            _fTarget_Xp = -50f;
        }
        else {
            _fTarget_Xp = 0f;
        }
        
        if(Input.GetKey(KeyCode.RightArrow)) {
            _fTarget_Xm = 50f;
        }
        else {
            _fTarget_Xm = 0f;
        }
        
        _trDirectionTarget.localPosition = new Vector3((_fTarget_Xp + _fTarget_Xm), (_fTarget_Yp + _fTarget_Ym), (_fTarget_Zp + _fTarget_Zm));
        
        // With no key held the target sits at the origin, so the arrow offset is moved 1000 units
        // up instead.
        if(_trDirectionTarget.localPosition == Vector3.zero) {
            _trDirectionUIOffset.localPosition = new Vector3(0f, 1000f, 0f);
        }
        else {
            _trDirectionUIOffset.localPosition = Vector3.zero;
        }
        
        _trDirectionUI.LookAt(_trDirectionTarget);
        
        // The offset turns with _trDrone's local yaw, which mode 3 sets to zero.
        _trDirectionUIOffset.localEulerAngles = new Vector3(0f, _trDrone.localEulerAngles.y, 0f);
    }    
   
   /// <summary>
   /// Runs only while _bPlay is true. It advances the run timer, shows it as MM:SS.CC, and spawns
   /// one wall each interval.
   /// </summary>
   private void Update_CreateWallPtn() {

        if(_bPlay == false) {
            return;
        }
        
        _fTime = _fTime + Time.deltaTime;
        // For example, _fTime = 75.37 gives 01 minutes, 15 seconds and 37 hundredths, shown as
        // 01:15.37.
        _strTime_M = string.Format("{0:d2}",(int)(Mathf.Floor(_fTime / 60f)));
        _strTime_S = string.Format("{0:d2}",(int)(Mathf.Floor(_fTime - (Mathf.Floor(_fTime / 60f) * 60f))));
        _strTime_C = string.Format("{0:d2}",(int)((_fTime - Mathf.Floor(_fTime)) * 100f));
        _lblTime.text = _strTime_M + ":" + _strTime_S + "." + _strTime_C;
        _fWallTime = _fWallTime + Time.deltaTime;
        
        // The interval is 3 - 0.05*_fTime seconds with a floor of 0.3: 2 s at 20 s of play,
        // reaching the floor at 54 s.
        if(_fWallTime > 3f - (_fTime * 0.05f) && _fWallTime > 0.3f) {
            _bReset = false;    //최근게임 리셋안됨
            _fWallTime = 0f;
            
            // Integer Random.Range excludes its upper bound, so results are 0..5 and each slot is
            // equally likely.
            switch(UnityEngine.Random.Range(0,6)) {
                case 0:
                    InstantiateWall().localPosition = _v3WallPos1;
                    break;
                case 1:
                    InstantiateWall().localPosition = _v3WallPos2;
                    break;
                case 2:
                    InstantiateWall().localPosition = _v3WallPos3;
                    break;
                case 3:
                    InstantiateWall().localPosition = _v3WallPos4;
                    break;
                case 4:
                    InstantiateWall().localPosition = _v3WallPos5;
                    break;
                case 5:
                    InstantiateWall().localPosition = _v3WallPos6;
                    break;
                default:
                    InstantiateWall().localPosition = _v3WallPos1;
                    break;
            }            
        }
    }
    
   /// <summary>
   /// Clones _goWall, gives its Each_Wall, if one exists, a reference to this component, and
   /// parents it under _trWallCase. The caller then sets its local position.
   /// </summary>
   private Transform InstantiateWall() {

        GameObject wall = Instantiate(_goWall);
        Each_Wall scr = wall.GetComponentInChildren<Each_Wall>();
        if(scr != null) {
            scr._Game_Drone = this;
        }
        
        wall.transform.parent = _trWallCase;
        // Assigning parent keeps the world transform, so local scale is reset to one afterwards.
        wall.transform.localScale = Vector3.one;        
        
        return wall.transform;
    }
    
    /// <summary>
    /// Stops the timer and spawning, records the run if it is a new best, and starts a camera
    /// shake.
    /// </summary>
    public void Crash() {
        _bPlay = false;
        Change_HighScore();
        // Update_Damage drains this at 2 per second, so the shake lasts one second.
        _fSineTime = 2f;
    }
    
    private void Update_Damage() {
        if(_fSineTime <= 0f) {
            return;
        }
        
        _fSineTime = _fSineTime - (Time.deltaTime * 2f);
      
        // Three sine frequencies give an irregular shake of amplitude 20*_fSineTime, 40 at the
        // start and falling toward zero, around a height of 300.
        _trCamera.localPosition = new Vector3((Mathf.Sin(Time.time * 100f) * _fSineTime * 20f), (Mathf.Sin(Time.time * 122f) * _fSineTime * 20f) + 300f, Mathf.Sin(Time.time * 155f) * _fSineTime * 20f);
    }    
    
   public void Change_HighScore() {
        // A _fHighScore of 0 means no score yet. Copying the timer label keeps the same MM:SS.CC
        // text as the final time.
        if(_fTime > _fHighScore || _fHighScore == 0f) {
            _fHighScore = _fTime;
            _lblHighScore.text = _lblTime.text;
        }
    }
    
   public void Mode_Keyboard() {
        _bKeyboardMode = true;
        ResetDron();
    }

   
   public void Mode_Normal() {
        _bKeyboardMode = false;
        // Forces mode 3 before resetting.
        _bIsControlType1 = false;
        ResetDron();
    }
   
   /// <summary>
   /// Resets the movement targets, yaw and height input. In mode 1 it also snaps the drone to x 0
   /// and z 1079; in mode 3 the drone eases back to the reset targets over later frames.
   /// </summary>
   public void ResetDron() {
        
        _fCurLR = 0;
        
        _Cur_Hight = -486f;
        _fCurFB = 1079f;
        _fCurZ = 0;
        _fHight = 0;
        if(_bIsControlType1  == true) {
            _trDrone.localPosition = new Vector3(0f, _trDrone.position.y, _fCurFB);
        }
    }
   
    /// <summary>
    /// Converts a stick byte to a signed value. Values 0..100 are kept, and higher values wrap by
    /// 256, so 255 becomes -1 and 156 becomes -100.
    /// </summary>
    private float Value_Codron2Joy(int p_Joy) {
        if(p_Joy > 100) {
            p_Joy = p_Joy - 256;
        }
        
        return (float) p_Joy;
    }
   
    /// <summary>
    /// Restarts the run: resets the drone, clears the timer and spawn interval, and resumes play.
    /// _bReset stays true until the next wall spawns.
    /// </summary>
    public void GameReset() {

        ResetDron();
        _fTime = 0f;
        _nGameLevel = 1;
        _fWallTime = 0f;
        _bReset = true;
        _bPlay = true;
        
        _RobotConnector.disuseMotion();         // 모션 상태 디폴트 유지
        _RobotConnector.disuseAltitude();       // 고도   상태 디폴트 유지  
        _RobotConnector.Change_Ratio(1f);       // 비율 대처 상태 디폴트 유지
    }

}
