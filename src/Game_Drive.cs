/*
 * Runs a 60-second driving game steered by motion readings from _RobotConnector. Each frame it
 * counts the timer down and shows it. While time remains, it also steers and moves the car and
 * lets the camera trail it. Once time runs out, it watches the X reading for a shake that restarts
 * the game. GetPoint_Car scores a point and moves the ball; GameReset restores the car, camera,
 * timer, score and shake tracking and restarts the sounds.
 */
using UnityEngine;

public class Game_Drive : MonoBehaviour {
	public RobotConnector	_RobotConnector;
	public Transform		_trCam;
	public int				_nPoint;
	public GameObject		_goCar;
	public Transform		_trCar;
	public GameObject		_goBG;
	public GameObject		_goCarBall;
	public Transform		_trWheelFL;
	public Transform		_trWheelFR;
	public float			_fCarRotate;
	public Transform		_trTracePoint;
	public Transform		_trCarBall;
	public AudioSource		_snd_1Point;
	public AudioSource		_snd_Engine;
	public AudioSource		_snd_End;
	public AudioSource		_snd_Start;
	public UILabel			_lblTime;
	public float			_fTime;
	private string			_strTime_M;
	private string			_strTime_S;
	private string			_strTime_C;
	public UILabel			_lblScore;
	public UILabel			_lblHighScore;
	public int				_nHighScore;
	public Transform		_trWheel;
	public int				_nShake_H;
	public int				_nShake_L;
	public int				_nShake_Gap;
	public Auto_Alpha		_scrRerset;
	public Transform		_trSpeed;
	public float			_fSpeed;


