/*
 * Runs a board editor that switches between edit mode and play mode, driven by the _bIsStart flag
 * that Start_Edit toggles and GameReset forces to play. In edit mode a clicked cell out of 100 can
 * receive a block (cube, cylinder, slashed cube) or one of the single-instance devices (board,
 * drone, car, bowling pins, ball, timer). Holding Space while clicking stamps the last selected
 * object, height, rotation and game element onto the cell. Set_CodingPlay enables only the
 * controllers of placed devices, counts scoring cubes and starts the game timer. Game_Success and
 * Game_Fail then end the round through _nCurGameState. Update drives camera rotation, zoom, key
 * edits and the timers every frame.
 */
using UnityEngine;

public class Control_Input : MonoBehaviour
{
   
    public Main _Main;

    /// <summary>
    /// The grid cells. Set_CodingPlay, Set_EditMode, OnOff_BGCell and Change_BGCellspr call members
    /// on every slot, so each of the 100 slots must hold an assigned cell or foreach hits a null
    /// reference.
    /// </summary>
    public Each_BGCell[] _scrBG_Cell = new Each_BGCell[100];

    public Control_Board _Control_Board;
    public Control_Drone _Control_Drone;
    public Control_Car _Control_Car;
    public Control_Ball _Control_Ball;

    public UISprite _UISprStartIcon;
    public Transform _trCameraOuter;
    public Auto_CamPosition _Auto_CamPosition;
    public Auto_CamZoom _Auto_CamZoom;

    public Transform _trBaseBoard;

    /// <summary>
    /// Per-object item panels, indexed as ShowSelItemUI maps them: 0 board, 1 drone, 2 car, 3
    /// bowling pin, 4 ball, 5 cylinder, 6 cube, 7 slashed cube, 8 timer, 9 empty cell.
    /// </summary>
    public GameObject[] _goSelectItemUI = new GameObject[10];
    public GameObject _goGroundBtns;
    public GameObject _goGroundObject;
    public GameObject _goGround;
    public GameObject _goBGSelectEffect;

    /// <summary>
    /// Remembered selection. ClickBG reloads it from each clicked cell and stamps it onto the next
    /// cell clicked with Space held, so Space-clicking copies the last cell.
    /// </summary>
    public EObject _eSelObject;
    public int _nSelObjectHight;
    public float _fSelObjectRotation;
    public EGameElement _eSelGameElement;
    public Each_BGCell _curScrBG_Cell;

    public UILabel _lblCubeHight;
    public UILabel _lblCylinderHight;
    public UILabel _lblCubeSlashHight;
    /// <summary>
    /// Drag state for camera rotation: the mouse position and camera angles captured at press time,
    /// plus the offsets computed from them while dragging.
    /// </summary>
    public bool _bIsDrag;
    public float _fClickX;
    public float _fClickY;
    public float _fDistanceX;
    public float _fDistanceY;
    public float _fCurCamX;
    public float _fCurCamY;

    public Transform _trGrpObject;
    public GameObject _goObj_Cube;
    public GameObject _goObj_Cylinder;
    public GameObject _goObj_CubeSlash;

    /// <summary>
    /// True means play mode and false means edit mode. Starting true keeps camera drag, key edits
    /// and the timer UI in their play behaviour until the first toggle.
    /// </summary>
    public bool _bIsStart = true;
    public ECAMMODE _curCamMode = ECAMMODE.FIX;
    public Camera _cam;
    public GameObject _goBtnCamMode;
    public UILabel _lblCamModeNumber;

    /// <summary>
    /// The _bIsX flags mark which device has been placed on some cell. Set_CodingPlay, Set_EditMode
    /// and HideInputBox use them to decide what to enable or show.
    /// </summary>
    public bool _bIsBoard;
    public GameObject _goUIBaseBoard;
    public Each_BGCell _selScrBaseBoard;

    public bool _bIsDrone;
    public GameObject _goDrone;
    public Transform _trDroneTail;
    public Transform _trDroneTail3;
    /// <summary>
    /// World start position captured in Put_Object. Reset_DronePosition returns the drone here each
    /// time edit mode begins.
    /// </summary>
    public Vector3 _v3PosDrone = new Vector3();
    public Each_BGCell _selScrDrone;
    public Click_CodingDrone _Click_CodingDrone;

    public bool _bIsCar;
    public GameObject _goCar;
    public Transform _trCarTail;
    public Transform _trCarTail3;
    public Vector3 _v3PosCar = new Vector3();
    public Each_BGCell _selScrCar;
    public Click_CodingDrone _Click_CodingCar;

    public bool _bIsBall;
    public GameObject _goBall;
    public Transform _trBallTail3;
    public Vector3 _v3PosBall = new Vector3();
    public Each_BGCell _selScrBall;
    public Click_Ball _Click_Ball;

    public bool _bIsBowlingPin;
    public GameObject _goGrpBowlingPin;
    public Each_BGCell _selScrBowlingPin;
    public Click_BowlingPin _Click_BowlingPin;
    /// <summary>
    /// The ten pins and their bodies. Reset_BowlingPinPosition indexes both arrays from 0 to 9, so
    /// both must be fully assigned.
    /// </summary>
    public Transform[] _trBowlingPin = new Transform[10];
    public Rigidbody[] _rbBowlingPin = new Rigidbody[10];
    public Vector3 _v3PosBowlingPin = new Vector3();

    public bool _bIsTimer;
    public GameObject _goUITimer;
    public Each_BGCell _selScrTimer;
    public Transform _trTimerUIPotion;
    public Transform _trTimerUI;
    public GameObject _goTimerUI;
    public UILabel _lblTimer;

    #region Input_BaseBoard
    /// <summary>
    /// While any of the four _bIsXSetting flags is true, Update_RotateScreen and Update_Zoom return
    /// early. This keeps the camera still while a device input panel is open.
    /// </summary>
    public bool _bIsBaseBoardSetting;
    public GameObject _goBtnBaseBoardSetting;
    public GameObject _goControl_Input_BaseBoard;

    #endregion

    #region Input_Drone
    public bool _bIsDroneSetting;
    public GameObject _goBtnDroneSetting;
    public GameObject _goControl_Input_Drone;

    #endregion

    #region Input_Car
    public bool _bIsCarSetting;
    public GameObject _goBtnCarSetting;
    public GameObject _goControl_Input_Car;

    #endregion

    #region Input_Ball
    public bool _bIsBallSetting;
    public GameObject _goBtnBallSetting;
    public GameObject _goControl_Input_Ball;

    #endregion
    #region Play

    /// <summary>
    /// Zero selects a count-up timer in Update_GameTimer. Any other value is a countdown start in
    /// seconds that fails the game on reaching zero.
    /// </summary>
    public int _nSetTimer = 0; // 0sec       
    private string _strTimer_M;
    private string _strTimer_S;
    private string _strTimer_C;
    /// <summary>
    /// Running game time in seconds, seeded from _nSetTimer by Set_CodingPlay.
    /// </summary>
    public float _fCurTime = 0f;

    public UILabel _lblGameTimer;
    public GameObject _goGameTimer;

    public UILabel _lblBulletNum;
    public UILabel _lblPoint;
    public int _nPoint = 0;
    public UILabel _lblDestroy;
    /// <summary>
    /// _nDestroy is the number of destroy-item cubes counted at play start, and _nCurDestroy counts
    /// those destroyed so far.
    /// </summary>
    public int _nDestroy = 0;
    public int _nCurDestroy = 0;

