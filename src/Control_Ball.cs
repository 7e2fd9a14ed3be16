/*
 * Drives a physics ball from a robot controller's sticks and buttons. Each frame, Update reads
 * RobotConnector, rescales the sticks to 0–1023 and latches the button flags. Four
 * Each_Control_Ball slots (forward, back, left, right) expose _nFinalOutValue, and FixedUpdate
 * reads these as two opposing pairs to push the rigidbody once Control_Input reports a start. The
 * UI picks one slot with Select_EachControl and binds it with a Link_ method, or fills all four
 * with AutoSetting. ChangeSlide cycles the ball's drag.
 */
using UnityEngine;

public class Control_Ball : MonoBehaviour
{
    public RobotConnector _RobotConnector;
    public Control_Input _Control_Input;

    /// <summary>
    /// Stick values after Value_Codron2Joy, in the range 0 to 1023 with centre near 512.
    /// </summary>
    public int _nLX;
    public int _nLY;
    public int _nRX;
    public int _nRY;

    /// <summary>
    /// Latched button states: set when the connector reports 1, cleared on 3, and left unchanged
    /// for any other value.
    /// </summary>
    public bool _bSh_L;
    public bool _bSh_R;
    public bool _bReset;
    public bool _bPair;
    public bool _bTrim_L;
    public bool _bTrim_R;
    public bool _bTrim_F;
    public bool _bTrim_B;

    public Each_Control_Ball _scrEachControl_F;
    public Each_Control_Ball _scrEachControl_B;
    public Each_Control_Ball _scrEachControl_L;
    public Each_Control_Ball _scrEachControl_R;

    /// <summary>
    /// Slot that the Link_ methods and Unlink_Port act on; it stays null until a slot is selected,
    /// and those methods do nothing while it is null.
    /// </summary>
    public Each_Control_Ball _scrCur_EachControl;

    public Rigidbody _rbBall;
    public Transform _trBall;

    public Transform _trLeft;
    public Transform _trForward;

    public Transform _trCaseBallTail3;

    public UILabel _UILblSlideNum;

    /// <summary>
    /// Slide level 3, 2 or 1, paired with drag 0.5, 2 and 4; a higher level means less drag, so the
    /// ball slides further.
    /// </summary>
    public int _nBallSlide = 3;

    void Start()
    {

    }

