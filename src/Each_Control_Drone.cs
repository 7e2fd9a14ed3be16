/*
 * Drives one output channel linked to one input of _Control_Drone and shows it as a bar and a
 * number. A pin number selects one of four analog readings or eight buttons. Each frame, that
 * reading becomes an output between 0 and 20 times the power level. Linking through Set_Digital or
 * Set_Analog enables the per-frame work, and Unlink disables it and puts slider, power and reverse
 * settings back to their defaults. In analog mode, the slider set chosen by Change_DA decides
 * between scaling and a single switch point.
 */
using UnityEngine;

public class Each_Control_Drone : MonoBehaviour
{
	public Control_Drone _Control_Drone;
	public bool _bInputDigital = false;

	/// <summary>
	/// Every frame's work is skipped unless a Set_ call has linked the channel since the last
	/// Unlink.
	/// </summary>
	public bool _bIsInput = false;
	public bool _bUseDigital = false;
	public bool _bIsReverse = false;
	public int _nFinalOutValue = 0;

	/// <summary>
	/// Selects the copied reading: 0 to 3 are analog and 4 to 11 are buttons. Other values, such as
	/// -1 after Unlink, copy nothing.
	/// </summary>
	public int _nSelectPin = -1;
	public int _nInputAnalog = 512;
	public bool _bIsDigital = true;
	/// <summary>
	/// The output never exceeds 20 times this value, so power 1 caps it at 20.
	/// </summary>
	public int _nPower = 3;
	public UISprite[] _UISprPowerGauge = new UISprite[5];

	/// <summary>
	/// Smallest level since the last reverse toggle, starting at 512 and only decreasing.
	/// </summary>
	private int _nDeadZone = 512;


	public UISprite _UISprSelectMark;
	public UILabel _UILblPortName;
	public GameObject _goGrpDetailUI;
	
	public UISprite _UISprSignMark_D;
	public UISprite _UISprSignMark_A;
	
	public GameObject _goBtnDAChange;
	public UISprite _UISprChange_D;
	public UISprite _UISprChange_A;
	
	public GameObject _goBtnValueReverse;
	public UISprite _UISprReverseBox;
	public GameObject _goReverseMark;
	
	public GameObject _goSliderMiddle;
	public GameObject _goSliderUp;
	public GameObject _goSliderDown;
	
	public UISlider _UISlMiddle;
	public UISlider _UISlUp;
	public UISlider _UISlDown;
	
	public Transform _trDeadZone;
	public Transform _trValueBar;
	
	public UILabel _UILblFinalOutValue;
	
	void Start ()
	{

	}
	
	public void SelectInputControlBox ()
	{
		_Control_Drone.Select_EachControl (this);
	}
	
	public void Unlink ()
	{
		_UILblPortName.text = "?";
		
		_nSelectPin = -1;
		_bIsInput = false;
		_goGrpDetailUI.SetActive (false);
		
		_nFinalOutValue = 0;
		
		// Going through the toggle also restores the reverse box, the mark and the dead-zone
		// start.
		if (_bIsReverse == true) {
			Toggle_InputValue ();
		}
		
		_UISlUp.value = 0.0f;
		_UISlMiddle.value = 0.5f;
		_UISlDown.value = 1.0f;
		
		// Change_Power steps before it draws, so the reset power is 3.
		_nPower = 2;
		Change_Power ();
		
		_bUseDigital = false;
		Change_Analog ();
	}
	
	public void Set_Digital (int p_PortPin)
	{
		_nSelectPin = p_PortPin;
		
		_bIsInput = true;
		_bIsDigital = true;
		_goGrpDetailUI.SetActive (true);
		_UISprSignMark_D.enabled = true;
		_UISprSignMark_A.enabled = false;
		_goBtnDAChange.SetActive (false);
		
		_goSliderMiddle.SetActive (false);
		_goSliderUp.SetActive (false);
		_goSliderDown.SetActive (false);
	}
	