    public GameObject _goSuccess;
    public GameObject _goFail;

    public int _nCurGameState = 1; // 0:결과값표시, 1:게임시작가능 2:결과가 표현되는중

    #endregion
    /// <summary>
    /// Hides every device, its setting button, and the result panels, and disables all four
    /// controllers. HideInputBox also clears the setting flags and parks the input panel; at this
    /// point no device flag is set yet, so it re-shows nothing.
    /// </summary>
    void Start()
    {
        _Control_Board.enabled = false;
        _Control_Drone.enabled = false;
        _Control_Car.enabled = false;
        _Control_Ball.enabled = false;

        _goBtnBaseBoardSetting.SetActive(false);
        _goBtnDroneSetting.SetActive(false);
        _goBtnBallSetting.SetActive(false);

        HideInputBox();

        _goUIBaseBoard.SetActive(false);
        _goDrone.SetActive(false);
        _goCar.SetActive(false);
        _goBall.SetActive(false);
        _goUITimer.SetActive(false);
        _goTimerUI.SetActive(false);

        _goBtnCamMode.SetActive(false);

        _goSuccess.SetActive(false);
        _goFail.SetActive(false);
    }

    /// <summary>
    /// Cycles the camera: FIX goes to FREE. FREE returns to FIX with no device, goes to TRACE3 with
    /// only a ball, and otherwise goes to TRACE1. TRACE1 goes to TRACE3, and TRACE3 returns to FIX.
    /// The label shows F, 1, 3 or nothing.
    /// </summary>
    public void Rotate_CamMode()
    {
        if (_curCamMode == ECAMMODE.FIX)
        {
            Change_CamMode(ECAMMODE.FREE);
            _lblCamModeNumber.text = "F";
        }
        else if (_curCamMode == ECAMMODE.FREE)
        {
            // A ball-only scene skips TRACE1 because Change_CamMode sets a TRACE1 target only for
            // a drone or a car.
            if (_bIsDrone == false && _bIsCar == false && _bIsBall == false)
            {
                Change_CamMode(ECAMMODE.FIX);
                _lblCamModeNumber.text = string.Empty;
            }
            else if (_bIsDrone == false && _bIsCar == false && _bIsBall == true)
            {
                Change_CamMode(ECAMMODE.TRACE3);
                _lblCamModeNumber.text = "3";
            }
            else
            {
                Change_CamMode(ECAMMODE.TRACE1);
                _lblCamModeNumber.text = "1";
            }
        }
        else if (_curCamMode == ECAMMODE.TRACE1)
        {
            Change_CamMode(ECAMMODE.TRACE3);
            _lblCamModeNumber.text = "3";
        }
        else if (_curCamMode == ECAMMODE.TRACE3)
        {
            Change_CamMode(ECAMMODE.FIX);
            _lblCamModeNumber.text = string.Empty;
        }
    }

    /// <summary>
    /// Stores the mode and points the camera helpers at it. TRACE modes retarget the zoom helper at
    /// a tail transform of the placed device, with drone taking precedence over car and car over
    /// ball. FIX moves the camera to a set point and tilt. Other modes such as ZOOM are only
    /// recorded.
    /// </summary>
    public void Change_CamMode(ECAMMODE p_CamMode)
    {
        _curCamMode = p_CamMode;
        if (_curCamMode == ECAMMODE.TRACE1)
        {
            if (_bIsDrone == true)
            {
                _Auto_CamZoom._trTarget = _trDroneTail;
            }
            else if (_bIsCar == true)
            {
                _Auto_CamZoom._trTarget = _trCarTail;
            }

            // The second argument to Set_Angle differs between modes: 7 here and 3 for TRACE3.
            _Auto_CamPosition.Set_Angle(new Vector3(0f, 0f, 0f), 7f);
        }
        else if (_curCamMode == ECAMMODE.TRACE3)
        {
            if (_bIsDrone == true)
            {
                _Auto_CamZoom._trTarget = _trDroneTail3;
            }
            else if (_bIsCar == true)
            {
                _Auto_CamZoom._trTarget = _trCarTail3;
            }
            else if (_bIsBall == true)
            {
                _Auto_CamZoom._trTarget = _trBallTail3;
            }

            _Auto_CamPosition.Set_Angle(new Vector3(0f, 0f, 0f), 3f);
        }
        else if (_curCamMode == ECAMMODE.FIX)
        {
            _Auto_CamPosition.Set_Destination(new Vector3(500f, 160f, 500f), 7f);
            _Auto_CamPosition.Set_Angle(new Vector3(15f, 0f, 0f), 7f);
        }
    }

    // 코딩 시작
    public void Set_CodingPlay()
    {
        // Shows the ground buttons only briefly, because GroundBtnsOn schedules them to hide after
        // 0.5 seconds.
        GroundBtnsOn();
        _goGround.SetActive(true);

        _Auto_CamPosition.Set_Destination(new Vector3(500f, 160f, 500f), 7f);
        _Auto_CamPosition.Set_Angle(new Vector3(15f, 0f, 0f), 7f);

        _trBaseBoard.localEulerAngles = Vector3.zero;
        _bIsDrag = false;

        _goBtnBaseBoardSetting.SetActive(false);
        _goBtnDroneSetting.SetActive(false);
        _goBtnCarSetting.SetActive(false);
        _goBtnBallSetting.SetActive(false);

        HideInputBox();

        // All controllers are disabled first and then re-enabled only for placed devices, so a
        // controller left enabled by edit mode cannot run for an absent device.
        _Control_Board.enabled = false;
        _Control_Drone.enabled = false;
        _Control_Car.enabled = false;
        _Control_Ball.enabled = false;

        _goBtnCamMode.SetActive(true);

        if (_bIsBoard == true)
        {
            _Control_Board.enabled = true;
            _goControl_Input_BaseBoard.SetActive(true);
        }
        if (_bIsDrone == true)
        {
            _Control_Drone.enabled = true;
            _goControl_Input_Drone.SetActive(true);
            // The drone reloads here and may reload again below when a cannon is set with a
            // positive bullet maximum.
            _Control_Drone.ReloadBullet();
        }
        if (_bIsCar == true)
        {
            _Control_Car.enabled = true;
            _goControl_Input_Car.SetActive(true);
        }
        if (_bIsBall == true)
        {
            _Control_Ball.enabled = true;
            _goControl_Input_Ball.SetActive(true);
        }
        if (_bIsTimer == true)
        {
            _goGameTimer.SetActive(true);
        }
        else
        {
            _goGameTimer.SetActive(false);
        }

        _goUIBaseBoard.SetActive(false);
        _goUITimer.SetActive(false);
        _goTimerUI.SetActive(false);

        // With _nSetTimer 0 the clock starts at 0 and counts up. With 90 it starts at 90 and
        // counts down.
        _fCurTime = _nSetTimer;

        Change_CamMode(ECAMMODE.FIX);
        _lblCamModeNumber.text = string.Empty;

        // Clears the selected cell so that Update_KeyInput, which returns on a null cell, stops
        // editing it.
        _curScrBG_Cell = null;

        // State 1 lets Update_GameTimer run and lets the first Game_Success or Game_Fail take
        // effect.
        _nCurGameState = 1;

        if (_bIsDrone == true && _Control_Drone._bIsSetCannon == true && _Control_Drone._nBulletMax > 0)
        {
            _Main._goBulletNumUI_BL.SetActive(true);
            _Control_Drone.ReloadBullet();
        }
        else
        {
            _Main._goBulletNumUI_BL.SetActive(false);
        }

        // Counts only cubes whose element is a point or destroy item; other shapes carrying those
        // elements are not counted. For example, two point cubes and three destroy cubes give a
        // point label of 0 and a destroy label of 0/3.
        int nPointItem = 0;
        _nDestroy = 0;
        foreach (Each_BGCell Cell in _scrBG_Cell)
        {
            if (Cell._eCurObject == EObject.CUBE)
            {
                if (Cell._eCurGameElement == EGameElement.POINTITEM)
                {
                    nPointItem++;
                }
                if (Cell._eCurGameElement == EGameElement.DESTROYITEM)
                {
                    _nDestroy += 1;
                }
            }
        }

        if (nPointItem > 0)
        {
            _lblPoint.text = "0";
        }
        else
        {
            _lblPoint.text = string.Empty;
        }
        _nPoint = 0;

        if (_nDestroy > 0)
        {
            _lblDestroy.text = "0/" + _nDestroy.ToString();
        }
        else
        {
            _lblDestroy.text = string.Empty;
        }
        _nCurDestroy = 0;
    }

