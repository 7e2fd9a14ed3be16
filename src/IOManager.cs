/*
 * Saves and restores the whole editor layout as one text file: the grid cells, followed by the
 * port and option settings of the board, drone, car and ball controllers. SaveFile asks
 * FileProcess for a target, builds the text with Convert_DataString and writes it as UTF-16.
 * LoadFile asks FileProcess for a source, reads the file whole and hands the text to
 * Set_ControlInput. Records are split by '@' and fields by ':'. Loading finds each record by a
 * fixed index, so Convert_DataString and Set_ControlInput must keep the same record order, and the
 * loader reads exactly 100 cell records.
 */
using UnityEngine;
using OpenSaveWinForm;

using System.IO;

public class IOManager : MonoBehaviour
{
    #region 오브젝트 및 변수선언

    public Main _Main;
    public Control_Input _Control_Input;

    /// <summary>
    /// Holds the last text written or read; after a load this is the raw file contents, including
    /// the newline that WriteLine appended.
    /// </summary>
    public string _strIOData;
    /// <summary>
    /// The stream objects are kept as fields but are used only within one SaveFile or LoadFile
    /// call; closing the writer also closes _fsSave.
    /// </summary>
    FileStream      _fsSave     = null;
    StreamWriter    _swSave     = null;

    StreamReader    _srLoad     = null;

    FileProcess     _fpIO       = null;
    /// <summary>
    /// The '@'-split records of the last loaded text: 0–99 are cells, 100–104 board, 105–114 drone,
    /// 115–123 car and 124–128 ball.
    /// </summary>
    public string[] _strCellDatas;
    /// <summary>
    /// Each save or load replaces this 254-slot array with the array the FileProcess call returns.
    /// Slot 0 null means nothing was chosen, and slot 1 is the path handed to the stream.
    /// </summary>
    public string[] _strIOFileInfo = new string[254];


                                                                                                    #endregion



    public void SaveFile()
    {
        _fpIO = new FileProcess();
        _strIOFileInfo = _fpIO.SaveFileProcess();
        // When slot 0 is null, no text is built and no file is touched.
        if(_strIOFileInfo[0] == null)
        {
            return;
        }

        _strIOData = Convert_DataString();




        // When slot 3 is null the file is opened with CreateNew, which throws if the path already
        // exists; otherwise Create creates the file or truncates an existing one.
        if (_strIOFileInfo[3] == null)
        {
            _fsSave = new FileStream(_strIOFileInfo[1], FileMode.CreateNew, FileAccess.Write);
        }
        else
        {
            _fsSave = new FileStream(_strIOFileInfo[1], FileMode.Create, FileAccess.Write);
        }

        // Encoding.Unicode is UTF-16 little-endian and writes a byte order mark, which the
        // StreamReader in LoadFile detects.
        _swSave = new StreamWriter(_fsSave, System.Text.Encoding.Unicode);
        _swSave.WriteLine(_strIOData);
        // Closing the writer flushes the text and also closes _fsSave.
        _swSave.Close();
    }


