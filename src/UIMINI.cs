/*
 * Mirrors a RobotConnector's live state in a controller-and-drone panel each frame: stick
 * positions, button highlights, the tilt and offset of a drone model, bars for acceleration,
 * angles and battery, and a pressure bar scaled between a tracked low and high. Update only reads
 * the connector's public fields and writes to UI objects, while the public toggle methods change
 * the connector's modes and show the returned state in checkbox sprites. Reset re-applies those
 * checkbox states and the slider ratio to the connector, then clears its motion fields through a
 * delayed call.
 */
using UnityEngine;

public class UIMINI : MonoBehaviour {
	public RobotConnector _RobotConnector;

	public UISprite _sprPower;
	public UISprite _sprSh_L;
	public UISprite _sprSh_R;
	public UISprite _sprReset;
	public UISprite _sprPair;
	public UISprite _sprTrim_L;
	public UISprite _sprTrim_R;
	public UISprite _sprTrim_F;
	public UISprite _sprTrim_B;

	public Transform _trStick_L;
	public Transform _trStick_R;

	public Transform _trDroneMINI_Outer;
	public Transform _trDroneMINI_Inner;
	
	public UISprite _sprDrone;
	public UISprite _sprCheckMotion;
	public UISprite _sprCheckAltitude;
	public UISlider _sliRatio;

	private float _faccX;
	private float _faccY;
	private float _faccZ;

	public Transform _trBar_X;
	public Transform _trBar_Y;
	public Transform _trBar_Z;

	public Transform _trAng_Pitch;
	public Transform _trAng_Roll;
	public Transform _trAng_Yaw;
	public Transform _trBattery;
	
	/// <summary>
	/// _fPressure_H and _fPressure_L hold the highest and lowest offset pressure readings seen
	/// while measuring is unlocked; fPressure_Range is recomputed from them every frame.
	/// </summary>
	public float _fPressure_H=1;
	public float fPressure_Range=1;
	public float _fPressure_L=0;
	public Transform _trPressureBar;
	public bool _bPressureLock = true;
	public UISprite _sprPressureLock;
	public UISprite _sprPressureMeasure;

	/// <summary>
	/// The panel starts locked: the lock sprite shows and the measure sprite hides, matching the
	/// initial _bPressureLock of true.
	/// </summary>
	void Start() {
		_sprPressureLock.enabled = true;
		_sprPressureMeasure.enabled = false;

	}
	void Update() {
		Update_Stick();
		Update_Effect();
		Update_DroneMIMI();
		Update_DroneMIMI_Data();
	}
	void Update_Stick() {
		_trStick_L.localPosition = new Vector3( Value_Codron2Joy(_RobotConnector._LX), Value_Codron2Joy(_RobotConnector._LY), 0 );
		_trStick_R.localPosition = new Vector3( Value_Codron2Joy(_RobotConnector._RX), Value_Codron2Joy(_RobotConnector._RY), 0 );
	}
	/// <summary>
	/// Values above 100 are wrapped to negative by subtracting 256, then scaled by a quarter; 200
	/// becomes -56 and then -14, while 40 becomes 10.
	/// </summary>
	float Value_Codron2Joy(int p_Joy) { 
		if( p_Joy > 100 ) {
			p_Joy -= 256;
		}
		return p_Joy * 0.25f;
	}

	void Update_Effect() {
		if( _RobotConnector._fMINI > 0 ) {
			_sprPower.enabled = true;
		}
		else {
			_sprPower.enabled = false;
		}

		_sprSh_L.enabled 		= Chk_Input( _RobotConnector._nSh_L );
		_sprSh_R.enabled 		= Chk_Input( _RobotConnector._nSh_R );
		_sprReset.enabled 		= Chk_Input( _RobotConnector._nReset );
		_sprPair.enabled 		= Chk_Input( _RobotConnector._nPair );
		_sprTrim_L.enabled 		= Chk_Input( _RobotConnector._nTrim_L );
		_sprTrim_R.enabled 		= Chk_Input( _RobotConnector._nTrim_R );
		_sprTrim_F.enabled 		= Chk_Input( _RobotConnector._nTrim_F );
		_sprTrim_B.enabled 		= Chk_Input( _RobotConnector._nTrim_B );


	}
	/// <summary>
	/// Only 1 and 2 count as active; 0 and any other value turn the sprite off.
	/// </summary>
	bool Chk_Input(int p_Chk) {
		if( p_Chk == 1 || p_Chk == 2 ) {
			return true;
		}
		return false;
	}

	public void OnOff_Pressure() {
		_bPressureLock = !_bPressureLock;
		_sprPressureLock.enabled = _bPressureLock;
		_sprPressureMeasure.enabled = !_bPressureLock;
		
		// Unlocking with altitude checked seeds low and high with opposite extremes, so the first
		// nonzero reading replaces both bounds instead of widening the previous ones.
		if( _sprCheckAltitude.enabled == true && _bPressureLock == false) {
			_fPressure_H = -10000000;
			_fPressure_L = 10000000;
		}		
	}

	public void Toggle_Motion() {
		_sprCheckMotion.enabled = _RobotConnector.Change_UseMotion();
		Check_UseDroneValue();
	}

	public void Toggle_Altitude() {
		_sprCheckAltitude.enabled = _RobotConnector.Change_UseAltitude();
		Check_UseDroneValue();
	}
	/// <summary>
	/// The drone sprite dims to half alpha only when motion and altitude use are both off.
	/// </summary>
	void Check_UseDroneValue() {
		if( _sprCheckMotion.enabled == false && _sprCheckAltitude.enabled == false ) {
			_sprDrone.alpha = 0.5f;
		}
		else {
			_sprDrone.alpha = 1.0f;
		}
	}