    // 버튼 띄우기
    void GroundBtnsOn()
    {
        _goGroundBtns.SetActive(true);

        // Invoke names the method by string, so renaming GroundBtnsOff breaks this delayed call,
        // and Set_EditMode's CancelInvoke, without a compile error.
        Invoke("GroundBtnsOff", 0.5f); // 0.5초 뒤 숨김
    }
    // 버튼 숨기기
    void GroundBtnsOff()
    {
        _goGroundBtns.SetActive(false);
    }

    // 수정 시작
    public void Set_EditMode()
    {
        // Cancels a pending hide from GroundBtnsOn so the buttons stay visible through edit mode.
        CancelInvoke("GroundBtnsOff");
        _goGroundBtns.SetActive(true);

        _goGround.SetActive(false);

        _Auto_CamPosition.Set_Destination(new Vector3(500f, 100f, 500f), 7f);
        _Auto_CamPosition.Set_Angle(new Vector3(70f, 0f, 0f), 7f);
        // Resets the zoom distance to the same value Update_Zoom forces in fixed play mode.
        _Auto_CamZoom._fPosZ = -1000f;

        _trBaseBoard.localEulerAngles = Vector3.zero;
        OnOff_BGCell(true);
        _bIsDrag = false;

        _goBtnCamMode.SetActive(false);

        // Edit mode enables all four controllers whether or not their device is placed, unlike
        // play mode which enables only the placed ones.
        _Control_Board.enabled = true;
        _Control_Drone.enabled = true;

        _Control_Car.enabled = true;

        _Control_Ball.enabled = true;

        _goControl_Input_BaseBoard.SetActive(false);
        _goControl_Input_Drone.SetActive(false);
        _goControl_Input_Car.SetActive(false);
        _goControl_Input_Ball.SetActive(false);

        // ZOOM has no branch in Change_CamMode, so the camera placement comes from the two calls
        // above and this only records the mode.
        Change_CamMode(ECAMMODE.ZOOM);

        if (_bIsBoard == true)
        {
            _goUIBaseBoard.SetActive(true);
            _goBtnBaseBoardSetting.SetActive(true);
        }

        if (_bIsDrone == true)
        {
            // Each reset zeroes velocity and spin and restores the start position captured in
            // Put_Object. This undoes whatever happened during play.
            Reset_DronePosition();
            _goBtnDroneSetting.SetActive(true);

            _Main._goBulletNumUI_BL.SetActive(false);
        }

        if (_bIsCar == true)
        {
            Reset_CarPosition();
            _goBtnCarSetting.SetActive(true);
        }

        if (_bIsBowlingPin == true)
        {
            Reset_BowlingPinPosition();
        }

        if (_bIsBall == true)
        {
            Reset_BallPosition();
            _goBtnBallSetting.SetActive(true);
        }

        if (_bIsTimer == true)
        {
            _goUITimer.SetActive(true);
            _goTimerUI.SetActive(true);
        }

        _goGameTimer.SetActive(false);

        // State 0 stops Update_GameTimer and makes Game_Success and Game_Fail ignore later calls.
        _nCurGameState = 0;

        _goSuccess.SetActive(false);
        _goFail.SetActive(false);

        _lblPoint.text = string.Empty;
        _nPoint = 0;
        _lblDestroy.text = string.Empty;
        _nDestroy = 0;

        // Clears each cell's per-round game element state. This is the step that touches all 100
        // slots.
        foreach (Each_BGCell ScrCell in _scrBG_Cell)
        {
            ScrCell.ResetGameElement();
        }
    }

    /// <summary>
    /// Zeroes the body's linear and angular velocity before teleporting, so no motion from play
    /// carries over to the restored pose.
    /// </summary>
    void Reset_DronePosition()
    {
        _Control_Drone._rbDrone.angularVelocity = Vector3.zero;
        _Control_Drone._rbDrone.velocity = Vector3.zero;
        _goDrone.transform.position = _v3PosDrone;
        _goDrone.transform.localEulerAngles = Vector3.zero;
    }

    void Reset_CarPosition()
    {
        _Control_Car._rbCar.angularVelocity = Vector3.zero;
        _Control_Car._rbCar.velocity = Vector3.zero;
        _goCar.transform.position = _v3PosCar;
        _goCar.transform.localEulerAngles = Vector3.zero;
    }
    /// <summary>
    /// Stands the pins upright with a -90 degree x rotation and sets them in a triangle of rows of
    /// 1, 2, 3 and 4 pins at z -30, -15, 0 and 15. Pins are spaced 18 apart on x within each row.
    /// </summary>
    public void Reset_BowlingPinPosition()
    {
        for (int i = 0; i < 10; i++)
        {
            _rbBowlingPin[i].angularVelocity = Vector3.zero;
            _rbBowlingPin[i].velocity = Vector3.zero;
            _trBowlingPin[i].localEulerAngles = new Vector3(-90f, 0f, 0f);
        }
        _trBowlingPin[0].localPosition = new Vector3(0f, 0f, -30f); // 1
        _trBowlingPin[1].localPosition = new Vector3(-9f, 0f, -15f); // 2
        _trBowlingPin[2].localPosition = new Vector3(9f, 0f, -15f); // 5
        _trBowlingPin[3].localPosition = new Vector3(-18f, 0f, 0f); // 3
        _trBowlingPin[4].localPosition = new Vector3(0f, 0f, 0f); // 9
        _trBowlingPin[5].localPosition = new Vector3(18f, 0f, 0f); // 8
        _trBowlingPin[6].localPosition = new Vector3(-27f, 0f, 15f); // 4
        _trBowlingPin[7].localPosition = new Vector3(-9f, 0f, 15f); // 7
        _trBowlingPin[8].localPosition = new Vector3(9f, 0f, 15f); // 6
        _trBowlingPin[9].localPosition = new Vector3(27f, 0f, 15f); // 10
    }

