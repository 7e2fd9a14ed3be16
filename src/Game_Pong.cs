/*
 * Runs a two-player paddle round: each frame the left and right stick Y values from
 * _RobotConnector set the two bars' heights, a one-minute fill timer counts down, and the reset
 * check runs. The public methods keep the bounce count, the best count since load and each side's
 * score, each mirrored to its label. GetPointEffect spawns a Pong_GetPoint effect carrying the
 * current bounce count and a side. GameReset serves new balls and clears the scores and timer but
 * keeps the best bounce count.
 */
using UnityEngine;

public class Game_Pong : MonoBehaviour
{
    public RobotConnector _RobotConnector;

    public Transform _trBar1P;
    public Transform _trBar2P;

    public Ball_Pong _scrBall1;
    public Ball_Pong _scrBall2;

    public GameObject _goStartEffect;

    public float _fTime = 1f;
    public float _fStartCheck;

    public int _nBounce;
    public UILabel _lblBounce;
    public GameObject _goBounceEF;
    public Transform _trEFParent;

    public Auto_Alpha _scrGetPointEF_L;
    public Auto_Alpha _scrGetPointEF_R;
    public int _nPoint_L;
    public int _nPoint_R;
    public UILabel _lblPoint_L;
    public UILabel _lblPoint_R;

    public int _nBounceHigh;
    public UILabel _lblBounceHigh;

    public Auto_Alpha _scrResetTimeEF;
    
    public UISprite _sprTime;    
    public UISprite _sprResetGame;

    public bool _bIsResetRelease = true;

	// Use this for initialization
	void Awake ()
    {
        // The best-bounce label stays blank until the first bounce.
        _lblBounceHigh.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update ()
    {
        Update_BarControl();
        Update_GameTime();

        Update_StartGame();
    }

    private void Update_BarControl()
    {
        // Bar height is -60 plus 15 times the scaled stick value: raw 20 scales to 5 and gives 15,
        // while raw 236 reads as -20, scales to -5 and gives -135.
        _trBar1P.localPosition = new Vector3(_trBar1P.localPosition.x, -60f + (Value_Codron2Joy(_RobotConnector._LY) * 15f), 0);
        _trBar2P.localPosition = new Vector3(_trBar2P.localPosition.x, -60f + (Value_Codron2Joy(_RobotConnector._RY) * 15f), 0);
    }

    private void Update_GameTime()
    {
        if (_fTime <= 0f)
        {
            return;
        }

        // At 0.0166 per second the timer drains from 1 to 0 in about 60 seconds; it can end
        // slightly below zero.
        _fTime -= Time.deltaTime * 0.0166f;
        _sprTime.fillAmount = _fTime;
    }

    private void Update_StartGame()
    {
        if (_RobotConnector._nSh_L == 1)
        {
            GameReset();
        }
    }

    public void ResetBounce()
    {
        _nBounce = 0;
        // Cleared to empty, not to "0".
        _lblBounce.text = string.Empty;
    }

    public void IncreaseBounce()
    {
        _nBounce += 1;
        _lblBounce.text = _nBounce.ToString();

        // The best count is kept across GameReset.
        if (_nBounceHigh < _nBounce)
        {
            _nBounceHigh = _nBounce;
            _lblBounceHigh.text = _nBounceHigh.ToString();
        }
    }

    public void GetPointEffect(bool p_LR)
    {
        // A point scored with no bounces spawns no effect.
        if(_nBounce == 0)
        {
            return;
        }
        GameObject t_go = Instantiate(_goBounceEF);
        t_go.transform.parent = _trEFParent;
        t_go.transform.localPosition = _lblBounce.transform.localPosition;
        t_go.transform.localScale = Vector3.one;
        
        Pong_GetPoint t_scrPGP = t_go.GetComponent<Pong_GetPoint>();
						
		// A spawned object without Pong_GetPoint is destroyed and nothing else happens.
		if(t_scrPGP == null)
		{
			Destroy(t_go);
			return;
		}
		
		// p_LR true gives _fLR -1 and false gives 1; both sides get the current bounce count as
		// the point value.
		if(p_LR == true)
		{
            t_scrPGP._game_Pong = this;
            t_scrPGP._fLR = -1;
            t_scrPGP._lblPoint.text = _nBounce.ToString();
            t_scrPGP._nPoint = _nBounce;
                    
		}
		else
		{
            t_scrPGP._game_Pong = this;
            t_scrPGP._fLR = 1;
            t_scrPGP._lblPoint.text = _nBounce.ToString();
            t_scrPGP._nPoint = _nBounce;
		}
    }

    public void GetPoint_L(int p_Point)
    {
        _nPoint_L += p_Point;
        _lblPoint_L.text = _nPoint_L.ToString();
    }

    public void GetPoint_R(int p_Point)
    {
        _nPoint_R += p_Point;
        _lblPoint_R.text = _nPoint_R.ToString();
    }

    public void ResetPoint()
    {
        _nPoint_L = 0;
        _lblPoint_L.text = _nPoint_L.ToString();

        _nPoint_R = 0;
        _lblPoint_R.text = _nPoint_R.ToString();
    }


    public void ResetBall()
    {
        // Start Effect        
        _goStartEffect.SetActive(false);
        // Turning the effect off and on again restarts it even when it is already active, since
        // enabling reruns its enable-time logic.
        _goStartEffect.SetActive(true);


        // Set Ball

        float t_TEMP_SPEED          = Random.Range(1f,     4f);
        float t_TEMP_ANGLE          = Random.Range(30f,   150f);        
        int   t_TEMP_SIGN           = Random.Range(0,       2);
        float t_TEMP_SIGN_W         = 1;
        float t_TEMP_SCALE          = Random.Range(100f, 300f);
        // One roll in ten is hard: a smaller ball and a second active ball offset by 180.
        int   t_TEMP_HARD           = Random.Range(0,      10);        

        // The coin flip mirrors the angle, so serves range over 30..150 degrees with either sign.
        if (t_TEMP_SIGN == 0)
        {
            t_TEMP_SIGN_W = -1;
        }

        if (t_TEMP_HARD == 0)
        {
            t_TEMP_SCALE = Random.Range(50f, 100f);
        }

        // 2. Ball 설정.
        _scrBall1.SetBall(true,                 t_TEMP_SPEED ,  t_TEMP_ANGLE     * t_TEMP_SIGN_W,   t_TEMP_SCALE);

        if (t_TEMP_HARD == 0)
        {
            _scrBall2.SetBall(true,             t_TEMP_SPEED , (t_TEMP_ANGLE+180) * t_TEMP_SIGN_W,   t_TEMP_SCALE);         // 2 balls
        }
        else
        {
            // Outside hard rounds the second ball gets false along with the same values as the
            // first.
            _scrBall2.SetBall(false,            t_TEMP_SPEED,  t_TEMP_ANGLE     * t_TEMP_SIGN_W,     t_TEMP_SCALE);    // 1 ball
        }

        ResetBounce();
    }

    private float Value_Codron2Joy(int p_Joy)
    {
        if (p_Joy > 100)
            p_Joy = p_Joy - 256;

        // Unlike the other games, the converted value is scaled by a quarter.
        return p_Joy * 0.25f;
    }

    public void GameReset()
    {
        ResetBall();
        ResetPoint();

        _scrResetTimeEF.StartEffect();
        // Refills the countdown to full.
        _fTime = 1;

        // Initialize Access Method
        _RobotConnector.disuseMotion();
        _RobotConnector.disuseAltitude();
        _RobotConnector.Change_Ratio(1.0f);
    }
}