    /// <summary>
    /// Builds the save text in a fixed record order. First comes one cell record per element of
    /// _scrBG_Cell, each with six fields: position number, object enum name, level, rotation, game
    /// element enum name and the timer setting. Then come four board port records and the buffer
    /// level, nine drone port records and a four-field option record, eight car port records and a
    /// two-field option record, and finally four ball port records and the slide value.
    /// </summary>
    public string Convert_DataString()
    {
        string strReturnString = string.Empty;
        foreach (Each_BGCell _scrBG_Cell in _Control_Input._scrBG_Cell)
        {
            // The sixth field reads the timer through each cell's own Control_Input reference, so
            // the value repeats in every cell record; on load only TIMER cells use it.
            strReturnString += _scrBG_Cell._nPositionNumber.ToString() + ":" + _scrBG_Cell._eCurObject.ToString() + ":" + _scrBG_Cell._nLevel.ToString() + ":" + _scrBG_Cell._fRotation.ToString()
                + ":" + _scrBG_Cell._eCurGameElement.ToString() + ":" + _scrBG_Cell._Control_Input._nSetTimer.ToString() + "@";
        }
        // The buffer level is appended bare after the four port records, so it becomes its own
        // record, index 104.
        strReturnString += ReadEachControl_Board(_Control_Input._Control_Board._scrEachControl_XM)
                        +  ReadEachControl_Board(_Control_Input._Control_Board._scrEachControl_XP)
                        +  ReadEachControl_Board(_Control_Input._Control_Board._scrEachControl_YM)
                        +  ReadEachControl_Board(_Control_Input._Control_Board._scrEachControl_YP)
                        + _Control_Input._Control_Board._nBufferLevel.ToString() + "@";
        // Nine drone port records (105–113) are followed by option record 114: absolute flag,
        // bullet max, one-shot flag and bullet interval, with each boolean written as 1 or 0.
        strReturnString += ReadEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_U)
                        +  ReadEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_D)
                        +  ReadEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_TL)
                        +  ReadEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_TR)
                        +  ReadEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_F)
                        +  ReadEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_B)
                        +  ReadEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_L)
                        +  ReadEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_R)
                        +  ReadEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_Cannon)
                        +  (_Control_Input._Control_Drone._bIsAbsolute ? "1" : "0") + ":" + _Control_Input._Control_Drone._nBulletMax.ToString() + ":"
                        +  (_Control_Input._Control_Drone._bIsOneShot ? "1" : "0") + ":" + _Control_Input._Control_Drone._nBulletInterval.ToString() + "@";
        // Eight car port records (115–122) are followed by option record 123: wheel mode and ball
        // guide, each written as 1 or 0.
        strReturnString += ReadEachControl_Car(_Control_Input._Control_Car._scrEachControl_TL)
                        +  ReadEachControl_Car(_Control_Input._Control_Car._scrEachControl_TR)
                        +  ReadEachControl_Car(_Control_Input._Control_Car._scrEachControl_F)
                        +  ReadEachControl_Car(_Control_Input._Control_Car._scrEachControl_B)
                        +  ReadEachControl_Car(_Control_Input._Control_Car._scrEachControl_LF)
                        +  ReadEachControl_Car(_Control_Input._Control_Car._scrEachControl_RF)
                        +  ReadEachControl_Car(_Control_Input._Control_Car._scrEachControl_LB)
                        +  ReadEachControl_Car(_Control_Input._Control_Car._scrEachControl_RB)
                        +  (_Control_Input._Control_Car._bWheelMode ? "1" : "0") + ":" + (_Control_Input._Control_Car._bIsSetBallGuide ? "1" : "0") + "@";
        // Four ball port records (124–127) are followed by the slide value as record 128. The
        // final '@' plus the newline from WriteLine leave one extra element when the text is
        // split.
        strReturnString += ReadEachControl_Ball(_Control_Input._Control_Ball._scrEachControl_F)
                        +  ReadEachControl_Ball(_Control_Input._Control_Ball._scrEachControl_B)
                        +  ReadEachControl_Ball(_Control_Input._Control_Ball._scrEachControl_L)
                        +  ReadEachControl_Ball(_Control_Input._Control_Ball._scrEachControl_R)
                        +  _Control_Input._Control_Ball._nBallSlide.ToString() + "@";

        return strReturnString;
    }
    /// <summary>
    /// Writes one port record of nine fields: label text, digital flag, pin, reverse flag,
    /// use-digital flag, the up, middle and down slider values, and power. The label is written
    /// raw, so a ':' in it changes the field count, and SetEachControl_Board then leaves that port
    /// unlinked. The Drone, Car and Ball versions below write the same layout from their own
    /// control types.
    /// </summary>
    private string ReadEachControl_Board(Each_Control_Board p_Scr)
    {
        string strReturnValue = p_Scr._UILblPortName.text + ":"
                              + (p_Scr._bIsDigital ? "1" : "0") + ":" + p_Scr._nSelectPin.ToString() + ":" + (p_Scr._bIsReverse ? "1" : "0") + ":"
                              + (p_Scr._bUseDigital ? "1" : "0") + ":" + p_Scr._UISlUp.value.ToString() + ":" + p_Scr._UISlMiddle.value.ToString() + ":"
                              + p_Scr._UISlDown.value.ToString() + ":" + p_Scr._nPower.ToString() + "@";
        return strReturnValue;
    }
    private string ReadEachControl_Drone(Each_Control_Drone p_Scr)
    {
        string strReturnValue = p_Scr._UILblPortName.text + ":"
                              + (p_Scr._bIsDigital ? "1" : "0") + ":" + p_Scr._nSelectPin.ToString() + ":" + (p_Scr._bIsReverse ? "1" : "0") + ":"
                              + (p_Scr._bUseDigital ? "1" : "0") + ":" + p_Scr._UISlUp.value.ToString() + ":" + p_Scr._UISlMiddle.value.ToString() + ":"
                              + p_Scr._UISlDown.value.ToString() + ":" + p_Scr._nPower.ToString() + "@";
        return strReturnValue;
    }
    private string ReadEachControl_Car(Each_Control_Car p_Scr)
    {
        string strReturnValue = p_Scr._UILblPortName.text + ":"
                              + (p_Scr._bIsDigital ? "1" : "0") + ":" + p_Scr._nSelectPin.ToString() + ":" + (p_Scr._bIsReverse ? "1" : "0") + ":"
                              + (p_Scr._bUseDigital ? "1" : "0") + ":" + p_Scr._UISlUp.value.ToString() + ":" + p_Scr._UISlMiddle.value.ToString() + ":"
                              + p_Scr._UISlDown.value.ToString() + ":" + p_Scr._nPower.ToString() + "@";
        return strReturnValue;
    }
    private string ReadEachControl_Ball(Each_Control_Ball p_Scr)
    {
        string strReturnValue = p_Scr._UILblPortName.text + ":"
                              + (p_Scr._bIsDigital ? "1" : "0") + ":" + p_Scr._nSelectPin.ToString() + ":" + (p_Scr._bIsReverse ? "1" : "0") + ":"
                              + (p_Scr._bUseDigital ? "1" : "0") + ":" + p_Scr._UISlUp.value.ToString() + ":" + p_Scr._UISlMiddle.value.ToString() + ":"
                              + p_Scr._UISlDown.value.ToString() + ":" + p_Scr._nPower.ToString() + "@";
        return strReturnValue;
    }


    /// <summary>
    /// Reads the chosen file in one piece and applies it; when slot 0 is null nothing changes.
    /// </summary>
    public void LoadFile()
    {
        _fpIO = new FileProcess();
        _strIOFileInfo = _fpIO.OpenFileProcess();
        if (_strIOFileInfo[0] == null)
        {
            return;
        }

        // StreamReader opened on a path detects the UTF-16 byte order mark that SaveFile wrote.
        _srLoad = new StreamReader(_strIOFileInfo[1]);
        _strIOData = _srLoad.ReadToEnd();
        _srLoad.Close();
        Set_ControlInput(_strIOData);
    }

    /// <summary>
    /// Applies a save text to the scene by record index. Records 0–99 must each have six fields.
    /// The first record that does not ends the cell loop, yet the control records from 100 on are
    /// still applied, and the flag is only logged at the end. An unknown enum name or a non-numeric
    /// field throws from Enum.Parse or int.Parse, and fewer than 129 records throw an index
    /// exception.
    /// </summary>
    public void Set_ControlInput(string p_strIOData)
    {
        bool    parse_Error = false;

        _strCellDatas = p_strIOData.Split('@');
    
        for(int i = 0; i < 100; i++)
        {
            string[] tempString = _strCellDatas[i].Split(':');
            if(tempString.Length != 6)
            {
                parse_Error = true;
                break;
            }
            // The cell is made current first, because the Set_* calls in each case go through
            // _curScrBG_Cell.
            _Control_Input._curScrBG_Cell = _Control_Input._scrBG_Cell[i];
            // Field 1 is the enum name that ToString wrote, parsed back case-sensitively.
            EObject curObject = (EObject)System.Enum.Parse(typeof(EObject), tempString[1]);

            // BOARD, DRONE, CAR and BALL restore only the object; the level, rotation and element
            // fields are ignored for them.
            switch (curObject)
            {
                case EObject.BOARD:
                    _Control_Input.Put_Object(EObject.BOARD);
                    break;
                case EObject.DRONE:
                    _Control_Input.Put_Object(EObject.DRONE);
                    break;
                case EObject.CAR:
                    _Control_Input.Put_Object(EObject.CAR);
                    break;
                case EObject.BOWLINGPIN:
                    _Control_Input.Put_Object(EObject.BOWLINGPIN);
                    // Bowling pin rotation is parsed with int.Parse, so it loads only when the
                    // stored rotation is a whole number such as 90.
                    _Control_Input._curScrBG_Cell.Set_Rotation(int.Parse(tempString[3]));
                    _Control_Input._curScrBG_Cell.Set_GameElement((EGameElement)System.Enum.Parse(typeof(EGameElement), tempString[4]));
                    break;
                case EObject.BALL:
                    _Control_Input.Put_Object(EObject.BALL);
                    break;
                // Only TIMER cells take field 5, assigning it to _nSetTimer before SetTimer is
                // called.
                case EObject.TIMER:
                    _Control_Input.Put_Object(EObject.TIMER);
                    
                    _Control_Input._nSetTimer = int.Parse(tempString[5]);
                    _Control_Input.SetTimer();
                    break;
                default:
                    // Every other object goes through Create_Object and then gets its level
                    // through Set_Hight, its rotation as a float and its game element.
                    _Control_Input.Create_Object(curObject);
                    _Control_Input._curScrBG_Cell.Set_Hight(int.Parse(tempString[2]));
                    _Control_Input._curScrBG_Cell.Set_Rotation(float.Parse(tempString[3]));
                    _Control_Input._curScrBG_Cell.Set_GameElement((EGameElement)System.Enum.Parse(typeof(EGameElement), tempString[4]));
                    break;
            }
        }
        // Records 100–103 are the four board ports in the order XM, XP, YM, YP, matching
        // Convert_DataString.
        SetEachControl_Board(_Control_Input._Control_Board._scrEachControl_XM, _strCellDatas[100].Split(':'));
        SetEachControl_Board(_Control_Input._Control_Board._scrEachControl_XP, _strCellDatas[101].Split(':'));
        SetEachControl_Board(_Control_Input._Control_Board._scrEachControl_YM, _strCellDatas[102].Split(':'));
        SetEachControl_Board(_Control_Input._Control_Board._scrEachControl_YP, _strCellDatas[103].Split(':'));
        // The saved buffer level is stepped down by one, wrapping 0 to 3, before
        // Change_BoardBuffer runs: saved 1 gives 3, saved 2 gives 1, saved 3 gives 2.
        _Control_Input._Control_Board._nBufferLevel = int.Parse(_strCellDatas[104]) - 1;
        if(_Control_Input._Control_Board._nBufferLevel == 0)
        {
            _Control_Input._Control_Board._nBufferLevel = 3;
        }
        _Control_Input._Control_Board.Change_BoardBuffer();


        // Records 105–113 are the drone ports U, D, TL, TR, F, B, L, R and Cannon, and record 114
        // is the drone option record.
        SetEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_U, _strCellDatas[105].Split(':'));
        SetEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_D, _strCellDatas[106].Split(':'));
        SetEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_TL, _strCellDatas[107].Split(':'));
        SetEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_TR, _strCellDatas[108].Split(':'));
        SetEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_F, _strCellDatas[109].Split(':'));
        SetEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_B, _strCellDatas[110].Split(':'));
        SetEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_L, _strCellDatas[111].Split(':'));
        SetEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_R, _strCellDatas[112].Split(':'));
        SetEachControl_Drone(_Control_Input._Control_Drone._scrEachControl_Cannon, _strCellDatas[113].Split(':'));
        SetEachControl_Drone_Sub(_strCellDatas[114].Split(':'));

        // Records 115–122 are the car ports TL, TR, F, B, LF, RF, LB and RB, and record 123 is the
        // car option record.
        SetEachControl_Car(_Control_Input._Control_Car._scrEachControl_TL, _strCellDatas[115].Split(':'));
        SetEachControl_Car(_Control_Input._Control_Car._scrEachControl_TR, _strCellDatas[116].Split(':'));
        SetEachControl_Car(_Control_Input._Control_Car._scrEachControl_F, _strCellDatas[117].Split(':'));
        SetEachControl_Car(_Control_Input._Control_Car._scrEachControl_B, _strCellDatas[118].Split(':'));
        SetEachControl_Car(_Control_Input._Control_Car._scrEachControl_LF, _strCellDatas[119].Split(':'));
        SetEachControl_Car(_Control_Input._Control_Car._scrEachControl_RF, _strCellDatas[120].Split(':'));
        SetEachControl_Car(_Control_Input._Control_Car._scrEachControl_LB, _strCellDatas[121].Split(':'));
        SetEachControl_Car(_Control_Input._Control_Car._scrEachControl_RB, _strCellDatas[122].Split(':'));
        SetEachControl_Car_Sub(_strCellDatas[123].Split(':'));

        SetEachControl_Ball(_Control_Input._Control_Ball._scrEachControl_F, _strCellDatas[124].Split(':'));
        SetEachControl_Ball(_Control_Input._Control_Ball._scrEachControl_B, _strCellDatas[125].Split(':'));
        SetEachControl_Ball(_Control_Input._Control_Ball._scrEachControl_L, _strCellDatas[126].Split(':'));
        SetEachControl_Ball(_Control_Input._Control_Ball._scrEachControl_R, _strCellDatas[127].Split(':'));
        // The saved slide value is stepped up by one, wrapping 4 to 1, before ChangeSlide runs:
        // saved 1 gives 2, saved 3 gives 1.
        _Control_Input._Control_Ball._nBallSlide = int.Parse(_strCellDatas[128]) + 1;
        if (_Control_Input._Control_Ball._nBallSlide == 4)
        {
            _Control_Input._Control_Ball._nBallSlide = 1;
        }
        _Control_Input._Control_Ball.ChangeSlide();

        // This point is reached only after every control record has been applied, so a bad cell
        // record still leaves the controls loaded.
        if (parse_Error)
        {
            Debug.Log("Parsing Error");
            return;
        }
    }
    /// <summary>
    /// Restores one board port from its nine fields. Unlink runs first, so the port ends up
    /// unlinked when the field count is wrong or the stored pin is -1.
    /// </summary>
    private void SetEachControl_Board(Each_Control_Board p_Scr, string[] p_String)
    {
        p_Scr.Unlink();

        if(p_String.Length != 9)
        {
            return;
        }

        if(int.Parse(p_String[2]) == -1)
        {
            return;
        }
        p_Scr._UILblPortName.text = p_String[0];
        
        // Field 1 chooses digital or analog mode for the stored pin.
        if (p_String[1] == "1")
        {
            p_Scr.Set_Digital(int.Parse(p_String[2]));
        }
        else
        {
            p_Scr.Set_Analog(int.Parse(p_String[2]));
        }

        // Reverse and use-digital are applied only when stored as 1; a 0 calls nothing, so those
        // states stay as Unlink and the mode setter left them.
        if(p_String[3] == "1")
        {
            p_Scr.Toggle_InputValue();
        }


        if(p_String[4] == "1")
        {
            p_Scr._bUseDigital = true;
            p_Scr.Change_Digital();
        }

        // float.Parse reads back the slider values that float.ToString wrote.
        p_Scr._UISlUp.value = float.Parse(p_String[5]);
        p_Scr._UISlMiddle.value = float.Parse(p_String[6]);
        p_Scr._UISlDown.value = float.Parse(p_String[7]);


        // Power is stepped down by one, wrapping 0 to 5, before Change_Power runs: saved 1 gives
        // 5, saved 4 gives 3.
        p_Scr._nPower = int.Parse(p_String[8]) - 1;
        if(p_Scr._nPower == 0)
        {
            p_Scr._nPower = 5;
        }
        p_Scr.Change_Power();
    }
    /// <summary>
    /// Takes the same steps as SetEachControl_Board, for a drone port.
    /// </summary>
    private void SetEachControl_Drone(Each_Control_Drone p_Scr, string[] p_String)
    {
        p_Scr.Unlink();

        if (p_String.Length != 9)
        {
            return;
        }

        if (int.Parse(p_String[2]) == -1)
        {
            return;
        }
        p_Scr._UILblPortName.text = p_String[0];

        if (p_String[1] == "1")
        {
            p_Scr.Set_Digital(int.Parse(p_String[2]));
        }
        else
        {
            p_Scr.Set_Analog(int.Parse(p_String[2]));
        }

        if (p_String[3] == "1")
        {
            p_Scr.Toggle_InputValue();
        }


        if (p_String[4] == "1")
        {
            p_Scr._bUseDigital = true;
            p_Scr.Change_Digital();
        }

        p_Scr._UISlUp.value = float.Parse(p_String[5]);
        p_Scr._UISlMiddle.value = float.Parse(p_String[6]);
        p_Scr._UISlDown.value = float.Parse(p_String[7]);


        p_Scr._nPower = int.Parse(p_String[8]) - 1;
        if (p_Scr._nPower == 0)
        {
            p_Scr._nPower = 5;
        }
        p_Scr.Change_Power();
    }
    /// <summary>
    /// Applies the four-field drone option record. Each stored flag is assigned inverted, so "1"
    /// (saved from true) sets false, and then the matching Change method is called. Bullet max and
    /// interval are parsed as ints and passed on through their NextStep methods. The field count is
    /// not checked, so fewer than four fields throw.
    /// </summary>
    private void SetEachControl_Drone_Sub(string[] p_String)
    {
        if (p_String[0] == "1")
        {
            _Control_Input._Control_Drone._bIsAbsolute = false;
        }
        else
        {
            _Control_Input._Control_Drone._bIsAbsolute = true;
        }
        _Control_Input._Control_Drone.ChangeControlType();

        _Control_Input._Control_Drone._nBulletMax = int.Parse(p_String[1]);
        _Control_Input._Control_Drone.SetBulletMax_NextStep();


        if (p_String[2] == "1")
        {
            _Control_Input._Control_Drone._bIsOneShot = false;
        }
        else
        {
            _Control_Input._Control_Drone._bIsOneShot = true;
        }
        _Control_Input._Control_Drone.ChangeShotMode();

        _Control_Input._Control_Drone._nBulletInterval = int.Parse(p_String[3]);
        _Control_Input._Control_Drone.ChangeInterval_NextStep();
    }
    /// <summary>
    /// Takes the same steps as SetEachControl_Board, for a car port.
    /// </summary>
    private void SetEachControl_Car(Each_Control_Car p_Scr, string[] p_String)
    {
        p_Scr.Unlink();

        if (p_String.Length != 9)
        {
            return;
        }

        if (int.Parse(p_String[2]) == -1)
        {
            return;
        }
        p_Scr._UILblPortName.text = p_String[0];

        if (p_String[1] == "1")
        {
            p_Scr.Set_Digital(int.Parse(p_String[2]));
        }
        else
        {
            p_Scr.Set_Analog(int.Parse(p_String[2]));
        }

        if (p_String[3] == "1")
        {
            p_Scr.Toggle_InputValue();
        }


        if (p_String[4] == "1")
        {
            p_Scr._bUseDigital = true;
            p_Scr.Change_Digital();
        }

        p_Scr._UISlUp.value = float.Parse(p_String[5]);
        p_Scr._UISlMiddle.value = float.Parse(p_String[6]);
        p_Scr._UISlDown.value = float.Parse(p_String[7]);


        p_Scr._nPower = int.Parse(p_String[8]) - 1;
        if (p_Scr._nPower == 0)
        {
            p_Scr._nPower = 5;
        }
        p_Scr.Change_Power();
    }
    /// <summary>
    /// Applies the two-field car option record. As for the drone, each stored flag is assigned
    /// inverted before ChangeControlType and SetBallGuide are called.
    /// </summary>
    private void SetEachControl_Car_Sub(string[] p_String)
    {
        if (p_String[0] == "1")
        {
            _Control_Input._Control_Car._bWheelMode = false;
        }
        else
        {
            _Control_Input._Control_Car._bWheelMode = true;
        }
        _Control_Input._Control_Car.ChangeControlType();

        
        if (p_String[1] == "1")
        {
            _Control_Input._Control_Car._bIsSetBallGuide = false;
        }
        else
        {
            _Control_Input._Control_Car._bIsSetBallGuide = true;
        }
        _Control_Input._Control_Car.SetBallGuide();

    }
    /// <summary>
    /// Takes the same steps as SetEachControl_Board, for a ball port.
    /// </summary>
    private void SetEachControl_Ball(Each_Control_Ball p_Scr, string[] p_String)
    {
        p_Scr.Unlink();

        if (p_String.Length != 9)
        {
            return;
        }

        if (int.Parse(p_String[2]) == -1)
        {
            return;
        }
        p_Scr._UILblPortName.text = p_String[0];

        if (p_String[1] == "1")
        {
            p_Scr.Set_Digital(int.Parse(p_String[2]));
        }
        else
        {
            p_Scr.Set_Analog(int.Parse(p_String[2]));
        }

        if (p_String[3] == "1")
        {
            p_Scr.Toggle_InputValue();
        }


        if (p_String[4] == "1")
        {
            p_Scr._bUseDigital = true;
            p_Scr.Change_Digital();
        }

        p_Scr._UISlUp.value = float.Parse(p_String[5]);
        p_Scr._UISlMiddle.value = float.Parse(p_String[6]);
        p_Scr._UISlDown.value = float.Parse(p_String[7]);


        p_Scr._nPower = int.Parse(p_String[8]) - 1;
        if (p_Scr._nPower == 0)
        {
            p_Scr._nPower = 5;
        }
        p_Scr.Change_Power();
    }
}
