/*
 * Runs a lane-shooter round driven by the stick and button values read from _RobotConnector. Each
 * frame Update steps the tail flicker, automatic fire, lane steering, red/blue mode switching,
 * camera shake, enemy spawning and track scrolling, then checks for a reset. The fighter steps
 * between five tilt positions, and the current mode decides which laser prefab fires. Spawned
 * lasers, enemy balls and kill marks are parented under three container objects, which GameReset
 * destroys and rebuilds to clear a round. The public KillEnemy and DamageEffect update the kill
 * display and the camera shake.
 */
using UnityEngine;

public class Game_Fighter : MonoBehaviour
{
    public RobotConnector _RobotConnector;

    public Transform _trFighterAnchor;

    public GameObject _goLaserRTemp;
    public GameObject _goLaserBTemp;

    public GameObject _goEnemyBall_R;
    public GameObject _goEnemyBall_B;
    public GameObject _goKillMark;
    public GameObject _goKillNumber;

    public GameObject _goLaserCase;
    public GameObject _goBallCase;
    public GameObject _goKillMarkCase;

    /// <summary>
    /// Seconds between shots; at 60 fps a shot fires roughly every fifth frame.
    /// </summary>
    private float _fFireInterval = 0.08f;
    private float _fFireTime;
    /// <summary>
    /// Index into _trTail for the next shot, alternating 0 and 1 so shots come from the two tails
    /// in turn.
    /// </summary>
    private int _nFireLR = 0;

    /// <summary>
    /// Seconds between enemy waves; Update_AutoBall overwrites it every playing frame from the
    /// difficulty tier.
    /// </summary>
    private float _fEnemyInterval = 1f;
    private float _fEnemyTime;

    /// <summary>
    /// Target tilt in degrees, stepped by 20 and kept within -40..40, giving the five positions
    /// -40, -20, 0, 20 and 40.
    /// </summary>
    public int _nFighterAngle = 0;
    /// <summary>
    /// Displayed tilt, eased toward _nFighterAngle each frame.
    /// </summary>
    private float _fCurFighterAngle = 0;

    public Transform _trCamera;
    private float _fCurCameraPosX;

    public Transform _trCameraOuter;
    /// <summary>
    /// Remaining camera-shake strength; it falls by elapsed time, and DamageEffect caps it at 1.
    /// </summary>
    public float _fSineTime;

    public Material _matFighterTail;
    public Texture _texRed;
    public Texture _texBlue;

    public bool _bIsModeRed = true;

    public GameObject _goHaloRL;
    public GameObject _goHaloBL;
    public GameObject _goHaloRR;
    public GameObject _goHaloBR;

    public Transform _trTrackSelect;
    public Transform[] _trTail = new Transform[2];

    public GameObject _goGameoverEF;

    public float _fStartCheck;
    public Transform _trGameResetCircle;
    public Auto_Alpha _scrRerset;

    public bool _bIsPlay = true;

    /// <summary>
    /// Frame counters used for edge detection: a value of 1 means only the first frame a stick
    /// direction is held.
    /// </summary>
    public int _nPressCheckL;
    public int _nPressCheckR;
    public int _nCheckChange;

    public Material _matTrack;
    public float _fTrackSpeed;
    public float _fTrackOffset;

    public float _fDifficulty;
    public int _nMakeEnemy;
    public int _nMakeRed;

    private GameObject _goKillNumberCell;

    public UILabel _lblKillEnemy;
    /// <summary>
    /// Starts at -1 so the first kill makes it 0, the index of the first kill-mark slot.
    /// </summary>
    public int _nKillEnemy = -1;

    public Animation _aniFrghter;

    public bool _bIsResetRelease = true;

    // Use this for initialization
    void Start()
    {
        _matFighterTail.mainTexture = _texRed;
    }

    // Update is called once per frame
    void Update()
    {
        Update_Tail();

        Update_AutoFire();
        Update_FighterControl();
        Update_FighterChange();
        Update_Damage();
        Update_AutoBall();
        Update_Tile();

        // The reset check runs last, so a reset clears whatever this frame's firing and spawning
        // created.
        Update_StartGame();
    }

