/*
 * Runs a shuriken-throwing game from the robot's _LX and _RY sticks: a step counter in
 * Update_CheckStart tracks an aim, arm, pull and release gesture and spawns a shuriken when the
 * pull completes. Spawned shurikens and target boards live under _goShurikenCase, which GameReset
 * destroys and rebuilds. EnterTarget gives each new board a reference to this component, and
 * GetPoint tallies hits, points and their best values while lighting matching sprite rows. Three
 * background layers scroll at different rates every frame.
 */
using UnityEngine;

public class Game_Shuriken : MonoBehaviour 
{
	public RobotConnector _RobotConnector ;

	public GameObject _goShuriken ;
	public GameObject _goShurikenCase ;
	public Transform _trGameShuriken ;
	public GameObject _goTargetBoard ;

	public UISprite[] _sprSurikenNum = new UISprite[20] ;
	public UISprite[] _sprSurikenCaseNum = new UISprite[20] ;

	public UITexture _texBG ;
	public UITexture _texBG_Deco ;
	public UITexture _texBG_Deco2 ;

	float _fBG_OffestX ;
	float _fBG_Deco_OffestX ;
	float _fBG_Deco2_OffestX ;

	int _nShurikenNum ;
	int _nShurikenHS ;
	int _nShuriken10 ;
	public int _nPoint ;
	public int _nPointHS ;

	public UISprite _sprIR7 ;
	public UISprite _sprIR6 ;
	public UISprite _sprIR4 ;
	public UISprite _sprIR3 ;
	public UISprite _sprIR2 ;

	public UISprite _sprUI_Shuriken ;
	public UISprite _sprUI_Step4 ;
	public UISprite _sprUI_Step3 ;
	public UISprite _sprUI_Step2 ;
	public UISprite _sprUI_Step1 ;
	public UISprite _sprUI_Start ;
	public UISprite _sprUI_Power ;

	/// <summary>
	/// 0 aiming, 1 armed and waiting for RY to rise, 2 pulling while _fSpeed counts seconds, 3
	/// thrown and waiting for LX to return.
	/// </summary>
	public int _nShuriken_Step = 0 ;
	public float _fSpeed = 0.0f ;
	public Transform _trReadyShuriken ;

	public GameObject[] _goSuriken10 = new GameObject[20] ;

	void Start () 
	{
		Reset_Shuriken_HS() ;
		Reset_Shuriken_10() ;
	}
	
	void Update () 
	{
		Update_BG() ;
		Update_CheckStart() ;
	}

	void Update_BG()
	{
		_fBG_OffestX += Time.deltaTime * 0.01f ;
		if(_fBG_OffestX > 1.0f)
		{
			_fBG_OffestX -= 1.0f ;
		}
		// A uvRect width of 0.5 shows half the texture; offsets wrap at 1, and the layers move at
		// 0.01, 0.015 and 0.04 per second.
		_texBG.uvRect = new Rect(_fBG_OffestX, 0.0f, 0.5f, 1.0f) ;

		_fBG_Deco_OffestX += Time.deltaTime * 0.015f ;
		if(_fBG_Deco_OffestX > 1.0f)
		{
			_fBG_Deco_OffestX -= 1.0f ;
		}
		_texBG_Deco.uvRect = new Rect(_fBG_Deco_OffestX, 0.0f, 0.5f, 1.0f) ;

		_fBG_Deco2_OffestX += Time.deltaTime * 0.04f ;
		if(_fBG_Deco2_OffestX > 1.0f)
		{
			_fBG_Deco2_OffestX -= 1.0f ;
		}
		_texBG_Deco2.uvRect = new Rect(_fBG_Deco2_OffestX, 0.0f, 0.5f, 1.0f) ;
	}

	void Update_CheckStart()
	{
		if(_nShuriken_Step == 0)
		{
			_trReadyShuriken.localPosition = new Vector3((Value_Codron2Joy(_RobotConnector._LX) * 2.5f), 0.0f, 0.0f) ;
		}

		// Arming needs LX fully over (at least 99) while RY is low (under 5).
		if(_nShuriken_Step == 0 && 
			Value_Codron2Joy(_RobotConnector._LX) >= 99 &&
			Value_Codron2Joy(_RobotConnector._RY) < 5)
		{
			_nShuriken_Step = 1 ;

			_fSpeed = 10.0f ;
		}
		else if(_nShuriken_Step == 1)
		{
			if(Value_Codron2Joy(_RobotConnector._RY) >= 5)
			{
				_nShuriken_Step = 2 ;

				_fSpeed = 0.0f ;
			}
		}
		else if(_nShuriken_Step == 2)
		{
			_fSpeed += Time.deltaTime ;

			// Letting RY fall back to 5 or below returns to step 1 without throwing, and the next
			// rise restarts _fSpeed from 0; reaching 99 throws.
			if(Value_Codron2Joy(_RobotConnector._RY) <= 5)
			{
				_nShuriken_Step = 1 ;
			}
			else if(Value_Codron2Joy(_RobotConnector._RY) >= 99)
			{
				_nShuriken_Step = 3 ;

				_trReadyShuriken.localPosition = new Vector3(0.0f, 0.0f, 0.0f) ;

				RunSuriken() ;
			}
		}
		else if(_nShuriken_Step == 3)
		{
			// LX must come back to 5 or below before another throw can be aimed.
			if(Value_Codron2Joy(_RobotConnector._LX) <= 5)
			{
				_nShuriken_Step = 0 ;
			}
		}
	}

