/*
 * Runs a maze round from the connector's two stick Y values: FixedUpdate turns them into forward,
 * backward or turning movement of a CharacterController cube, while Update runs the round timer
 * and the reset check. The round runs while Game_Maze_Cube._bIsMove is true; that component clears
 * it when the cube touches a collider tagged Ball and then calls Change_HighScore, which stops
 * both the timer and the movement here. GameReset puts the cube back at the origin, picks a random
 * target spot and restarts the timer.
 */
using UnityEngine;

public class Game_Maze : MonoBehaviour
{
    public RobotConnector _RobotConnector;
    public Game_Maze_Cube _Game_Maze_Cube;
    
    public Transform _trAnalog_L;
    public Transform _trAnalog_R;

    public Transform _trUseAnalog_L;
    public Transform _trUseAnalog_R;

    public UISprite _sprOnL;
    public UISprite _sprOnR;

    public UISprite _sprConF;
    public UISprite _sprConR;
    public UISprite _sprConL;
    public UISprite _sprConB;
    
    public UISprite _sprMoveF;
    public UISprite _sprMoveR;
    public UISprite _sprMoveL;
    public UISprite _sprMoveB;
    
    public UILabel _lblTime;
    public UILabel _lblHighScore;

    public Transform _trCube;
    public CharacterController _ccCube;

    public Transform _trMovePoint;    
    public float _fRotation;

    public Transform _trCamersCase;
    private float _fCamAng;

    public Transform _trTarget;
    
    public float _fStartCheck;
    public UISprite _sprResetGame;

    public int _nPressCheckL;
    public int _nPressCheckR;

    public Auto_Alpha _scrRerset;

    public bool _bIsResetRelease = true;    
        
    public float _fTime;
    public float _fHighScore;

    /// <summary>
    /// Minute, second and hundredth parts of the timer text, rebuilt each frame the timer runs.
    /// </summary>
    private string _strTime_M;
    private string _strTime_S;
    private string _strTime_C;

    // Use this for initialization
    void Start()
    {
        // Start state: no stick shown as held, all direction icons dim, and no move icon until the
        // first FixedUpdate picks one.
        _sprOnL.enabled = false;
        _sprOnR.enabled = false;
        _sprConF.alpha = 0.2f;
        _sprConR.alpha = 0.2f;
        _sprConL.alpha = 0.2f;
        _sprConB.alpha = 0.2f;
        _sprMoveF.enabled = false;
        _sprMoveR.enabled = false;
        _sprMoveL.enabled = false;
        _sprMoveB.enabled = false;

        _lblHighScore.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        Update_StartGame();
        Update_Time();
    }

    void FixedUpdate()
    {
        FixedUpdate_Control();
    }
    
    private void Update_StartGame()
    {
        if (_RobotConnector._nSh_L == 1)
        {
            _scrRerset.StartEffect();
            GameReset();
        }
    }

    public void Update_Time()
    {
        // The timer only runs while the cube can move, so it freezes at the finishing time.
        if(_Game_Maze_Cube._bIsMove == false)
            return;

        _fTime += Time.deltaTime;

        // 75.437 seconds, for example, gives 01, 15 and 43, shown as 01:15.43; d2 pads to two
        // digits but does not cap, so minutes past 99 take three.
        _strTime_M = string.Format("{0:d2}", (int)Mathf.Floor(_fTime / 60f));
        _strTime_S = string.Format("{0:d2}", (int)Mathf.Floor(_fTime - (Mathf.Floor(_fTime / 60f) * 60f)));
        _strTime_C = string.Format("{0:d2}", (int)((_fTime - Mathf.Floor(_fTime)) * 100f));

        _lblTime.text = _strTime_M + ":" + _strTime_S + "." + _strTime_C;
    }

    /// <summary>
    /// 목표 도달 시 호출되어 최고 기록을 갱신하는 함수.
    /// </summary>
    public void Change_HighScore()
    {
        // A lower time is better, and a best of 0 means no record yet, so the first finish always
        // sets it; the label copies the already formatted timer text.
        if (_fTime < _fHighScore || _fHighScore == 0f)
        {
            _fHighScore = _fTime;
            _lblHighScore.text = _lblTime.text;
        }
    }