    private void Update_Tail()
    {
        // The same random scale goes to both tails each frame for a flicker; the separate z range
        // lets length vary apart from width.
        float t_fScale = Random.Range(1f, 1.2f);
        float t_fScaleZ = Random.Range(0.7f, 1.1f);

        _trTail[0].localScale = new Vector3(t_fScale, t_fScale, t_fScaleZ);
        _trTail[1].localScale = new Vector3(t_fScale, t_fScale, t_fScaleZ);
    }

    private void Update_AutoFire()
    {
        if (_bIsPlay == false) return;

        _fFireTime += Time.deltaTime;

        // Zeroing the timer after a shot discards any overshoot, so at most one laser fires per
        // frame and the real rate depends on frame time.
        if (_fFireTime > _fFireInterval)
        {
            // Fire
            GameObject t_goLaser;
            if (_bIsModeRed)
            {
                t_goLaser = Instantiate(_goLaserRTemp);
            }
            else
            {
                t_goLaser = Instantiate(_goLaserBTemp);
            }

            // make position
            t_goLaser.transform.position = _trTail[_nFireLR].position + (Vector3.forward * 0.4f);
            // Parenting under _goLaserCase lets GameReset remove every laser by destroying that
            // one object.
            t_goLaser.transform.parent = _goLaserCase.transform;

            if (_nFireLR == 0)
            {
                _nFireLR = 1;
            }
            else
            {
                _nFireLR = 0;
            }

            _fFireTime = 0f;
        }
    }

    private void Update_FighterControl()
    {
        // 1. Control Fighter            
        // Left

        if (Value_Codron2Joy(_RobotConnector._LX) < -10)
        {
            // Held beyond -10 the count rises every frame; a value from -10 to 0 resets it, while
            // any positive value leaves it untouched.
            _nPressCheckL++;

        }
        else if (Value_Codron2Joy(_RobotConnector._LX) <= 0)
        {
            _nPressCheckL = 0;
        }

        // Only the first held frame steps the angle, so one push moves one position; at -40
        // further pushes do nothing.
        if ((_nPressCheckL == 1) && (_nFighterAngle > -40))
        {
            _nFighterAngle = _nFighterAngle - 20;
        }


        // Right
        if (Value_Codron2Joy(_RobotConnector._LX) > 10)
        {
            // Mirror of the left rule: above 10 counts up, 0 to 10 resets, negative values leave
            // the count alone.
            _nPressCheckR++;

        }
        else if (Value_Codron2Joy(_RobotConnector._LX) >= 0)
        {
            _nPressCheckR = 0;
        }

        if ((_nPressCheckR == 1) && (_nFighterAngle < 40))
        {
            _nFighterAngle = _nFighterAngle + 20;
        }


        
        // Exponential easing closes deltaTime*5 of the remaining gap each frame, about 8% per
        // frame at 60 fps, so a 20-degree step is about 90% done after half a second.
        _fCurFighterAngle = _fCurFighterAngle - ((_fCurFighterAngle - _nFighterAngle) * Time.deltaTime * 5);

        _trFighterAnchor.localEulerAngles = new Vector3(0, 0, _fCurFighterAngle);
        // The track selector snaps straight to the target angle while the fighter model eases, so
        // the chosen position shows at once.
        _trTrackSelect.localEulerAngles = new Vector3(0, 0, _nFighterAngle);


        // 2. Camera Control
        _fCurCameraPosX = _fCurCameraPosX - ((_fCurCameraPosX - (_nFighterAngle * 7)) * Time.deltaTime * 2);
        // Camera x eases at rate 2 toward seven times the target angle, e.g. an angle of 40 gives
        // a target of 280; y stays at 300.
        _trCamera.localPosition = new Vector3(_fCurCameraPosX, 300, 0);
    }