    /// <summary>
    /// Moves the selection mark from the previous slot to p_Scr; p_Scr is dereferenced, so it must
    /// not be null.
    /// </summary>
    public void Select_EachControl(Each_Control_Ball p_Scr)
    {
        if (_scrCur_EachControl != null)
        {
            _scrCur_EachControl._UISprSelectMark.enabled = false;
        }
        _scrCur_EachControl = p_Scr;
        _scrCur_EachControl._UISprSelectMark.enabled = true;
    }
    public void Unlink_Port()
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl._UILblPortName.text = "?";
        _scrCur_EachControl.Unlink();
    }

    /// <summary>
    /// Each Link_ method unlinks the slot first so the old binding is dropped, then sets the label
    /// and binds an analog index: 0 LX, 1 LY, 2 RX, 3 RY.
    /// </summary>
    public void Link_A_LX() // 0
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Left X";
        _scrCur_EachControl.Set_Analog(0);
    }
    public void Link_A_LY() // 1
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Left Y";
        _scrCur_EachControl.Set_Analog(1);
    }
    public void Link_A_RX() // 2
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Right X";
        _scrCur_EachControl.Set_Analog(2);
    }
    public void Link_A_RY() // 3
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Right Y";
        _scrCur_EachControl.Set_Analog(3);
    }

    /// <summary>
    /// Digital bindings use indices 4 to 11 in the order of the button flags; the label text is
    /// what the UI shows for that button.
    /// </summary>
    public void Link_D_Sh_L() // 4
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Speed";
        _scrCur_EachControl.Set_Digital(4);
    }
    public void Link_D_Sh_R() // 5
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "LED";
        _scrCur_EachControl.Set_Digital(5);
    }
    public void Link_D_Reset() // 6
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Resrt";
        _scrCur_EachControl.Set_Digital(6);
    }
    public void Link_D_Pair() // 7
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Pair";
        _scrCur_EachControl.Set_Digital(7);
    }
    public void Link_D_Trim_L() // 8
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Trim L";
        _scrCur_EachControl.Set_Digital(8);
    }
    public void Link_D_Trim_R() // 9
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Trim R";
        _scrCur_EachControl.Set_Digital(9);
    }
    public void Link_D_Trim_F() // 10
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Trim F";
        _scrCur_EachControl.Set_Digital(10);
    }
    public void Link_D_Trim_B() // 11
    {
        if (_scrCur_EachControl == null)
        {
            return;
        }
        _scrCur_EachControl.Unlink();
        _scrCur_EachControl._UILblPortName.text = "Trim B";
        _scrCur_EachControl.Set_Digital(11);
    }

    void Update()
    {
        Update_InputData();

    }

    void LateUpdate()
    {
        // Setting the world rotation to zero after Update keeps the tail piece unrotated however
        // the ball beneath it turns.
        if (!_Control_Input._bIsStart)
        {
            return;
        }

        _trCaseBallTail3.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Forces are applied only in the physics step and only after start, so the ball stays still
    /// while the controls are being set up.
    /// </summary>
    void FixedUpdate()
    {
        if (!_Control_Input._bIsStart)
        {
            return;
        }
        FixedUpdate_AddForce();
    }

    void Update_InputData()
    {
        _nLX = Value_Codron2Joy(_RobotConnector._LX);
        _nLY = Value_Codron2Joy(_RobotConnector._LY);
        _nRX = Value_Codron2Joy(_RobotConnector._RX);
        _nRY = Value_Codron2Joy(_RobotConnector._RY);

        if (_RobotConnector._nSh_L == 1)
        {
            _bSh_L = true;
        }
        else if (_RobotConnector._nSh_L == 3)
        {
            _bSh_L = false;
        }

        if (_RobotConnector._nSh_R == 1)
        {
            _bSh_R = true;
        }
        else if (_RobotConnector._nSh_R == 3)
        {
            _bSh_R = false;
        }

        if (_RobotConnector._nReset == 1)
        {
            _bReset = true;
        }
        else if (_RobotConnector._nReset == 3)
        {
            _bReset = false;
        }

        if (_RobotConnector._nPair == 1)
        {
            _bPair = true;
        }
        else if (_RobotConnector._nPair == 3)
        {
            _bPair = false;
        }

        if (_RobotConnector._nTrim_L == 1)
        {
            _bTrim_L = true;
        }
        else if (_RobotConnector._nTrim_L == 3)
        {
            _bTrim_L = false;
        }

        if (_RobotConnector._nTrim_R == 1)
        {
            _bTrim_R = true;
        }
        else if (_RobotConnector._nTrim_R == 3)
        {
            _bTrim_R = false;
        }

        if (_RobotConnector._nTrim_F == 1)
        {
            _bTrim_F = true;
        }
        else if (_RobotConnector._nTrim_F == 3)
        {
            _bTrim_F = false;
        }

        if (_RobotConnector._nTrim_B == 1)
        {
            _bTrim_B = true;
        }
        else if (_RobotConnector._nTrim_B == 3)
        {
            _bTrim_B = false;
        }
    }

    void FixedUpdate_AddForce()
    {
        // Opposing slots cancel each other. With F at 1023 and B at 0, fForward is 511500, and
        // each 0.02 s step then adds 10230 along +z.
        float fForward = (((float)(_scrEachControl_F._nFinalOutValue))
            - ((float)(_scrEachControl_B._nFinalOutValue))) * 500;
        float fLeft = (((float)(_scrEachControl_L._nFinalOutValue))
            - ((float)(_scrEachControl_R._nFinalOutValue))) * 500;

        _rbBall.AddForce(Vector3.forward * fForward * Time.fixedDeltaTime);
        // Vector3.left points along −x, so a positive fLeft (L stronger than R) pushes the ball
        // toward −x.
        _rbBall.AddForce(Vector3.left * fLeft * Time.fixedDeltaTime);
    }

    /// <summary>
    /// Cycles 3 → 2 → 1 → 3 and sets the matching drag; any other value leaves drag as it is and
    /// only refreshes the label.
    /// </summary>
    public void ChangeSlide()
    {
        if (_nBallSlide == 3)
        {
            _nBallSlide = 2;
            _rbBall.drag = 2.0f;
        }
        else if (_nBallSlide == 2)
        {
            _nBallSlide = 1;
            _rbBall.drag = 4.0f;
        }
        else if (_nBallSlide == 1)
        {
            _nBallSlide = 3;
            _rbBall.drag = 0.5f;
        }

        _UILblSlideNum.text = _nBallSlide.ToString();
    }

    /// <summary>
    /// Binds F and B to Right Y and L and R to Right X with opposite reverse states, so that each
    /// pair splits one stick axis between its two directions. All four get slider values 0.55 and
    /// 1.0 and power 2.
    /// </summary>
    public void AutoSetting()
    {
        // F
        _scrEachControl_F._UILblPortName.text = "Right Y";
        _scrEachControl_F.Set_Analog(3);
        // Toggle_InputValue flips the state, so it is called only when the current state differs
        // from the one wanted.
        if (_scrEachControl_F._bIsReverse)
        {
            _scrEachControl_F.Toggle_InputValue();
        }
        _scrEachControl_F._bUseDigital = false;
        _scrEachControl_F.Change_Analog();
        _scrEachControl_F._UISlUp.value = 0.55f;
        _scrEachControl_F._UISlDown.value = 1.0f;
        _scrEachControl_F._nPower = 2;
        _scrEachControl_F.Change_Power();

        // B
        _scrEachControl_B._UILblPortName.text = "Right Y";
        _scrEachControl_B.Set_Analog(3);
        if (!_scrEachControl_B._bIsReverse)
        {
            _scrEachControl_B.Toggle_InputValue();
        }
        _scrEachControl_B._bUseDigital = false;
        _scrEachControl_B.Change_Analog();
        _scrEachControl_B._UISlUp.value = 0.55f;
        _scrEachControl_B._UISlDown.value = 1.0f;
        _scrEachControl_B._nPower = 2;
        _scrEachControl_B.Change_Power();

        // L
        _scrEachControl_L._UILblPortName.text = "Right X";
        _scrEachControl_L.Set_Analog(2);
        if (!_scrEachControl_L._bIsReverse)
        {
            _scrEachControl_L.Toggle_InputValue();
        }
        _scrEachControl_L._bUseDigital = false;
        _scrEachControl_L.Change_Analog();
        _scrEachControl_L._UISlUp.value = 0.55f;
        _scrEachControl_L._UISlDown.value = 1.0f;
        _scrEachControl_L._nPower = 2;
        _scrEachControl_L.Change_Power();

        // R
        _scrEachControl_R._UILblPortName.text = "Right X";
        _scrEachControl_R.Set_Analog(2);
        if (_scrEachControl_R._bIsReverse)
        {
            _scrEachControl_R.Toggle_InputValue();
        }
        _scrEachControl_R._bUseDigital = false;
        _scrEachControl_R.Change_Analog();
        _scrEachControl_R._UISlUp.value = 0.55f;
        _scrEachControl_R._UISlDown.value = 1.0f;
        _scrEachControl_R._nPower = 2;
        _scrEachControl_R.Change_Power();

        // Setting 1 and then cycling lands on level 3 with drag 0.5, which also updates the label.
        _nBallSlide = 1;
        ChangeSlide();
    }

    /// <summary>
    /// Unlinks all four slots and returns the slide to level 3 through the same cycling step.
    /// </summary>
    public void AllClear()
    {
        _scrEachControl_F.Unlink();
        _scrEachControl_B.Unlink();
        _scrEachControl_L.Unlink();
        _scrEachControl_R.Unlink();
        _nBallSlide = 1;
        ChangeSlide();
    }


    /// <summary>
    /// Takes the raw stick value as a signed byte: values above 100 wrap to negative, for example
    /// 156 → −100 and 255 → −1. It then maps −100..100 onto 0..1023, so −100 gives 0, −1 gives 506
    /// and 100 gives 1023.
    /// </summary>
    int Value_Codron2Joy(int p_Joy)
    {
        if (p_Joy > 100)
        {
            p_Joy -= 256;
        }
        return (int)Mathf.Round((p_Joy + 100.0f) * 5.115f);
    }
}