	void RunSuriken()
	{
		_sprUI_Shuriken.enabled = true ;

		GameObject goShuriken = Instantiate(_goShuriken) ;
		Auto_Shuriken scShuriken = goShuriken.GetComponent<Auto_Shuriken>() ;
		if(scShuriken != null)
		{
			// _fSpeed is the seconds taken to pull RY from 5 to 99, so a 0.25 s pull passes 2.0
			// and a 1 s pull passes 0.5.
			scShuriken.SetShuriken(0.5f / _fSpeed) ;
		}

		goShuriken.transform.parent = _goShurikenCase.transform ;
		goShuriken.transform.localPosition = Vector3.zero ;
		goShuriken.transform.localScale = Vector3.one ;

		// The two random angles are applied to the Y and Z axes.
		float nShuriken_Roll = Random.Range(-5.0f, 5.0f) ;
		float nShuriken_Pitch = Random.Range(-20.0f, 20.0f) ;
		goShuriken.transform.localEulerAngles = new Vector3(0.0f, nShuriken_Roll, nShuriken_Pitch) ;
	}

	public void EnterTarget()
	{
		GameObject goTargetBoard = Instantiate(_goTargetBoard) ;
		Auto_TargetBoard scTargetBoard = goTargetBoard.GetComponentInChildren<Auto_TargetBoard>() ;

		scTargetBoard._Game_Shuriken = this ;

		goTargetBoard.transform.parent = _goShurikenCase.transform ;
		goTargetBoard.transform.localPosition = new Vector3(2300, -20, 1500.0f) ;
		goTargetBoard.transform.localScale = new Vector3(300.0f, 300.0f, 300.0f) ;

		Reset_Shuriken() ;
	}

	public void GetPoint(int p_Point)
	{
		_nShurikenNum ++ ;
		// The arrays hold 20 sprites, so counts beyond 20 still rise but light nothing more; the
		// index is the count minus one.
		if(_nShurikenNum <= 20)
		{
			_sprSurikenNum[_nShurikenNum - 1].enabled = true ;
		}

		// The best count survives Reset_Shuriken, so case sprites stay lit up to the highest count
		// reached.
		if(_nShurikenNum > _nShurikenHS)
		{
			_nShurikenHS = _nShurikenNum ;
			if(_nShurikenNum <= 20)
			{
				_sprSurikenCaseNum[_nShurikenNum - 1].enabled = true ;
			}
		}

		_nPoint += p_Point ;
		if(_nPoint > _nPointHS)
		{
			_nPointHS = _nPoint ;
		}

		// Only 10-point hits fill the _goSuriken10 row, capped at 20.
		if(p_Point == 10 && _nShuriken10 < 20)
		{
			_nShuriken10 ++ ;
			_goSuriken10[_nShuriken10 - 1].SetActive(true) ;
		}
	}



	public void Reset_Shuriken()
	{
		foreach(UISprite _spr in _sprSurikenNum)
		{
			_spr.enabled = false ;
		}
		_nShurikenNum = 0 ;
	}

	public void Reset_Shuriken_HS()
	{
		foreach(UISprite _spr in _sprSurikenCaseNum)
		{
			_spr.enabled = false ;
		}
		_nShurikenHS = 0 ;
	}

	public void Reset_Shuriken_10()
	{
		foreach(GameObject _go in _goSuriken10)
		{
			_go.SetActive(false) ;
		}
		_nShuriken10 = 0 ;
	}

	float Value_Codron2Joy(int p_Joy)
	{
		// Same byte-to-signed conversion as in Game_Pump but without scaling, so values run
		// -100..100.
		if(p_Joy > 100)
		{
			p_Joy -= 256 ;
		}	

		return p_Joy ;
	}

	public void GameReset()
	{
		// Destroying the container removes every shuriken and board parented to it; Destroy takes
		// effect at frame end, and a fresh container is made right away.
		Destroy(_goShurikenCase) ;

		_goShurikenCase = new GameObject("ShurikenCase") ;
		_goShurikenCase.transform.parent = _trGameShuriken ;
		_goShurikenCase.transform.localPosition = new Vector3(0.0f, 220.0f, 180.0f) ;
		_goShurikenCase.transform.localScale = Vector3.one ;

		_nPoint = 0 ;

		// Spawns the first board and clears the per-round count.
		EnterTarget() ;

		Reset_Shuriken() ;
		Reset_Shuriken_10() ;

		_sprUI_Shuriken.enabled = false ;
		_sprUI_Step4.enabled = false ;
		_sprUI_Step3.enabled = false ;
		_sprUI_Step2.enabled = false ;
		_sprUI_Step1.enabled = false ;
		_sprUI_Start.enabled = false ;
		_sprUI_Power.enabled = false ;

		_nShuriken_Step = 0 ;

		_RobotConnector.disuseMotion() ;
		_RobotConnector.disuseAltitude() ;

		_RobotConnector.Change_Ratio(1.0f) ;
	}
}