    void Reset_BallPosition()
    {
        _Control_Ball._rbBall.angularVelocity = Vector3.zero;
        _Control_Ball._rbBall.velocity = Vector3.zero;
        _goBall.transform.position = _v3PosBall;
        _goBall.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Handles a click on a grid cell. It opens the item UI, moves the selection effect to the cell
    /// and makes it current. With Space held it stamps the remembered selection onto the cell, and
    /// otherwise it adopts the cell's object type as the selection.
    /// </summary>
    public void ClickBG(int p_Num, Transform p_Transform, Each_BGCell p_Scr)
    {
        Open_BGCellItemUI();

        _goBGSelectEffect.transform.position = p_Transform.position;
        _curScrBG_Cell = p_Scr;

        // 선택된 아이템 UI를 모두 끔
        Hide_AllItemUI();

        // 스페이스바를 누른 상태면 create, put 
        if (Input.GetKey(KeyCode.Space) == true)
        {
            switch (_eSelObject)
            {
                case EObject.BOARD: Put_Object(_eSelObject); break;
                case EObject.DRONE: Put_Object(_eSelObject); break;
                case EObject.CAR: Put_Object(_eSelObject); break;
                // Bowling pins take the remembered rotation and game element on top of placement.
                // The other devices take only placement.
                case EObject.BOWLINGPIN: Put_Object(_eSelObject); _curScrBG_Cell.Set_Rotation(_fSelObjectRotation); _curScrBG_Cell.Set_GameElement(_eSelGameElement); break;
                case EObject.BALL: Put_Object(_eSelObject); break;
                case EObject.TIMER: Put_Object(_eSelObject); break;
                // Blocks and empty cells are rebuilt through Create_Object. Because Space is held,
                // Create_Object skips its level and rotation reset, and the remembered height,
                // rotation and element are applied afterwards.
                default: Create_Object(_eSelObject); _curScrBG_Cell.Set_Hight(_nSelObjectHight); _curScrBG_Cell.Set_Rotation(_fSelObjectRotation); _curScrBG_Cell.Set_GameElement(_eSelGameElement); break;
            }
            ShowSelItemUI();
        }
        else
        {
            _eSelObject = _curScrBG_Cell._eCurObject;
        }

        // 현재 선택된 Cell의 값으로 초기화
        _nSelObjectHight = _curScrBG_Cell._nLevel;
        _fSelObjectRotation = _curScrBG_Cell._fRotation;
        _eSelGameElement = _curScrBG_Cell._eCurGameElement;
    }
    /// <summary>
    /// Enables or disables each cell's click collider, so cells stop receiving clicks when turned
    /// off.
    /// </summary>
    public void OnOff_BGCell(bool p_OnOff)
    {
        foreach (Each_BGCell ScrCell in _scrBG_Cell)
        {
            ScrCell._colBtn.enabled = p_OnOff;
        }
    }

    /// <summary>
    /// Switches every cell's grid sprite at once between the two grid images. Passing true selects
    /// Img_Grid2 and passing false selects Img_Grid1.
    /// </summary>
    public void Change_BGCellspr(bool p_Over)
    {
        string strSprite;
        if (p_Over == true)
        {
            strSprite = "Img_Grid2";
        }
        else
        {
            strSprite = "Img_Grid1";
        }

        foreach (Each_BGCell ScrCell in _scrBG_Cell)
        {
            ScrCell._UISpr.spriteName = strSprite;
        }
    }

    public void Open_BGCellItemUI()
    {
        _Main._goControlUI_TL.SetActive(true);
    }

    /// <summary>
    /// Closing the item UI parks the selection effect at y 10000 and returns every cell to
    /// Img_Grid1.
    /// </summary>
    public void Close_BGCellItemUI()
    {
        _Main._goControlUI_TL.SetActive(false);

        _goBGSelectEffect.transform.localPosition = new Vector3(0, 10000, 0);

        Change_BGCellspr(false);
    }

    /// <summary>
    /// Rebuilds the current cell's contents. It destroys any block object and clears each device
    /// marker on the cell, resets the element to NORMAL, then instantiates the prefab for CUBE,
    /// CYLINDER or CUBESLASH. NONE, from Clear_Obj, leaves the cell empty. The result is parented
    /// to the object group at unit scale and at the cell position.
    /// </summary>
    public void Create_Object(EObject p_eObject)
    {
        // 자기 자신을 삭제
        Destroy(_curScrBG_Cell._goObject);

        // 다른 Cell에 놓여있는게 있으면 지움.
        if (_curScrBG_Cell._bIsPutBoard == true)
        {
            _curScrBG_Cell.Clear_Board();
        }

        if (_curScrBG_Cell._bIsPutDrone == true)
        {
            _curScrBG_Cell.Clear_Drone();
        }

        if (_curScrBG_Cell._bIsPutCar == true)
        {
            _curScrBG_Cell.Clear_Car();
        }

        if (_curScrBG_Cell._bIsPutBowlingPin == true)
        {
            _curScrBG_Cell.Clear_BowlingPin();
        }

        if (_curScrBG_Cell._bIsPutBall == true)
        {
            _curScrBG_Cell.Clear_Ball();
        }

        if (_curScrBG_Cell._bIsPutTimer == true)
        {
            _curScrBG_Cell.Clear_Timer();
            _goTimerUI.SetActive(false);
        }

        // The element is reset even when Space is held. ClickBG then reapplies the remembered
        // element after this call returns.
        _curScrBG_Cell._eCurGameElement = EGameElement.NORMAL;

        switch (p_eObject)
        {
            case EObject.CUBE:
                GameObject goObject = Instantiate(_goObj_Cube);
                Each_Cube ScrCube = goObject.GetComponent<Each_Cube>();
                if (ScrCube != null)
                {
                    ScrCube._Each_BGCell = _curScrBG_Cell;
                    // Only cubes get a back reference to this controller, alongside their cell.
                    ScrCube._Control_Input = this;
                }
                _curScrBG_Cell._goObject = goObject;
                _curScrBG_Cell._Each_Cube = ScrCube;
                break;
            case EObject.CYLINDER:
                goObject = Instantiate(_goObj_Cylinder);
                Each_Cylinder ScrCylinder = goObject.GetComponent<Each_Cylinder>();
                if (ScrCylinder != null)
                {
                    ScrCylinder._Each_BGCell = _curScrBG_Cell;
                }
                _curScrBG_Cell._goObject = goObject;
                break;
            case EObject.CUBESLASH:
                goObject = Instantiate(_goObj_CubeSlash);
                Each_CubeSlash ScrCubeSlash = goObject.GetComponent<Each_CubeSlash>();
                if (ScrCubeSlash != null)
                {
                    ScrCubeSlash._Each_BGCell = _curScrBG_Cell;
                }
                _curScrBG_Cell._goObject = goObject;
                _curScrBG_Cell._Each_CubeSlash = ScrCubeSlash;
                break;
            default:
                break;
        }
        if (_curScrBG_Cell._goObject != null)
        {
            _curScrBG_Cell._goObject.transform.parent = _trGrpObject;
            _curScrBG_Cell._goObject.transform.localScale = Vector3.one;
            _curScrBG_Cell._goObject.transform.position = _curScrBG_Cell.transform.position;
        }
        _curScrBG_Cell._eCurObject = p_eObject;
        _eSelObject = p_eObject;

        // A plain, non-Space creation starts a block at level 1 with rotation 0 and copies the
        // cell's values into the selection. A Space creation leaves both for ClickBG to set.
        if (Input.GetKey(KeyCode.Space) == false)
        {
            if (p_eObject == EObject.CUBE || p_eObject == EObject.CYLINDER || p_eObject == EObject.CUBESLASH)
            {
                _curScrBG_Cell._nLevel = 1;
                _curScrBG_Cell._fRotation = 0f;
            }
            _nSelObjectHight = _curScrBG_Cell._nLevel;
            _fSelObjectRotation = _curScrBG_Cell._fRotation;
            _eSelGameElement = _curScrBG_Cell._eCurGameElement;
        }
    }

    /// <summary>
    /// Places a single-instance device on the current cell after clearing the cell the same way
    /// Create_Object does. Each device can live on one cell only: the previous holder is cleared
    /// unless it is this same cell. The world pose after the offsets is stored as the device's
    /// reset position.
    /// </summary>
    public void Put_Object(EObject p_eObject)
    {
        // 자기 자신을 삭제
        Destroy(_curScrBG_Cell._goObject);

        // 다른 Cell에 놓여있는게 있으면 지움.
        if (_curScrBG_Cell._bIsPutBoard == true)
        {
            _curScrBG_Cell.Clear_Board();
        }

        if (_curScrBG_Cell._bIsPutDrone == true)
        {
            _curScrBG_Cell.Clear_Drone();
        }

        if (_curScrBG_Cell._bIsPutCar == true)
        {
            _curScrBG_Cell.Clear_Car();
        }

        if (_curScrBG_Cell._bIsPutBowlingPin == true)
        {
            _curScrBG_Cell.Clear_BowlingPin();
        }

        if (_curScrBG_Cell._bIsPutBall == true)
        {
            _curScrBG_Cell.Clear_Ball();
        }

        if (_curScrBG_Cell._bIsPutTimer == true)
        {
            _curScrBG_Cell.Clear_Timer();
            _goTimerUI.SetActive(false);
        }

        switch (p_eObject)
        {
            case EObject.BOARD:
                if (_selScrBaseBoard != null && _selScrBaseBoard != _curScrBG_Cell)
                {
                    _selScrBaseBoard.Clear_Board();
                }
                _selScrBaseBoard = _curScrBG_Cell;
                _bIsBoard = true;
                _goBtnBaseBoardSetting.SetActive(true);
                _goUIBaseBoard.SetActive(true);
                _goUIBaseBoard.transform.position = _curScrBG_Cell.transform.position;
                // The offset is added in parent-local space after setting the world position. It
                // shifts 50 on x and -50 on z, with the y lift varying per device: 3 for drone, 5
                // for car, 15 for ball.
                _goUIBaseBoard.transform.localPosition += new Vector3(50f, 0f, -50f);
                _curScrBG_Cell._bIsPutBoard = true;
                _curScrBG_Cell._eCurObject = p_eObject;
                _eSelObject = p_eObject;
                break;
            case EObject.DRONE:
                if (_selScrDrone != null && _selScrDrone != _curScrBG_Cell)
                {
                    _selScrDrone.Clear_Drone();
                }

                // Drone and car exclude each other. Placing a drone clears the car's cell, and the
                // CAR case clears the drone's cell.
                if (_selScrCar != null)
                {
                    _selScrCar.Clear_Car();
                }

                _selScrDrone = _curScrBG_Cell;
                _bIsDrone = true;
                _goBtnDroneSetting.SetActive(true);
                _goDrone.SetActive(true);
                _goDrone.transform.position = _curScrBG_Cell.transform.position;
                _goDrone.transform.localPosition += new Vector3(50f, 3f, -50f);
                _v3PosDrone = _goDrone.transform.position;

                _curScrBG_Cell._bIsPutDrone = true;
                _Click_CodingDrone._Each_BGCell = _curScrBG_Cell;
                _curScrBG_Cell._eCurObject = p_eObject;
                _eSelObject = p_eObject;
                break;
            case EObject.CAR:
                if (_selScrCar != null && _selScrCar != _curScrBG_Cell)
                {
                    _selScrCar.Clear_Car();
                }

                if (_selScrDrone != null)
                {
                    _selScrDrone.Clear_Drone();
                }

                _selScrCar = _curScrBG_Cell;
                _bIsCar = true;
                _goBtnCarSetting.SetActive(true);
                _goCar.SetActive(true);
                _goCar.transform.position = _curScrBG_Cell.transform.position;
                _goCar.transform.localPosition += new Vector3(50f, 5f, -50f);
                _v3PosCar = _goCar.transform.position;

                _curScrBG_Cell._bIsPutCar = true;
                _Click_CodingCar._Each_BGCell = _curScrBG_Cell;
                _curScrBG_Cell._eCurObject = p_eObject;
                _eSelObject = p_eObject;
                break;
            case EObject.BOWLINGPIN:
                if (_selScrBowlingPin != null && _selScrBowlingPin != _curScrBG_Cell)
                {
                    _selScrBowlingPin.Clear_BowlingPin();
                }
                _selScrBowlingPin = _curScrBG_Cell;
                // Pins are restacked in their local layout before the group moves, so a freshly
                // placed group always starts upright.
                Reset_BowlingPinPosition();
                _bIsBowlingPin = true;
                _goGrpBowlingPin.SetActive(true);
                _goGrpBowlingPin.transform.position = _curScrBG_Cell.transform.position;
                _goGrpBowlingPin.transform.localEulerAngles = Vector3.zero;
                _goGrpBowlingPin.transform.localPosition += new Vector3(50f, 0f, -50f);
                _v3PosBowlingPin = _goGrpBowlingPin.transform.position;
                _curScrBG_Cell._bIsPutBowlingPin = true;
                _Click_BowlingPin._Each_BGCell = _curScrBG_Cell;
                _curScrBG_Cell._eCurObject = p_eObject;
                _eSelObject = p_eObject;
                break;
            case EObject.BALL:
                if (_selScrBall != null && _selScrBall != _curScrBG_Cell)
                {
                    _selScrBall.Clear_Ball();
                }
                _selScrBall = _curScrBG_Cell;
                _bIsBall = true;
                _goBtnBallSetting.SetActive(true);
                _goBall.SetActive(true);
                _goBall.transform.position = _curScrBG_Cell.transform.position;
                _goBall.transform.localEulerAngles = Vector3.zero;
                _goBall.transform.localPosition += new Vector3(50f, 15f, -50f);
                _v3PosBall = _goBall.transform.position;
                _curScrBG_Cell._bIsPutBall = true;
                _Click_Ball._Each_BGCell = _curScrBG_Cell;
                _curScrBG_Cell._eCurObject = p_eObject;
                _eSelObject = p_eObject;
                break;
            case EObject.TIMER:
                if (_selScrTimer != null && _selScrTimer != _curScrBG_Cell)
                {
                    _selScrTimer.Clear_Timer();
                }
                _selScrTimer = _curScrBG_Cell;
                _bIsTimer = true;
                _goUITimer.SetActive(true);
                _goUITimer.transform.position = _curScrBG_Cell.transform.position;
                _goUITimer.transform.localPosition += new Vector3(50f, 0f, -50f);

                _curScrBG_Cell._bIsPutTimer = true;
                // Unlike the other devices, the timer stores no reset position and sets no click
                // handler's cell.
                _goTimerUI.SetActive(true);

                _curScrBG_Cell._eCurObject = p_eObject;
                _eSelObject = p_eObject;
                break;
            default:
                break;
        }
    }

    public void Use_Board()
    {
        Put_Object(EObject.BOARD);
    }

    public void Put_Drone()
    {
        Put_Object(EObject.DRONE);
    }

    public void Put_Car()
    {
        Put_Object(EObject.CAR);
    }

    public void Put_BowlingPin()
    {
        Put_Object(EObject.BOWLINGPIN);
    }

    public void Put_Ball()
    {
        Put_Object(EObject.BALL);
    }

    public void Use_Timer()
    {
        Put_Object(EObject.TIMER);
    }

    /// <summary>
    /// Empties the current cell by running Create_Object with NONE, which destroys the block and
    /// clears device markers without instantiating anything.
    /// </summary>
    public void Clear_Obj()
    {
        Create_Object(EObject.NONE);
    }

    public void Create_Cube1()
    {
        if (Input.GetKey(KeyCode.Space) == true) // 창을 닫을때도 스페이스바를 누르고 있으면 닫고나서 생성됨
        {
            return;
        }
        Create_Object(EObject.CUBE);
    }

    public void Create_Cylinder1()
    {
        if (Input.GetKey(KeyCode.Space) == true) // 창을 닫을때도 스페이스바를 누르고 있으면 닫고나서 생성됨
        {
            return;
        }
        Create_Object(EObject.CYLINDER);
    }

    public void Create_CubeSlash1()
    {
        if (Input.GetKey(KeyCode.Space) == true) // 창을 닫을때도 스페이스바를 누르고 있으면 닫고나서 생성됨
        {
            return;
        }
        Create_Object(EObject.CUBESLASH);
    }

    /// <summary>
    /// Deactivates all ten item panels. Each slot must be assigned, as every one is touched.
    /// </summary>
    public void Hide_AllItemUI()
    {
        foreach (GameObject UI in _goSelectItemUI)
        {
            UI.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the one panel matching the current cell's object. For block types it also writes the
    /// cell's level into that type's height label.
    /// </summary>
    public void ShowSelItemUI()
    {
        if (_curScrBG_Cell == null)
        {
            return;
        }
        switch (_curScrBG_Cell._eCurObject)
        {
            case EObject.BOARD: _goSelectItemUI[0].SetActive(true); break;
            case EObject.DRONE: _goSelectItemUI[1].SetActive(true); break;
            case EObject.CAR: _goSelectItemUI[2].SetActive(true); break;
            case EObject.BOWLINGPIN: _goSelectItemUI[3].SetActive(true); break;
            case EObject.BALL: _goSelectItemUI[4].SetActive(true); break;
            case EObject.CYLINDER:
                _goSelectItemUI[5].SetActive(true);
                _lblCylinderHight.text = _curScrBG_Cell._nLevel.ToString();
                break;
            case EObject.CUBE:
                _goSelectItemUI[6].SetActive(true);
                _lblCubeHight.text = _curScrBG_Cell._nLevel.ToString();
                break;
            case EObject.CUBESLASH:
                _goSelectItemUI[7].SetActive(true);
                _lblCubeSlashHight.text = _curScrBG_Cell._nLevel.ToString();
                break;
            case EObject.TIMER: _goSelectItemUI[8].SetActive(true); break;
            // Index 9 is the panel for an empty cell.
            case EObject.NONE: _goSelectItemUI[9].SetActive(true); break;
            default: break;
        }
    }

    /// <summary>
    /// Formats _nSetTimer as MM:SS. For example, 125 gives floor(125 / 60) = 2 minutes and 125 -
    /// 120 = 5 seconds, shown as 02:05.
    /// </summary>
    public void SetTimer()
    {
        _strTimer_M = string.Format("{0:d2}", (int)Mathf.Floor(_nSetTimer / 60f));
        _strTimer_S = string.Format("{0:d2}", (int)Mathf.Floor(_nSetTimer - (Mathf.Floor(_nSetTimer / 60f)) * 60f));
        _lblTimer.text = _strTimer_M + ":" + _strTimer_S;
    }

    #region Update

    void Update()
    {
        // The camera handlers run before key input, and key input runs before the timer updates.
        // Each handler applies its own mode checks.
        Update_RotateScreen();

        Update_Zoom();

        Update_KeyInput();

        Update_TimerUI();

        Update_GameTimer();
    }

    /// <summary>
    /// Rotates the outer camera by mouse drag. In play mode this works only in FREE mode, while
    /// edit mode always allows it, and it never runs while a device setting panel is open. Presses
    /// within 120 px of the left edge (unless FREE) or 70 px of the top are ignored.
    /// </summary>
    void Update_RotateScreen()
    {
        if (_curCamMode != ECAMMODE.FREE && _bIsStart == true)
        {
            return;
        }

        if (_bIsBaseBoardSetting == true)
        {
            return;
        }
        if (_bIsDroneSetting == true)
        {
            return;
        }
        if (_bIsCarSetting == true)
        {
            return;
        }
        if (_bIsBallSetting == true)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0) == true)
        {
            if (Input.mousePosition.x < 120f && _curCamMode != ECAMMODE.FREE)
            {
                return;
            }
            if ((Screen.height - Input.mousePosition.y) < 70f)
            {
                return;
            }
            if (_Auto_CamPosition.enabled == true)
            {
                // Disables the camera position helper before the drag starts, presumably so its
                // automatic placement stops running against the manual rotation.
                _Auto_CamPosition.DisableScript();
            }
            _bIsDrag = true;
            _fClickX = Input.mousePosition.x;
            _fClickY = Input.mousePosition.y;

            _fCurCamX = _trCameraOuter.localEulerAngles.x;
            _fCurCamY = _trCameraOuter.localEulerAngles.y;
        }

        // Release is checked before the drag is applied, so a frame that sees the release does not
        // rotate again.
        if (Input.GetMouseButtonUp(0) == true)
        {
            _bIsDrag = false;
        }

        if (_bIsDrag == true)
        {
            // Vertical drag tilts and horizontal drag turns, both scaled by screen size. Dragging
            // up half the screen height gives 50, lowering the tilt by 50 degrees. Dragging right
            // a full width gives -300, adding 300 degrees of turn.
            _fDistanceX = (Input.mousePosition.y - _fClickY) / Screen.height * 100f;
            _fDistanceY = -(Input.mousePosition.x - _fClickX) / Screen.width * 300f;

            float fCamX = _fCurCamX - _fDistanceX;
            float fCamY = _fCurCamY - _fDistanceY;

            // Tilt is clamped to between 5 and 90 degrees. Turn is left unclamped because it wraps
            // around.
            if (fCamX < 5f)
            {
                fCamX = 5f;
            }
            else if (fCamX > 90f)
            {
                fCamX = 90f;
            }

            _trCameraOuter.localEulerAngles = new Vector3(fCamX, fCamY, 0f);
        }
    }

    /// <summary>
    /// Steps the zoom distance by 100 per scroll event, kept between -1500 and -500. For example,
    /// -600 scrolled up gives -500, and a further scroll up is refused because -500 is not below
    /// -500. The same edge and setting-panel exclusions as rotation apply.
    /// </summary>
    void Update_Zoom()
    {
        // In play mode outside FREE, scrolling is ignored, and FIX also pins the zoom at -1000
        // every frame.
        if (_bIsStart == true && _curCamMode != ECAMMODE.FREE)
        {
            if (_curCamMode == ECAMMODE.FIX)
            {
                _Auto_CamZoom._fPosZ = -1000f;
            }
            return;
        }

        if (_bIsBaseBoardSetting == true)
        {
            return;
        }
        if (_bIsDroneSetting == true)
        {
            return;
        }
        if (_bIsCarSetting == true)
        {
            return;
        }
        if (_bIsBallSetting == true)
        {
            return;
        }

        if (Input.mousePosition.x < 120f && _curCamMode != ECAMMODE.FREE)
        {
            return;
        }
        if ((Screen.height - Input.mousePosition.y) < 70f)
        {
            return;
        }

        if (Input.mouseScrollDelta.y > 0f && _Auto_CamZoom._fPosZ < -500f)
        {
            _Auto_CamZoom._fPosZ += 100f;
        }
        else if (Input.mouseScrollDelta.y < 0f && _Auto_CamZoom._fPosZ > -1500f)
        {
            _Auto_CamZoom._fPosZ -= 100f;
        }
    }

    /// <summary>
    /// Space press refreshes the item panel for the current cell in edit mode, and Space release
    /// hides all panels. Arrow keys edit the selected cell only in edit mode. Each arrow edit
    /// copies the cell's new value back into the remembered selection.
    /// </summary>
    void Update_KeyInput()
    {
        // 아이템 부분 ui
        if (Input.GetKeyDown(KeyCode.Space) == true) // ( 스페이스바를 누르면
        {
            if (_bIsStart == false)
            {
                Hide_AllItemUI();
                ShowSelItemUI();
            }
        }
        else if (Input.GetKeyUp(KeyCode.Space) == true) // ) 스페이스바를 떼면
        {
            Hide_AllItemUI();
        }

        // BG 선택 부분
        if (_curScrBG_Cell == null)
        {
            return;
        }

        if (_bIsStart == true)
        {
            return;
        }

        // Up and Left act on key press, while Down and Right act on key release. Only one arrow
        // branch runs per frame, in this order.
        if (Input.GetKeyDown(KeyCode.UpArrow) == true)
        {
            _curScrBG_Cell.Key_Up();
            _nSelObjectHight = _curScrBG_Cell._nLevel;
        }
        else if (Input.GetKeyUp(KeyCode.DownArrow) == true)
        {
            _curScrBG_Cell.Key_Down();
            _nSelObjectHight = _curScrBG_Cell._nLevel;
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow) == true)
        {
            _curScrBG_Cell.Key_Left();
            _fSelObjectRotation = _curScrBG_Cell._fRotation;
            _eSelGameElement = _curScrBG_Cell._eCurGameElement;
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow) == true)
        {
            _curScrBG_Cell.Key_Right();
            _fSelObjectRotation = _curScrBG_Cell._fRotation;
            _eSelGameElement = _curScrBG_Cell._eCurGameElement;
        }
    }

    /// <summary>
    /// Keeps the timer UI over its world anchor in edit mode. The anchor's screen point is shifted
    /// so the origin is at the screen centre when it is in front of the camera (positive z), and
    /// parked at y 10000 when it is behind.
    /// </summary>
    public void Update_TimerUI()
    {
        if (_bIsStart == true)
        {
            return;
        }
        _trTimerUI.localPosition = _cam.WorldToScreenPoint(_trTimerUIPotion.position);
        if (_trTimerUI.localPosition.z > 0f)
        {
            _trTimerUI.localPosition = new Vector3(_trTimerUI.localPosition.x - Screen.width / 2f, _trTimerUI.localPosition.y - Screen.height / 2f, 0f);
        }
        else
        {
            _trTimerUI.localPosition = new Vector3(0f, 10000f, 0f);
        }
    }

    /// <summary>
    /// Advances the game clock in play mode only, while the state is not 0 and a timer is placed. A
    /// zero setting counts up and caps at 3599.999 seconds, shown as 59:59.99. A countdown clamps
    /// at 0 and calls Game_Fail, which sets state 0 and stops further updates.
    /// </summary>
    public void Update_GameTimer()
    {
        if (_bIsStart == false)
        {
            return;
        }
        if (_nCurGameState == 0)
        {
            return;
        }
        if (_bIsTimer == false)
        {
            return;
        }

        if (_nSetTimer == 0)
        {
            _fCurTime = _fCurTime + Time.deltaTime;
            if (_fCurTime >= 3599.999f)
            {
                _fCurTime = 3599.999f;
            }
        }
        else
        {
            if (_fCurTime > 0f)
            {
                _fCurTime = _fCurTime - Time.deltaTime;
            }
            if (_fCurTime <= 0f)
            {
                _fCurTime = 0f;

                Game_Fail();
            }
        }

        // Formats MM:SS.CC. For example, 75.5 gives 1 minute, 75 - 60 = 15 seconds and (0.5 * 100)
        // = 50 hundredths, shown as 01:15.50.
        _strTimer_M = string.Format("{0:d2}", (int)Mathf.Floor(_fCurTime / 60));
        _strTimer_S = string.Format("{0:d2}", (int)Mathf.Floor(_fCurTime - (Mathf.Floor(_fCurTime / 60)) * 60));
        _strTimer_C = string.Format("{0:d2}", (int)((_fCurTime - Mathf.Floor(_fCurTime)) * 100));
        _lblGameTimer.text = _strTimer_M + ":" + _strTimer_S + "." + _strTimer_C;
    }
    #endregion

    #region DeviceSetting
    #region BaseBoardSetting
    /// <summary>
    /// Opens the board input page. It sets the setting flag that freezes camera rotation and zoom,
    /// centres Main's control panel, and shows only this page. It hides the ground buttons, the
    /// cell item UI, all setting buttons and every placed object until HideInputBox restores them.
    /// </summary>
    public void ShowBoardInputBox()
    {
        _bIsBaseBoardSetting = true;

        _Main._goControlUI_C.SetActive(true);
        _Main._goControlUI_C.transform.localPosition = new Vector3(0f, 0f, 0f);
        _goControl_Input_BaseBoard.SetActive(true);
        _goControl_Input_Drone.SetActive(false);
        _goControl_Input_Car.SetActive(false);
        _goControl_Input_Ball.SetActive(false);

        _goGroundBtns.SetActive(false);
        Close_BGCellItemUI();

        _goBtnBaseBoardSetting.SetActive(false);
        _goBtnDroneSetting.SetActive(false);
        _goBtnCarSetting.SetActive(false);
        _goBtnBallSetting.SetActive(false);

        _goUIBaseBoard.SetActive(false);
        _goDrone.SetActive(false);
        _goCar.SetActive(false);
        _goBall.SetActive(false);
        _goUITimer.SetActive(false);
        _goTimerUI.SetActive(false);
        _goGrpBowlingPin.SetActive(false);
        _goGroundObject.SetActive(false);
    }
    #endregion
    #region DroneSetting
    /// <summary>
    /// Same sequence as ShowBoardInputBox, with the drone page as the only one shown.
    /// </summary>
    public void ShowDroneInputBox()
    {
        _bIsDroneSetting = true;

        _Main._goControlUI_C.SetActive(true);
        _Main._goControlUI_C.transform.localPosition = new Vector3(0f, 0f, 0f);
        _goControl_Input_BaseBoard.SetActive(false);
        _goControl_Input_Drone.SetActive(true);
        _goControl_Input_Car.SetActive(false);
        _goControl_Input_Ball.SetActive(false);

        _goGroundBtns.SetActive(false);
        Close_BGCellItemUI();

        _goBtnBaseBoardSetting.SetActive(false);
        _goBtnDroneSetting.SetActive(false);
        _goBtnCarSetting.SetActive(false);
        _goBtnBallSetting.SetActive(false);

        _goUIBaseBoard.SetActive(false);
        _goDrone.SetActive(false);
        _goCar.SetActive(false);
        _goBall.SetActive(false);
        _goUITimer.SetActive(false);
        _goTimerUI.SetActive(false);
        _goGrpBowlingPin.SetActive(false);
        _goGroundObject.SetActive(false);
    }
    #endregion
    #region CarSetting
    /// <summary>
    /// Same sequence as ShowBoardInputBox, with the car page as the only one shown.
    /// </summary>
    public void ShowCarInputBox()
    {
        _bIsCarSetting = true;

        _Main._goControlUI_C.SetActive(true);
        _Main._goControlUI_C.transform.localPosition = new Vector3(0f, 0f, 0f);
        _goControl_Input_BaseBoard.SetActive(false);
        _goControl_Input_Drone.SetActive(false);
        _goControl_Input_Car.SetActive(true);
        _goControl_Input_Ball.SetActive(false);

        _goGroundBtns.SetActive(false);
        Close_BGCellItemUI();

        _goBtnBaseBoardSetting.SetActive(false);
        _goBtnDroneSetting.SetActive(false);
        _goBtnCarSetting.SetActive(false);
        _goBtnBallSetting.SetActive(false);

        _goUIBaseBoard.SetActive(false);
        _goDrone.SetActive(false);
        _goCar.SetActive(false);
        _goBall.SetActive(false);
        _goUITimer.SetActive(false);
        _goTimerUI.SetActive(false);
        _goGrpBowlingPin.SetActive(false);
        _goGroundObject.SetActive(false);
    }
    #endregion
    #region BallSetting
    /// <summary>
    /// Same sequence as ShowBoardInputBox, with the ball page as the only one shown.
    /// </summary>
    public void ShowBallInputBox()
    {
        _bIsBallSetting = true;

        _Main._goControlUI_C.SetActive(true);
        _Main._goControlUI_C.transform.localPosition = new Vector3(0f, 0f, 0f);
        _goControl_Input_BaseBoard.SetActive(false);
        _goControl_Input_Drone.SetActive(false);
        _goControl_Input_Car.SetActive(false);
        _goControl_Input_Ball.SetActive(true);

        _goGroundBtns.SetActive(false);
        Close_BGCellItemUI();

        _goBtnBaseBoardSetting.SetActive(false);
        _goBtnDroneSetting.SetActive(false);
        _goBtnCarSetting.SetActive(false);
        _goBtnBallSetting.SetActive(false);

        _goUIBaseBoard.SetActive(false);
        _goDrone.SetActive(false);
        _goCar.SetActive(false);
        _goBall.SetActive(false);
        _goUITimer.SetActive(false);
        _goTimerUI.SetActive(false);
        _goGrpBowlingPin.SetActive(false);
        _goGroundObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Closes any setting page. It clears all four setting flags, re-enabling camera rotation and
    /// zoom, and moves the panel to y 1000 rather than deactivating it. It then re-shows each
    /// placed device and lets the drone set its cannon. In edit mode it also restores the ground
    /// buttons and the setting buttons of placed devices.
    /// </summary>
    public void HideInputBox()
    {
        _bIsBaseBoardSetting = false;
        _bIsDroneSetting = false;
        _bIsCarSetting = false;
        _bIsBallSetting = false;

        _Main._goControlUI_C.transform.localPosition = new Vector3(0f, 1000f, 0f);
        _goGroundObject.SetActive(true);
        Hide_AllItemUI();

        if (_bIsBoard == true)
        {
            _goUIBaseBoard.SetActive(true);
        }
        if (_bIsDrone == true)
        {
            _goDrone.SetActive(true);
            _Control_Drone.SetCannon();
        }
        if (_bIsCar == true)
        {
            _goCar.SetActive(true);
        }
        if (_bIsBall == true)
        {
            _goBall.SetActive(true);
        }
        if (_bIsBowlingPin == true)
        {
            _goGrpBowlingPin.SetActive(true);
        }
        if (_bIsTimer == true)
        {
            _goUITimer.SetActive(true);
            _goTimerUI.SetActive(true);
        }

        if (_bIsStart == false)
        {
            _goGroundBtns.SetActive(true);

            if (_bIsBoard == true)
            {
                _goBtnBaseBoardSetting.SetActive(true);
            }
            if (_bIsDrone == true)
            {
                _goBtnDroneSetting.SetActive(true);
            }
            if (_bIsCar == true)
            {
                _goBtnCarSetting.SetActive(true);
            }
            if (_bIsBall == true)
            {
                _goBtnBallSetting.SetActive(true);
            }

        }
    }
    #endregion

    #region GameElement
    /// <summary>
    /// Arrive and goal events count as success, while danger and out events count as failure.
    /// </summary>
    public void Game_Arrive()
    {
        Game_Success();
    }

    public void Game_Danger()
    {
        Game_Fail();
    }

    public void Game_Goal()
    {
        Game_Success();
    }

    public void Game_Out()
    {
        Game_Fail();
    }

    public void Game_GetPoint()
    {
        _nPoint++;
        _lblPoint.text = _nPoint.ToString();
    }

    /// <summary>
    /// Succeeds when the destroyed count reaches the total. With _nDestroy 3, the third call shows
    /// 3/3 and calls Game_Success.
    /// </summary>
    public void Game_ItemDestroy()
    {
        _nCurDestroy++;
        _lblDestroy.text = _nCurDestroy.ToString() + "/" + _nDestroy.ToString();
        if (_nCurDestroy == _nDestroy)
        {
            Game_Success();
        }
    }

    /// <summary>
    /// Only state 1 accepts a result, and setting 0 afterwards means the first success or failure
    /// in a round wins and later calls do nothing.
    /// </summary>
    public void Game_Success()
    {
        if (_nCurGameState != 1)
        {
            return;
        }

        _goSuccess.SetActive(true);
        _nCurGameState = 0;
    }

    public void Game_Fail()
    {
        if (_nCurGameState != 1)
        {
            return;
        }

        _goFail.SetActive(true);
        _nCurGameState = 0;
    }
    #endregion

    // button click func
    public void Start_Edit()
    {
        _bIsStart = !_bIsStart;

        // 수정 시작 버튼이 눌러지면
        if (_bIsStart == true)
        {
            _UISprStartIcon.spriteName = "Icon_Edit";
            Set_CodingPlay(); // 코딩 시작

            Close_BGCellItemUI();
            _Main._goLoadSave.SetActive(false);
        }
        // 코딩 시작 버튼이 눌러지면 
        else
        {
            _UISprStartIcon.spriteName = "Icon_Start";
            Set_EditMode(); // 수정 시작

            // 사용 가능한 기기 종류 체크
            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXDashboardPlayer:
                case RuntimePlatform.LinuxPlayer: _Main._goLoadSave.SetActive(false); break;
                default: _Main._goLoadSave.SetActive(true); break;
            }
        }
    }
    /// <summary>
    /// Forces play mode whatever the current mode is, reruns Set_CodingPlay, hides both result
    /// panels, then makes three calls on Main's robot connector.
    /// </summary>
    public void GameReset()
    {
        _bIsStart = true;
        _UISprStartIcon.spriteName = "Icon_Edit";
        Set_CodingPlay(); // 코딩 시작
        Close_BGCellItemUI();

        _trBaseBoard.localEulerAngles = Vector3.zero;
        _bIsDrag = false;

        _goSuccess.SetActive(false);
        _goFail.SetActive(false);

        _Main._RobotConnector.disuseMotion();
        _Main._RobotConnector.disuseAltitude();
        _Main._RobotConnector.Change_Ratio(1);
          

    }
}