    private void Update_FighterChange()
    {        
        // Same edge-count pattern on the right stick's Y: each push above 10 toggles the mode
        // once, however long it is held.
        if (Value_Codron2Joy(_RobotConnector._RY) > 10)
        {
            _nCheckChange++;
        }
        else if(Value_Codron2Joy(_RobotConnector._RY) >= 0)
        {
            _nCheckChange = 0;
        }

        if (_nCheckChange == 1)
        {
            // Switching plays the transition animation, swaps the tail texture and turns on the
            // halos of the new colour, then flips _bIsModeRed.
            if (_bIsModeRed)
            {                
                _aniFrghter.Play("RB_L");
                _matFighterTail.mainTexture = _texBlue;

                _goHaloRL.SetActive(false);
                _goHaloBL.SetActive(true);
                _goHaloRR.SetActive(false);
                _goHaloBR.SetActive(true);
            }
            else
            {                
                _aniFrghter.Play("BR_L");
                _matFighterTail.mainTexture = _texRed;
                
                _goHaloRL.SetActive(true);
                _goHaloBL.SetActive(false);
                _goHaloRR.SetActive(true);
                _goHaloBR.SetActive(false);
            }

            _bIsModeRed = !_bIsModeRed;
        }
        
    }

    private void Update_Damage()
    {
        // With no shake running, _trCameraOuter stays where the last shake frame left it.
        if (_fSineTime <= 0)
        {
            return;
        }

        _fSineTime = _fSineTime - Time.deltaTime;

        // Three different sine frequencies give each axis its own wobble; the amplitude
        // 20*_fSineTime fades linearly, so a shake of 0.5 dies out over half a second.
        _trCameraOuter.localPosition = new Vector3(
            Mathf.Sin(Time.time * 100) * _fSineTime * 20,
            Mathf.Sin(Time.time * 122) * _fSineTime * 20,
            Mathf.Sin(Time.time * 155) * _fSineTime * 20
        );
    }

    public void DamageEffect(float p_Damage)
    {
        // Hits stack but are capped at 1, so a shake lasts at most one second and peaks at 20
        // units.
        _fSineTime = _fSineTime + p_Damage;

        if (_fSineTime >= 1f)
        {
            _fSineTime = 1f;
        }
    }

    private void Update_AutoBall()
    {
        if (_bIsPlay == false) return;

        // _fDifficulty counts playing seconds since the last reset; each 10-second tier shortens
        // the wave interval, raises the per-lane spawn chance or lowers the red share.
        _fDifficulty = _fDifficulty + Time.deltaTime;
        if (_fDifficulty < 10)
        {
            _fEnemyInterval = 3;
            _nMakeEnemy = 50;
            _nMakeRed = 100;
        }
        else if (_fDifficulty < 20)
        {
            _fEnemyInterval = 2;
            _nMakeEnemy = 50;
            _nMakeRed = 100;
        }
        else if (_fDifficulty < 30)
        {
            _fEnemyInterval = 1;
            _nMakeEnemy = 50;
            _nMakeRed = 100;
        }
        else if (_fDifficulty < 40)
        {
            _fEnemyInterval = 1;
            _nMakeEnemy = 70;
            _nMakeRed = 100;
        }
        else if (_fDifficulty < 50)
        {
            _fEnemyInterval = 1;
            _nMakeEnemy = 70;
            _nMakeRed = 80;
        }
        else if (_fDifficulty < 60)
        {
            _fEnemyInterval = 0.9f;
            _nMakeEnemy = 80;
            _nMakeRed = 60;
        }
        else if (_fDifficulty < 70)
        {
            _fEnemyInterval = 0.8f;
            _nMakeEnemy = 80;
            _nMakeRed = 50;
        }
        else if (_fDifficulty < 80)
        {
            _fEnemyInterval = 0.7f;
            _nMakeEnemy = 100;
            _nMakeRed = 50;
        }
        else if (_fDifficulty < 90)
        {
            _fEnemyInterval = 0.6f;
            _nMakeEnemy = 100;
            _nMakeRed = 50;
        }
        else if (_fDifficulty < 200)
        {
            _fEnemyInterval = 0.4f;
            _nMakeEnemy = 100;
            _nMakeRed = 50;
        }

        // Past 200 seconds no tier matches, so the values of the last tier (0.4 s, 100, 50) stay
        // in effect.
        _fEnemyTime += Time.deltaTime;

        // Each wave rolls every lane separately: a lane spawns when its 0..99 roll is below
        // _nMakeEnemy, and the ball is red when its colour roll is below _nMakeRed. At 45 s, for
        // example, each lane has a 70% chance and each ball an 80% chance of red; from 70 s on
        // every lane spawns.
        if(_fEnemyTime > _fEnemyInterval)
        {
            int t_Row1 = Random.Range(0, 100);
            int t_Row2 = Random.Range(0, 100);
            int t_Row3 = Random.Range(0, 100);
            int t_Row4 = Random.Range(0, 100);
            int t_Row5 = Random.Range(0, 100);

            int t_Red1 = Random.Range(0, 100);
            int t_Red2 = Random.Range(0, 100);
            int t_Red3 = Random.Range(0, 100);
            int t_Red4 = Random.Range(0, 100);
            int t_Red5 = Random.Range(0, 100);

            if(t_Row1 < _nMakeEnemy)
            {
                MakeBall(t_Red1, -2);
            }
            if(t_Row2 < _nMakeEnemy)
            {
                MakeBall(t_Red2, -1);
            }
            if(t_Row3 < _nMakeEnemy)
            {
                MakeBall(t_Red3, 0);
            }
            if(t_Row4 < _nMakeEnemy)
            {
                MakeBall(t_Red4, 1);
            }
            if (t_Row5 < _nMakeEnemy)
            {
                MakeBall(t_Red5, 2);
            }

            // Zeroed after a wave, so leftover time is dropped.
            _fEnemyTime = 0f;
        }
    }