    public void FixedUpdate_Control()
    {
        // Avaliable Direction Check
        if (Value_Codron2Joy(_RobotConnector._LY) <= -10)
        {
            // A stick Y at or below -10 counts as held; below only zero versus nonzero matters, so
            // these counters act as held flags, not one-frame edges.
            _nPressCheckL += 1;
            _sprOnL.enabled = true;
        }
        else
        {
            _nPressCheckL = 0;
            _sprOnL.enabled = false;
        }
        
        if(Value_Codron2Joy(_RobotConnector._RY) <= -10)
        {
            _nPressCheckR += 1;
            _sprOnR.enabled = true;
        }
        else{
            _nPressCheckR = 0;
            _sprOnR.enabled = false;
        }

        // 1. Move Direction & Speed Control                
        if ((_nPressCheckL == 0) && (_nPressCheckR == 0))
        {
            // The four branches cover every pair of held states: neither goes forward, both go
            // backward, left alone turns in place at -100 degrees per second and right alone at
            // +100; the active direction's icon rises to 0.6 alpha.
            _trMovePoint.localPosition = new Vector3(0, 0, 1f);
            _fRotation = 0;

            _sprConF.alpha = 0.6f;
            _sprConR.alpha = 0.2f;
            _sprConL.alpha = 0.2f;
            _sprConB.alpha = 0.2f;
            _sprMoveF.enabled = true;
            _sprMoveR.enabled = false;
            _sprMoveL.enabled = false;
            _sprMoveB.enabled = false;
        }
        else if ((_nPressCheckL >= 1) && (_nPressCheckR >= 1))
        {
            _trMovePoint.localPosition = new Vector3(0, 0, -1f);
            _fRotation = 0;

            _sprConF.alpha = 0.2f;
            _sprConR.alpha = 0.2f;
            _sprConL.alpha = 0.2f;
            _sprConB.alpha = 0.6f;
            _sprMoveF.enabled = false;
            _sprMoveR.enabled = false;
            _sprMoveL.enabled = false;
            _sprMoveB.enabled = true;
        }
        else if ((_nPressCheckL >= 1) && (_nPressCheckR == 0))
        {
            _trMovePoint.localPosition = new Vector3(0, 0, 0);
            _fRotation = -100f;

            _sprConF.alpha = 0.2f;
            _sprConR.alpha = 0.2f;
            _sprConL.alpha = 0.6f;
            _sprConB.alpha = 0.2f;
            _sprMoveF.enabled = false;
            _sprMoveR.enabled = false;
            _sprMoveL.enabled = true;
            _sprMoveB.enabled = false;
        }
        else if ((_nPressCheckL == 0) && (_nPressCheckR >= 1))
        {
            _trMovePoint.localPosition = new Vector3(0, 0, 0);
            _fRotation = 100f;

            _sprConF.alpha = 0.2f;
            _sprConR.alpha = 0.6f;
            _sprConL.alpha = 0.2f;
            _sprConB.alpha = 0.2f;
            _sprMoveF.enabled = false;
            _sprMoveR.enabled = true;
            _sprMoveL.enabled = false;
            _sprMoveB.enabled = false;
        }

        // 2. Character Control
        if (_Game_Maze_Cube._bIsMove == false)
            return;

        // The cube moves 10*fixedDeltaTime of the gap toward _trMovePoint per step, e.g. a fifth
        // of it with a 0.02 s fixed step.
        _ccCube.Move((_trMovePoint.position - _trCube.position) * Time.fixedDeltaTime * 10);
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so _fRotation is in degrees
        // per second.
        _trCube.Rotate(0, _fRotation * Time.deltaTime, 0);

        // Height is forced back every step, so the cube stays at a fixed height whatever the
        // controller move did.
        _trCube.localPosition = new Vector3(_trCube.localPosition.x, 50f * 59.2f, _trCube.localPosition.z);

        // Camera yaw eases toward -0.2 times the turn rate, e.g. -20 degrees while turning right,
        // and back to 0 when not turning.
        _fCamAng = _fCamAng + (((_fRotation * -0.2f) - _fCamAng) * Time.fixedDeltaTime * 5);
        _trCamersCase.localEulerAngles = new Vector3(0, _fCamAng, 0);
    }
        
    public void RandomPositionTarget()
    {
        // Integer Random.Range excludes the upper bound, so each axis picks 5 to 9 steps of 100.
        int t_nPosX = Random.Range(5, 10);
        int t_nPosY = Random.Range(5, 10);

        int t_nSignX = Random.Range(-1, 2);
        int t_nSignY = Random.Range(-1, 2);

        // The sign roll gives -1, 0 or 1; both 0 and 1 become 1, so the positive side is picked
        // two times in three.
        if (t_nSignX > -1)
        {
            t_nSignX = 1;
        }
        if (t_nSignY > -1)
        {
            t_nSignY = 1;
        }

        // For example, 7 steps with sign -1 give x = -750 and with sign 1 give 650; y matches the
        // cube's fixed height.
        _trTarget.localPosition = new Vector3(t_nPosX * 100f * t_nSignX - 50, 50f * 59.2f, t_nPosY * 100f * t_nSignY - 50);
    }

    private float Value_Codron2Joy(int p_Joy)
    {
        if (p_Joy > 100)
            p_Joy = p_Joy - 256;

        return (float)p_Joy;
    }

    public void GameReset()
    {
        // Auto SH_L
        _trCube.localPosition = new Vector3(0, 50f * 59.2f, 0);
        // The cube returns to the origin with no rotation, at the same height FixedUpdate_Control
        // enforces.
        _trCube.localEulerAngles = Vector3.zero;

        // Re-enables movement and the timer after a finish.
        _Game_Maze_Cube._bIsMove = true;

        RandomPositionTarget();

        _fTime = 0;

        // Initialize Access Method
        _RobotConnector.disuseMotion();
        _RobotConnector.disuseAltitude();
        _RobotConnector.Change_Ratio(1.0f);
    }
}
