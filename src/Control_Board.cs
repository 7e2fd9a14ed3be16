/*
 * Tilts a board from a robot controller's sticks. Update reads RobotConnector each frame, rescales
 * the sticks to 0–1023 and latches the button flags. Once Control_Input reports a start, it takes
 * the difference of each opposing pair of Each_Control_Board slots (XM − XP, YM − YP), averages it
 * over a ring buffer and sets the board's local rotation from the result. Change_BoardBuffer sets
 * the buffer length. Slots are bound one at a time through Select_EachControl and the Link_
 * methods, or all at once with AutoSetting.
 */
using UnityEngine;

public class Control_Board : MonoBehaviour
{
    public RobotConnector _RobotConnector;
    public Control_Input _Control_Input;

    /// <summary>
    /// Stick values after Value_Codron2Joy, in the range 0 to 1023.
    /// </summary>
    public int _nLX;
    public int _nLY;
    public int _nRX;
    public int _nRY;

    /// <summary>
    /// Latched button states: set when the connector reports 1, cleared on 3, and kept for any
    /// other value.
    /// </summary>
    public bool _bSh_L;
    public bool _bSh_R;
    public bool _bReset;
    public bool _bPair;
    public bool _bTrim_L;
    public bool _bTrim_R;
    public bool _bTrim_F;
    public bool _bTrim_B;

    public Each_Control_Board _scrEachControl_XM;
    public Each_Control_Board _scrEachControl_XP;
    public Each_Control_Board _scrEachControl_YM;
    public Each_Control_Board _scrEachControl_YP;

    /// <summary>
    /// Slot the Link_ methods and Unlink_Port act on; while it is null they return without doing
    /// anything.
    /// </summary>
    public Each_Control_Board _scrCur_EachControl;

    public Transform _trBaseBoard;

    public UILabel _lblBufferLevel;

    /// <summary>
    /// Buffer level 1 to 3, which gives buffer length level³ + 1. The starting arrays hold one
    /// entry until Change_BoardBuffer first runs.
    /// </summary>
    public int _nBufferLevel = 1;
    public int[] _nAnalog1024_BufferX = new int[1];
    public int[] _nAnalog1024_BufferY = new int[1];
    /// <summary>
    /// Next write position in both ring buffers; it must stay below their length, which is why a
    /// resize sets it back to 0.
    /// </summary>
    int _nBufferCounter = 0;

    /// <summary>
    /// Raw pair differences for this frame, and their buffered averages (_F) that set the tilt.
    /// </summary>
    public int _nAngX;
    public int _nAngY;
    public int _nAngX_F;
    public int _nAngY_F;

    public Vector3 _v3Angle = Vector3.zero;
    public float _fRotationSpeed = 2.0f;

    void Start()
    {

    }

    /// <summary>
    /// Hides the mark on the old slot and shows it on p_Scr, which must not be null.
    /// </summary>
    public void Select_EachControl(Each_Control_Board p_Scr)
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
    /// Each Link_ method drops the slot's old binding, sets its label, then binds analog index 0–3
    /// (LX, LY, RX, RY) or digital 4–11.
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
        // Input is read before the rotation so the tilt uses values from the same frame.
        Update_Rotation();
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

    void Update_Rotation()
    {
        if (!_Control_Input._bIsStart)
        {
            return;
        }

        _nAngX = _scrEachControl_XM._nFinalOutValue - _scrEachControl_XP._nFinalOutValue;
        _nAngY = _scrEachControl_YM._nFinalOutValue - _scrEachControl_YP._nFinalOutValue;

        // Both buffers always have the same length, since they are only ever allocated together,
        // so the X length bounds the Y index too.
        _nAnalog1024_BufferX[_nBufferCounter] = _nAngX;
        _nAnalog1024_BufferY[_nBufferCounter] = _nAngY;

        _nBufferCounter++;
        if (_nBufferCounter > _nAnalog1024_BufferX.Length - 1)
        {
            _nBufferCounter = 0;
        }

        _nAngX_F = 0;
        _nAngY_F = 0;

        // Every entry is summed, including zeros left by a fresh resize. With 9 entries and a
        // steady 90, the first frame averages 10 and reaches 90 after 9 frames.
        for (int i = 0; i < _nAnalog1024_BufferX.Length; i++)
        {
            _nAngX_F += _nAnalog1024_BufferX[i];
            _nAngY_F += _nAnalog1024_BufferY[i];
        }

        // The cast truncates toward zero, so an average of −4.9 becomes −4.
        _nAngX_F = (int)((float)_nAngX_F / _nAnalog1024_BufferX.Length);
        _nAngY_F = (int)((float)_nAngY_F / _nAnalog1024_BufferY.Length);

        // Zeroing happens after buffering, so the board is held flat while it is not in use, but
        // this frame's differences are still stored in the buffer.
        if (!_Control_Input._bIsBoard)
        {
            _scrEachControl_XM._nFinalOutValue = 0;
            _scrEachControl_XP._nFinalOutValue = 0;
            _scrEachControl_YM._nFinalOutValue = 0;
            _scrEachControl_YP._nFinalOutValue = 0;

            _nAngX_F = 0;
            _nAngY_F = 0;
        }

        // The X difference tilts about z and the Y difference about x, at 0.45 degrees per unit; a
        // difference of 100 gives 45 degrees.
        _v3Angle = new Vector3(_nAngY_F * 0.45f, 0, _nAngX_F * 0.45f);
        _trBaseBoard.localEulerAngles = _v3Angle;
    }