    /// <summary>
    /// p_Red is a 0..99 roll compared with _nMakeRed; p_Position is a lane from -2 to 2 mapped to a
    /// fixed spawn point, and any other value falls back to the centre point.
    /// </summary>
    private void MakeBall(int p_Red, int p_Position)
    {
        GameObject t_goBall;

        if (p_Red < _nMakeRed)
        {
            t_goBall = Instantiate(_goEnemyBall_R);
        }
        else
        {
            t_goBall = Instantiate(_goEnemyBall_B);
        }


        t_goBall.transform.parent = _goBallCase.transform;
        // Set after parenting, so the scale of 100 is relative to _goBallCase.
        t_goBall.transform.localScale = Vector3.one * 100;
        Ball_Enemy t_BE = t_goBall.GetComponent<Ball_Enemy>();

        if (t_BE != null)
        {
            // Gives the ball a reference back to this component; a prefab without Ball_Enemy still
            // spawns but gets no reference.
            t_BE._Game_Fighter = this;
        }
        switch (p_Position)
        {
            case -2:
                // The outer lanes mirror each other in x, as do the inner two.
                t_goBall.transform.localPosition = new Vector3(-289.2545f, 205.28f, 9450);
                break;
            case -1:
                t_goBall.transform.localPosition = new Vector3(-153.9091f, 127.1383f, 9450);
                break;
            case 0:
                t_goBall.transform.localPosition = new Vector3(0, 100, 9450);
                break;
            case 1:
                t_goBall.transform.localPosition = new Vector3(153.9091f, 127.1383f, 9450);
                break;
            case 2:
                t_goBall.transform.localPosition = new Vector3(289.2545f, 205.28f, 9450);
                break;
            default:
                t_goBall.transform.localPosition = new Vector3(0, 100, 9450);
                break;
        }

        
    }

    private void Update_Tile()
    {

        // The track scroll advances by _fTrackSpeed units per second.
        _fTrackOffset += Time.deltaTime * _fTrackSpeed;

        // Subtracting a whole 10 keeps the offset small; on a repeating texture a whole-number
        // offset change shows the same image, so the wrap does not jump.
        if (_fTrackOffset > 10)
        {
            _fTrackOffset -= 10;
        }
        _matTrack.SetTextureOffset("_MainTex", new Vector2(0, _fTrackOffset));
    }
    
