/*
 * Runs a balloon-pumping game driven by the robot's _RY stick: each frame the balloon slides in
 * from off-screen, grows with stick motion and deflates over time, and a clock runs while it is
 * inflated. Update runs the slide, pump and timer steps in that order, so a pop in Update_Pump
 * records the time and label set by the previous frame's Update_Time. _fBalloonScale is the shared
 * state that links the pump and the clock.
 */
using UnityEngine;

public class Game_Pump : MonoBehaviour 
{
	public RobotConnector _RobotConnector ;

	public GameObject _goBalloon ;
	public GameObject _goHandle ;

	public AudioSource _snd_Pop ;

	float _fCheckMove ;

	public Transform _trBalloon ;
	public Transform _trEffect ;
	public GameObject _goEffect ;

	public Transform _trBoard ;
	public UISprite _sprLED1 ;
	public UISprite _sprLED2 ;
	public UISprite _sprLED3 ;
	public UISprite _sprLED4 ;
	public UISprite _sprLED5 ;
	public UISprite _sprLED6 ;
	public UISprite _sprLED7 ;
	public UISprite _sprLED8 ;

	public float _fTime ;
	public float _fHighScore ;

	string _strTime_M ;
	string _strTime_S ;
	string _strTime_C ;

	public UILabel _lblTime ;
	public UILabel _lblHighScore ;

	float _fBalloonScale = 1.0f ;

	void Start () 
	{
		_lblHighScore.enabled = false ;

		_trBalloon.localPosition = new Vector3(-1500.0f, _trBalloon.localPosition.y, _trBalloon.localPosition.z) ;
	}
	
	void Update () 
	{
		Update_StartBalloon() ;
		Update_Pump() ;
		
		Update_Time() ;
	}

	void Update_StartBalloon()
	{
		// At 6000 units per second the slide from -1500 takes about 0.25 s, then snaps to exactly
		// 0.
		if(_trBalloon.localPosition.x < 0.0f)
		{
			_trBalloon.localPosition = new Vector3(_trBalloon.localPosition.x + Time.deltaTime * 6000.0f, _trBalloon.localPosition.y, _trBalloon.localPosition.z) ;
		}
		else
		{
			_trBalloon.localPosition = new Vector3(0, _trBalloon.localPosition.y, _trBalloon.localPosition.z) ;
		}
	}

	void Update_Pump()
	{
		// Growth is 0.01 per unit the mapped stick value changed since the last frame, so a full
		// 0-to-40 stroke adds 0.4 and holding still adds nothing.
		_fBalloonScale += Mathf.Abs(Mathf.Abs(_fCheckMove) - Mathf.Abs(Value_Codron2Joy(_RobotConnector._RY))) * 0.01f ;
		_fCheckMove = Value_Codron2Joy(_RobotConnector._RY) ;

		_goHandle.transform.localPosition = new Vector3(_goHandle.transform.localPosition.x, -433.0f + Value_Codron2Joy(_RobotConnector._RY), _goHandle.transform.localPosition.z)  ;

		_fBalloonScale -= Time.deltaTime ;
		if(_fBalloonScale < 1.0f)
		{
			_fBalloonScale = 1.0f ;
		}
		else if(_fBalloonScale > 15.0f)
		{
			GameObject goEffect = Instantiate(_goEffect) ;
			goEffect.transform.position = _trEffect.position ;

			_snd_Pop.Play() ;

			_fBalloonScale = 1.0f ;

			// Called before _fTime is cleared so the finished time is what gets recorded.
			Change_HighScore() ;

			_fTime = 0.0f ;
			_trBalloon.localPosition = new Vector3(-1500.0f, _trBalloon.localPosition.y, _trBalloon.localPosition.z) ;
		}

		_goBalloon.transform.localScale = Vector3.one * _fBalloonScale ;
	}

	public void Update_Time()
	{
		_fTime += Time.deltaTime ;
		if(_fTime >= 3600)
		{
			_fTime = 0 ;
		}

		// Exact equality works because the pump step assigns 1.0 when clamping, so the clock stays
		// at zero until the balloon starts to grow.
		if(_fBalloonScale == 1.0f)
		{
			_fTime = 0.0f ;
		}

		// Splits seconds into minutes, seconds and hundredths; 75.25 s shows as "01:15.25".
		_strTime_M = string.Format("{0:d2}", (int)Mathf.Floor(_fTime / 60f)) ;
		_strTime_S = string.Format("{0:d2}", (int)Mathf.Floor(_fTime - (Mathf.Floor(_fTime/60f) * 60f))) ;
		_strTime_C = string.Format("{0:d2}", (int)((_fTime - Mathf.Floor(_fTime))*100.0f)) ;

		_lblTime.text = _strTime_M + ":" + _strTime_S + "." + _strTime_C ;
	}

	public void Change_HighScore()
	{
		// Lower times win; 0 means no score yet, so the first pop is always stored.
		if(_fTime < _fHighScore || _fHighScore == 0.0f)
		{
			_lblHighScore.enabled = true ;

			_fHighScore = _fTime ;
			_lblHighScore.text = _lblTime.text ;
		}
	}


	float Value_Codron2Joy(int p_Joy)
	{
		// Reads values above 100 as negative bytes (250 becomes -6), then maps -100..100 onto
		// 0..40; -6 gives 18.8.
		if(p_Joy > 100)
		{
			p_Joy -= 256 ;
		}	

		return (p_Joy + 100) / 5.0f;
	}

	public void GameReset()
	{
		_trBalloon.localPosition = new Vector3(-1500.0f, _trBalloon.localPosition.y, _trBalloon.localPosition.z) ;

		_fTime = 0 ;
		_fBalloonScale = 1.0f ;

		_goBalloon.transform.localScale = Vector3.one ;

		_RobotConnector.disuseMotion() ;
		_RobotConnector.disuseAltitude() ;

		_RobotConnector.Change_Ratio(1.0f) ;
	}
}