    /// <summary>
    /// Cycles level 1 → 2 → 3 → 1 and reallocates both buffers with zeroed entries: lengths 2, 9
    /// and 28. The counter reset keeps the next write inside the new array.
    /// </summary>
    public void Change_BoardBuffer()
    {
        if (_nBufferLevel == 1)
        {
            _nBufferLevel = 2;
        }
        else if (_nBufferLevel == 2)
        {
            _nBufferLevel = 3;
        }
        else if (_nBufferLevel == 3)
        {
            _nBufferLevel = 1;
        }
        _lblBufferLevel.text = _nBufferLevel.ToString();
        _nAnalog1024_BufferX = new int[((_nBufferLevel * _nBufferLevel) * _nBufferLevel) + 1];
        _nAnalog1024_BufferY = new int[((_nBufferLevel * _nBufferLevel) * _nBufferLevel) + 1];
        _nBufferCounter = 0;
    }

    /// <summary>
    /// Binds XM and XP to Left X and YM and YP to Left Y with opposite reverse states per pair, and
    /// gives each slot sliders 0.55 and 1.0 and power 2. Reverse is toggled only when it differs
    /// from the state wanted.
    /// </summary>
    public void AutoSetting()
    {
        _scrEachControl_XM._UILblPortName.text = "Left X";
        _scrEachControl_XM.Set_Analog(0);
        if (!_scrEachControl_XM._bIsReverse)
        {
            _scrEachControl_XM.Toggle_InputValue();
        }
        _scrEachControl_XM._bUseDigital = false;
        _scrEachControl_XM.Change_Analog();
        _scrEachControl_XM._UISlUp.value = 0.55f;
        _scrEachControl_XM._UISlDown.value = 1.0f;
        _scrEachControl_XM._nPower = 2;
        _scrEachControl_XM.Change_Power();

        _scrEachControl_XP._UILblPortName.text = "Left X";
        _scrEachControl_XP.Set_Analog(0);
        if (_scrEachControl_XP._bIsReverse)
        {
            _scrEachControl_XP.Toggle_InputValue();
        }
        _scrEachControl_XP._bUseDigital = false;
        _scrEachControl_XP.Change_Analog();
        _scrEachControl_XP._UISlUp.value = 0.55f;
        _scrEachControl_XP._UISlDown.value = 1.0f;
        _scrEachControl_XP._nPower = 2;
        _scrEachControl_XP.Change_Power();

        _scrEachControl_YM._UILblPortName.text = "Left Y";
        _scrEachControl_YM.Set_Analog(1);
        if (_scrEachControl_YM._bIsReverse)
        {
            _scrEachControl_YM.Toggle_InputValue();
        }
        _scrEachControl_YM._bUseDigital = false;
        _scrEachControl_YM.Change_Analog();
        _scrEachControl_YM._UISlUp.value = 0.55f;
        _scrEachControl_YM._UISlDown.value = 1.0f;
        _scrEachControl_YM._nPower = 2;
        _scrEachControl_YM.Change_Power();

        _scrEachControl_YP._UILblPortName.text = "Left Y";
        _scrEachControl_YP.Set_Analog(1);
        if (!_scrEachControl_YP._bIsReverse)
        {
            _scrEachControl_YP.Toggle_InputValue();
        }
        _scrEachControl_YP._bUseDigital = false;
        _scrEachControl_YP.Change_Analog();
        _scrEachControl_YP._UISlUp.value = 0.55f;
        _scrEachControl_YP._UISlDown.value = 1.0f;
        _scrEachControl_YP._nPower = 2;
        _scrEachControl_YP.Change_Power();

        // Setting 1 and then cycling gives level 2, a 9-entry buffer.
        _nBufferLevel = 1;
        Change_BoardBuffer();
    }

    /// <summary>
    /// Unlinks all four slots. Setting 3 and then cycling gives level 1, a 2-entry buffer, for the
    /// least smoothing.
    /// </summary>
    public void AllClear()
    {
        _scrEachControl_XM.Unlink();
        _scrEachControl_XP.Unlink();
        _scrEachControl_YM.Unlink();
        _scrEachControl_YP.Unlink();
        _nBufferLevel = 3;
        Change_BoardBuffer();
    }

    /// <summary>
    /// Treats values above 100 as negative bytes (200 → −56), then maps −100..100 to 0..1023: −56
    /// gives 225 and 0 gives 512.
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