    /// <summary>
    /// 적 유닛 격퇴시 호출되는 함수.
    /// </summary>
    public void KillEnemy()
    {
        _nKillEnemy += 1;

        if (_lblKillEnemy != null)
        {
            // Since the index starts at -1, index + 1 is the number of kills since the reset; the
            // first kill shows 1.
            _lblKillEnemy.text = (_nKillEnemy + 1).ToString();
        }

        GameObject t_go = Instantiate(_goKillMark);
        t_go.transform.parent = _goKillMarkCase.transform;
        t_go.transform.localScale = Vector3.one;

        // Marks fill a grid ten per row, 20 units apart, with rows going down; index 12 gives X 2
        // and Y 1, so position (40, -20).
        float X = _nKillEnemy % 10;
        float Y = Mathf.Floor(_nKillEnemy * 0.1f);
        t_go.transform.localPosition = new Vector3( X * 20, Y * -20, 0);

        if (_goKillNumberCell != null)
        {
            // The kill-number cell moves onto the newest mark's slot.
            _goKillNumberCell.transform.localPosition = new Vector3(X * 20, Y * -20, 0f);
        }
    }

    private void Update_StartGame()
    {
        // The reset runs on every frame in which _nSh_L reads 1.
        if (_RobotConnector._nSh_L == 1)
        {
            _scrRerset.StartEffect();
            GameReset();
        }
    }

    private float Value_Codron2Joy(int p_Joy)
    {
        // Raw values above 100 are read as negative by subtracting 256, e.g. 250 becomes -6 while
        // 100 stays 100.
        if (p_Joy > 100)
            p_Joy = p_Joy - 256;

        return (float)p_Joy;
    }

    public void GameReset()
    {
        // Destroying a container removes everything spawned under it; a fresh empty one goes under
        // the fighter anchor's parent so later spawns still have a parent.
        Destroy(_goLaserCase);
        _goLaserCase = new GameObject("LaserCase");
        _goLaserCase.transform.parent = _trFighterAnchor.parent;
        _goLaserCase.transform.localPosition = Vector3.zero;
        _goLaserCase.transform.localScale = Vector3.one;

        Destroy(_goBallCase);
        _goBallCase = new GameObject("BallCase");
        _goBallCase.transform.parent = _trFighterAnchor.parent;
        _goBallCase.transform.localPosition = Vector3.zero;
        _goBallCase.transform.localScale = Vector3.one;

        Destroy(_goKillMarkCase);
        _goKillMarkCase = new GameObject("KillMarkCase");
        _goKillMarkCase.transform.parent = _trFighterAnchor.parent;
        _goKillMarkCase.transform.localPosition = new Vector3(-425f, 514f, 0f);
        _goKillMarkCase.transform.localScale = Vector3.one;

        // Both target and displayed tilt go straight to the centre, with no easing.
        _nFighterAngle = 0;
        _fCurFighterAngle = 0;
        _trFighterAnchor.localEulerAngles = new Vector3(0, 0, 0);
        // Restarts the difficulty from the first tier.
        _fDifficulty = 0f;

        // A tiny positive value lets Update_Damage run about one more frame with a near-zero
        // amplitude before its guard stops it.
        _fSineTime = 0.001f;
        _fCurCameraPosX = 0;

        // Back to -1 so the next kill uses slot 0.
        _nKillEnemy = -1;

        _goKillNumberCell = Instantiate(_goKillNumber);
        _goKillNumberCell.transform.parent = _goKillMarkCase.transform;
        _goKillNumberCell.transform.localScale = Vector3.one;

        // The label comes from the new number cell, since the old cell was destroyed with the old
        // kill-mark container.
        _lblKillEnemy = _goKillNumberCell.GetComponentInChildren<UILabel>();

        _bIsPlay = true;

        _goGameoverEF.SetActive(false);

        _RobotConnector.disuseMotion();
        _RobotConnector.disuseAltitude();
        _RobotConnector.Change_Ratio(1.0f);
    }
}