	public void Set_Analog (int p_PortPin)
	{
		_nSelectPin = p_PortPin;
		
		_bIsInput = true;
		_bIsDigital = false;
		_goGrpDetailUI.SetActive (true);
		_UISprSignMark_D.enabled = false;
		_UISprSignMark_A.enabled = true;
		_goBtnDAChange.SetActive (true);
		
		// The threshold mode is kept across links, so the last chosen slider set reappears.
		if (_bUseDigital == true) {
			Change_Digital ();
		} else {
			Change_Analog ();
		}
	}
	
	public void Change_DA ()
	{
		_bUseDigital = !_bUseDigital;
		
		if (_bUseDigital == true) {
			Change_Digital ();
		} else {
			Change_Analog ();
		}
	}
	
	public void Change_Digital ()
	{
		_UISprChange_D.enabled = true;
		_UISprChange_A.enabled = false;
		
		_goSliderMiddle.SetActive (true);
		_goSliderUp.SetActive (false);
		_goSliderDown.SetActive (false);
	}
	
	public void Change_Analog ()
	{
		_UISprChange_D.enabled = false;
		_UISprChange_A.enabled = true;
		
		_goSliderMiddle.SetActive (false);
		_goSliderUp.SetActive (true);
		_goSliderDown.SetActive (true);
	}
	
	public void Toggle_InputValue ()
	{
		_bIsReverse = !_bIsReverse;
		
		_UISprReverseBox.enabled = !_bIsReverse;
		_goReverseMark.SetActive (_bIsReverse);
		
		// Reversing inverts every level, so the old minimum is discarded and tracking restarts at
		// 512.
		_nDeadZone = 512;
	}
	
	public void Change_Power ()
	{
		// Steps through the cycle 1, 2, 3, 4, 5, 1 and lights gauges 1 to power minus 1.
		// Out-of-range values change nothing.
		switch (_nPower) {
		case 1:
			_nPower = 2;
			_UISprPowerGauge [1].enabled = true;
			_UISprPowerGauge [2].enabled = false;
			_UISprPowerGauge [3].enabled = false;
			_UISprPowerGauge [4].enabled = false;
			break;
		case 2:
			_nPower = 3;
			_UISprPowerGauge [1].enabled = true;
			_UISprPowerGauge [2].enabled = true;
			_UISprPowerGauge [3].enabled = false;
			_UISprPowerGauge [4].enabled = false;
			break;
		case 3:
			_nPower = 4;
			_UISprPowerGauge [1].enabled = true;
			_UISprPowerGauge [2].enabled = true;
			_UISprPowerGauge [3].enabled = true;
			_UISprPowerGauge [4].enabled = false;
			break;
		case 4:
			_nPower = 5;
			_UISprPowerGauge [1].enabled = true;
			_UISprPowerGauge [2].enabled = true;
			_UISprPowerGauge [3].enabled = true;
			_UISprPowerGauge [4].enabled = true;
			break;
		case 5:
			_nPower = 1;
			_UISprPowerGauge [1].enabled = false;
			_UISprPowerGauge [2].enabled = false;
			_UISprPowerGauge [3].enabled = false;
			_UISprPowerGauge [4].enabled = false;
			break;
		}
	}
	
	public void Over_SlideUp ()
	{
		// Keeps Up at or below Down by dragging Down along.
		if (_UISlUp.value > _UISlDown.value) {
			_UISlDown.value = _UISlUp.value;
		}
	}
	
	public void Over_SlideDown ()
	{
		// Pulls Up back down to Down when Down is moved above it.
		if (_UISlUp.value > _UISlDown.value) {
			_UISlUp.value = _UISlDown.value;
		}
	}
	
	void Update ()
	{
		if (_bIsInput == false)
			return;
		
		// Only the display method that matches the mode flags does any work. The refresh comes
		// last, so the display reflects the previous frame's input.
		Update_ShowDigital ();
		Update_ShowAnalog_Analog ();
		Update_ShowAnalog_Digital ();
		
		Update_InputDataCheck ();
	}
	