	// Update is called once per frame
	void Update () {
		Update_Time();
		Update_Controll();
		Update_Reset();
	}
	public void Update_Time(){
		// The timer is clamped at zero so the checks here and in the other updates see exactly 0.
		// The engine-to-end sound swap runs once, because the engine is no longer playing on later
		// frames.
		_fTime -= Time.deltaTime;
		if ( _fTime <= 0f ){
			_fTime = 0f;
		}
		if ( _fTime == 0 ){
			if ( _snd_Engine.isPlaying ){
				_snd_Engine.Stop();
				_snd_End.Play();
			}
		}
		// For example, 75.37 seconds gives minutes 01, seconds floor(75.37 - 60) = 15 and
		// hundredths about 37, shown as 01:15.37.
		_strTime_M = string.Format( "{0:d2}", (int)Mathf.Floor( _fTime / 60 ) );
		_strTime_S = string.Format( "{0:d2}", (int)Mathf.Floor( _fTime - Mathf.Floor( _fTime / 60 ) * 60 ) );
		_strTime_C = string.Format( "{0:d2}", (int)( ( _fTime - Mathf.Floor( _fTime ) ) * 100 ) );
		_lblTime.text = _strTime_M + ":" + _strTime_S + "." + _strTime_C;
	}
	public void Update_Controll(){
		if ( _fTime <= 0f ){
			return;
		}
		_trWheelFL.localEulerAngles = new Vector3( 0f, _RobotConnector._nMotion_accY * 0.5f, 90f );
		_trWheelFR.localEulerAngles = new Vector3( 0f, _RobotConnector._nMotion_accY * 0.5f, 90f );
		
		// Turning scales with speed: the factor (_fSpeed + 0.5) * 1.5 is 0 at -0.5, so the car
		// cannot turn, and it is 1.5 at top speed.
		_fCarRotate += _RobotConnector._nMotion_accY * Time.deltaTime * ( _fSpeed + 0.5f ) * 1.5f;
		_trWheel.localEulerAngles = new Vector3( 0, 0f, - (float)_RobotConnector._nMotion_accY * 0.7f );

		// A Z reading of 45 or more gives top speed 0.5, and -45 or less gives -0.5.
		_fSpeed = _RobotConnector._nMotion_accZ / 90f;
		if ( _fSpeed > 0.5f ){
			_fSpeed = 0.5f;
		}else if ( _fSpeed < -0.5f ){
			_fSpeed = -0.5f;
		}
		
		// For the first 0.4 seconds after a reset, speed is held at its minimum so the car stands
		// still.
		if ( _fTime > 59.6f ){
			_fSpeed = -0.5f;
		}
		
		// Pitch runs from 0.4 at minimum speed to 1.0 at top speed, and the speed bar's height
		// runs from 0 to 1.
		_snd_Engine.pitch = 0.4f + ( _fSpeed + 0.5f ) * 0.6f;
		
		_trSpeed.localScale = new Vector3( 1, 0.5f + _fSpeed, 1 );
		
		_trCar.localEulerAngles = new Vector3( 0f, _fCarRotate, 0f );
		// Moves along the car's own forward axis, from 0 at minimum speed up to 0.06 units per
		// second at top speed.
		_trCar.Translate( 0, 0, Time.deltaTime * 0.06f * ( _fSpeed + 0.5f ) );
		
		// Keeps the car inside the square from -48 to 48 on x and z and pins its height at -1060.
		if ( _trCar.localPosition.x > 48f ){
			_trCar.localPosition = new Vector3( 48f, -1060f, _trCar.localPosition.z );
		}else if ( _trCar.localPosition.x < -48f ){
			_trCar.localPosition = new Vector3( -48f, -1060f, _trCar.localPosition.z );
		}
		if ( _trCar.localPosition.z > 48f ){
			_trCar.localPosition = new Vector3( _trCar.localPosition.x, -1060f, 48f );
		}else if ( _trCar.localPosition.z < -48f ){
			_trCar.localPosition = new Vector3( _trCar.localPosition.x, -1060f, -48f );
		}
		// Each frame the camera closes a 10 * deltaTime share of its gap to the trace point and
		// turns halfway toward the car's heading.
		_trCam.position += ( _trTracePoint.position - _trCam.position ) * Time.deltaTime * 10;
		_trCam.eulerAngles = new Vector3( 0, Mathf.LerpAngle( _trCam.eulerAngles.y, _trCar.eulerAngles.y, 0.5f ), 0 );
	}
	public void Update_Reset(){
		if ( _fTime > 0f ){
			return;
		}
		// Tracks the highest and lowest X readings since the last reset. A high of 120 and a low
		// of -90 give a spread of 210, which is over 200 and restarts the game.
		if ( _RobotConnector._nMotion_accX > _nShake_H ){
			_nShake_H = _RobotConnector._nMotion_accX;
		}
		if ( _RobotConnector._nMotion_accX < _nShake_L ){
			_nShake_L = _RobotConnector._nMotion_accX;
		}
		if ( _nShake_Gap < _nShake_H - _nShake_L ){
			_nShake_Gap = _nShake_H - _nShake_L;
		}
		if ( _nShake_Gap > 200 ){
			GameReset();
			_scrRerset.StartEffect();
		}
	}
	/// <summary>
	/// Updates the score and high score labels together. The ball then jumps to a random spot in
	/// the car's square, 1.5 units above the car's height.
	/// </summary>
	public void GetPoint_Car(){
		_nPoint++;
		_lblScore.text = _nPoint.ToString();
		if ( _nHighScore < _nPoint ){
			_nHighScore = _nPoint;
			_lblHighScore.text = _nHighScore.ToString();
		}
		_snd_1Point.Play();
		_trCarBall.localPosition = new Vector3( Random.Range( -48f, 48f ), -1058.5f, Random.Range( -48f, 48f ) );
	}
	public void GameReset(){
		_goCar.SetActive( true );
		_goBG.SetActive( true );
		_goCarBall.SetActive( true );
		_trCar.localPosition = new Vector3( 0f, -1060f, 0f );
		_fCarRotate = 0f;
		_trCar.localEulerAngles = Vector3.zero;

		_nPoint = 0;
		_trCam.position = _trTracePoint.position;
		_trCam.eulerAngles = _trTracePoint.eulerAngles;
		_trCarBall.localPosition = new Vector3( 0f, -1058.5f, 25f );

		_fTime = 60f;
		_lblScore.text = _nPoint.ToString();
		// The high-score label stays empty until a point has been scored in some round.
		if ( _nHighScore == 0 ){
			_lblHighScore.text = string.Empty;
		}else{
			_lblHighScore.text = _nHighScore.ToString();
		}

		// Without this clearing, the spread from the last shake stays over 200 and the next
		// finished round would restart at once.
		_nShake_H = 0;
		_nShake_L = 0;
		_nShake_Gap = 0;
		
		// Stopping first makes the engine sound start again from its beginning.
		_snd_Engine.Stop();
		_snd_Engine.Play();
		_snd_Start.Play();

		_RobotConnector.UseMotion();
		_RobotConnector.disuseAltitude();
		_RobotConnector.Change_Ratio( 0f );
}
}