	public void Change_Ratio() {
		_RobotConnector.Change_Ratio( _sliRatio.value );
	}


	void Update_DroneMIMI() {
		// Yaw and roll are negated as Euler angles; the inner model is offset by acceleration with
		// axes remapped, accY negated to x, accZ to y and accX to z, at 0.2 units per step.
		_trDroneMINI_Outer.localEulerAngles = new Vector3( _RobotConnector._nMotion_anglePitch, -_RobotConnector._nMotion_angleYaw, -_RobotConnector._nMotion_angleRoll );

		_trDroneMINI_Inner.localPosition = new Vector3( -_RobotConnector._nMotion_accY * 0.2f, _RobotConnector._nMotion_accZ * 0.2f, _RobotConnector._nMotion_accX * 0.2f );

	}


	void Update_DroneMIMI_Data() {
		// Same axis remap as the drone model, scaled by 0.01 and clamped to -1..1; an accX of 150
		// gives 1.5, clamped to 1.
		_faccX = -(float)_RobotConnector._nMotion_accY * 0.01f;
		_faccY =  (float)_RobotConnector._nMotion_accZ * 0.01f;
		_faccZ =  (float)_RobotConnector._nMotion_accX * 0.01f;
		if( _faccX > 1 ) {
			_faccX = 1;
		}
		else if( _faccX < -1 ) {
			_faccX = -1;
		}
		if( _faccY > 1 ) {
			_faccY = 1;
		}
		else if( _faccY < -1 ) {
			_faccY = -1;
		}
		if( _faccZ > 1 ) {
			_faccZ = 1;
		}
		else if( _faccZ < -1 ) {
			_faccZ = -1;
		}
		// Bar X takes _faccZ, which came from accX, and likewise for Y and Z, so each bar shows
		// the connector axis of its own name.
		_trBar_X.localScale = new Vector3( _faccZ, 1, 1 );
		_trBar_Y.localScale = new Vector3( _faccX, 1, 1 );
		_trBar_Z.localScale = new Vector3( _faccY, 1, 1 );
		_trAng_Pitch.localEulerAngles 	= new Vector3( 0, 0,-_RobotConnector._nMotion_anglePitch);
		_trAng_Roll.localEulerAngles 	= new Vector3( 0, 0,-_RobotConnector._nMotion_angleRoll);
		_trAng_Yaw.localEulerAngles 	= new Vector3( 0, 0, _RobotConnector._nMotion_angleYaw);
		// A battery value of 100 gives a full-width scale of 1.
		_trBattery.localScale 			= new Vector3( _RobotConnector._nBattery * 0.01f, 1, 1 );
		
		// Bounds only grow while unlocked and only for nonzero readings, each offset by 100000
		// before comparing.
		if( _bPressureLock == false && _RobotConnector._fAltitude_pressureEv != 0 ) {
			if( _fPressure_L > _RobotConnector._fAltitude_pressureEv - 100000 ) {
				_fPressure_L = _RobotConnector._fAltitude_pressureEv - 100000;
			}
			if( _fPressure_H < _RobotConnector._fAltitude_pressureEv - 100000 ) {
				_fPressure_H = _RobotConnector._fAltitude_pressureEv - 100000;
			}
		}

		fPressure_Range = _fPressure_H - _fPressure_L;
		// Avoids dividing by zero when low and high are equal.
		if( fPressure_Range == 0 ) {
			fPressure_Range = 0.00001f;
		}
		float lfAltY = 0;
		// Maps the offset reading into 0..140; with low 200, high 400 and offset reading 300,
		// (300-200)/200*140 gives 70.
		lfAltY = ( _RobotConnector._fAltitude_pressureEv - 100000 - _fPressure_L );
		lfAltY = lfAltY / fPressure_Range * 140;

		if( lfAltY <= 0 ) { lfAltY = 0;		}
		else if( lfAltY >= 140 ) { lfAltY = 140;		}


		// The bar moves only when altitude is checked and a nonzero reading exists; otherwise it
		// sits at the bottom.
		if( _sprCheckAltitude.enabled == true && _RobotConnector._fAltitude_pressureEv != 0 ) {
			_trPressureBar.localPosition = new Vector3( 0, lfAltY, 0 );		
		}
		else {
			_trPressureBar.localPosition = new Vector3( 0, 0, 0 );		
		}

	}
	public void Reset() {
		if( _sprCheckMotion.enabled == true ) {
			_RobotConnector.UseMotion();
		}
		else {
			_RobotConnector.disuseMotion();
		}

		if( _sprCheckAltitude.enabled == true ) {
			_RobotConnector.UseAltitude();
		}
		else {
			_RobotConnector.disuseAltitude();
		}

		_RobotConnector.Change_Ratio( _sliRatio.value );
		// Reset_Sub is called by name about 0.01 seconds later, so renaming it breaks the call
		// without a compile error.
		Invoke( "Reset_Sub", 0.01f );
	}
	/// <summary>
	/// Zeroes the connector's motion fields and the drone model's pose; the next Update redraws
	/// from these zeros unless the connector has already changed them.
	/// </summary>
	void Reset_Sub() {
		_RobotConnector._nMotion_accX = 0;
		_RobotConnector._nMotion_accY = 0;
		_RobotConnector._nMotion_accZ = 0;
		_RobotConnector._nMotion_gyroRoll = 0;
		_RobotConnector._nMotion_gyroPitch = 0;
		_RobotConnector._nMotion_gyroYaw = 0;
		_RobotConnector._nMotion_angleRoll = 0;
		_RobotConnector._nMotion_anglePitch = 0;
		_RobotConnector._nMotion_angleYaw = 0;

		_trDroneMINI_Outer.localEulerAngles = Vector3.zero;
		_trDroneMINI_Inner.localPosition = Vector3.zero;

	}

}