	void Update_ShowDigital ()
	{
		if (_bIsDigital == false)
			return;
		
		_trDeadZone.localScale = new Vector3 (0.0f, 1.0f, 1.0f);
		
		bool bTemp = _bInputDigital;
		if (_bIsReverse == true) {
			bTemp = !bTemp;
		}
		
		if (bTemp == true) {
			_trValueBar.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			// A held button, or a released one when reversed, gives the full output, such as 60 at
			// power 3.
			_nFinalOutValue = (int)Mathf.Round (20 * _nPower);
			
		} else {
			_trValueBar.localScale = new Vector3 (0.0f, 1.0f, 1.0f);
			
			_nFinalOutValue = 0;
		}
		
		_UILblFinalOutValue.text = _nFinalOutValue.ToString ();
	}
	
	void Update_ShowAnalog_Analog ()
	{
		if (_bIsDigital == true)
			return;
		
		if (_bUseDigital == true)
			return;
		
		int nTemp = _nInputAnalog;
		if (_bIsReverse == true) {
			// Example: a raw level of 0 becomes 1023.
			nTemp = 1023 - nTemp;
		}
		
		// Levels of 512, 300 and 400 leave the dead zone at 300, about 0.29 of the bar width.
		if (_nDeadZone > nTemp) {
			_nDeadZone = nTemp;
		}
		
		_trDeadZone.localScale = new Vector3 ((float)_nDeadZone / 1023f, 1.0f, 1.0f);
		_trValueBar.localScale = new Vector3 ((float)nTemp / 1023f, 1.0f, 1.0f);
		
		float fTemp = (float)nTemp / 1023f;
		fTemp -= _UISlUp.value;
		
		// Example: Up 0.2, Down 0.8, level 0.5, power 3 gives 30. If Up equals Down, a level past
		// the point gives the maximum.
		_nFinalOutValue = (int)Mathf.Round (Mathf.Clamp01 (fTemp / (_UISlDown.value - _UISlUp.value)) * 20 * _nPower);
		
		if (_nFinalOutValue < 0) {
			_nFinalOutValue = 0;
		} else if (_nFinalOutValue > 20 * _nPower) {
			_nFinalOutValue = 20 * _nPower;
		}
		
		_UILblFinalOutValue.text = _nFinalOutValue.ToString ();
	}
	
	void Update_ShowAnalog_Digital ()
	{
		if (_bIsDigital == true)
			return;
		
		if (_bUseDigital == false)
			return;
		
		int nTemp = _nInputAnalog;
		if (_bIsReverse == true) {
			nTemp = 1023 - nTemp;
		}
		
		if (_nDeadZone > nTemp) {
			_nDeadZone = nTemp;
		}
		
		_trDeadZone.localScale = new Vector3 ((float)_nDeadZone / 1023f, 1.0f, 1.0f);
		_trValueBar.localScale = new Vector3 ((float)nTemp / 1023f, 1.0f, 1.0f);
		
		// A Middle of 0.75 puts the threshold at 767.25, so 768 gives the full output and 767
		// gives 0.
		if (nTemp > _UISlMiddle.value * 1023) {
			_nFinalOutValue = 20 * _nPower;
		} else {
			_nFinalOutValue = 0;
		}
		
		_UILblFinalOutValue.text = _nFinalOutValue.ToString ();
	}
	
	void Update_InputDataCheck ()
	{
		switch (_nSelectPin) {
		case 0:
			_nInputAnalog = _Control_Drone._nLX;
			break;
		case 1:
			_nInputAnalog = _Control_Drone._nLY;
			break;
		case 2:
			_nInputAnalog = _Control_Drone._nRX;
			break;
		case 3:
			_nInputAnalog = _Control_Drone._nRY;
			break;
			
		case 4:
			_bInputDigital = _Control_Drone._bSh_L;
			break;
		case 5:
			_bInputDigital = _Control_Drone._bSh_R;
			break;
		case 6:
			_bInputDigital = _Control_Drone._bReset;
			break;
		case 7:
			_bInputDigital = _Control_Drone._bPair;
			break;
		case 8:
			_bInputDigital = _Control_Drone._bTrim_L;
			break;
		case 9:
			_bInputDigital = _Control_Drone._bTrim_R;
			break;
		case 10:
			_bInputDigital = _Control_Drone._bTrim_F;
			break;
		case 11:
			_bInputDigital = _Control_Drone._bTrim_B;
			break;
		}
	}
}
