using UnityEngine;

/// <summary>
/// Maps one controller input, an analog stick axis or a button, to an output between 0 and 20 ×
/// power.
/// </summary>
public class Each_Control_Ball : MonoBehaviour
{
	//----------
	// 컨트롤 인풋 컨트롤러
	//----------
	public Control_Ball		_Control_Ball;



	//----------
	// 인풋 데이터
	//----------
	public	int		_nSelectPin = -1;

	/// <summary>
	/// Analog readings run 0..1023, so 512 is the midpoint.
	/// </summary>
	public	int		_nInputAnalog = 512;

	public	bool	_bInputDigital;

	public	bool	_bIsInput;

	public	bool	_bIsDigital = true;

	public	bool	_bUseDigital;

	public	bool	_bIsReverse;

	public	int		_nPower = 3;
	public	UISprite[]	_UISprPowerGauge = new UISprite[5];

	public	int		_nFinalOutValue;

	
	
	//-----
	// 인풋 컨트롤러 표시 파트
	//-----
	public	UISprite	_UISprSelectMark;

	public	UILabel		_UILblPortName;

	public	GameObject	_goGrpDetailUI;

	public	UISprite	_UISprSignMark_D;
	public	UISprite	_UISprSignMark_A;

	public	GameObject	_goBtnDAChange;
	
	public	UISprite	_UISprChange_D;
	public	UISprite	_UISprChange_A;

	public	GameObject	_goBtnValueReverse;
	
	public	UISprite	_UISprReverseBox;
	public	GameObject	_goReverseMark;
	
	public	GameObject	_goSliderMiddle;
	public	GameObject	_goSliderUp;
	public	GameObject	_goSliderDown;
	
	public	UISlider	_UISlMiddle;
	public	UISlider	_UISlUp;
	public	UISlider	_UISlDown;

	private	int			_nDeadZone = 512;

	public	Transform	_trDeadZone;
	public	Transform	_trValueBar;

	public	UILabel		_UILblFinalOutValue;



	//----------
	// 초기화
	//----------
	void Start() {
		
	}



	//----------
	// 컨트롤 인풋 박스 선택
	//----------
	public void SelectInputControlBox() {
		_Control_Ball.Select_EachControl(this);
	}

	//----------
	// 연결 해제
	//----------
	public void Unlink() {
		// 포트 연결 라벨
		_UILblPortName.text = "?";

		// 선택된 포트
		_nSelectPin = -1;

		// 입력 체크
		_bIsInput = false;


		//-----
		// 디테일 하단 UI 오프
		//-----
		_goGrpDetailUI.SetActive(false);


		//-----
		// 최종 파워 값 초기화
		//-----
		_nFinalOutValue = 0;


		//-----
		// 디지털, 아날로그 상태 초기화
		//-----
		if (_bIsReverse) {
			// Toggle_InputValue flips the flag, so calling it only when reversed always leaves it
			// non-reversed.
			Toggle_InputValue();
		}

		_UISlUp.value = 0.0f;
		_UISlMiddle.value = 0.5f;
		_UISlDown.value = 1.0f;
		

		//-----
		// 파워 초기화
		//-----
		_nPower = 2;
		Change_Power();


		//-----
		// 아날로그 상태로 변경
		//-----
		_bUseDigital = false;
		Change_Analog();
	}

	//----------
	// 포트 설정 시 센서 감지 기능
	//----------
	public void Set_Digital(int p_PortPin) {
		// 선택된 포트
		_nSelectPin = p_PortPin;

		// 입력 체크
		_bIsInput = true;


		//-----
		// 디지털, 아날로그 파트 컨트롤
		//-----
		_bIsDigital = true;

		_goGrpDetailUI.SetActive(true);

		_UISprSignMark_D.enabled = true;
		_UISprSignMark_A.enabled = false;

		_goBtnDAChange.SetActive(false);
		
		_goSliderMiddle.SetActive(false);
		_goSliderUp.SetActive(false);
		_goSliderDown.SetActive(false);
	}

	public void Set_Analog(int p_PortPin) {
		// 선택된 포트
		_nSelectPin = p_PortPin;

		// 입력 체크
		_bIsInput = true;

		
		//-----
		// 디지털, 아날로그 파트 컨트롤
		//-----
		_bIsDigital = false;
		
		_goGrpDetailUI.SetActive(true);
		
		_UISprSignMark_D.enabled = false;
		_UISprSignMark_A.enabled = true;
		
		_goBtnDAChange.SetActive(true);

		if (_bUseDigital) {
			Change_Digital();
		} else {
			Change_Analog();
		}
	}

	//----------
	// 아날로그일 경우 상황 체크
	//----------
	public void Change_DA() {
		_bUseDigital = !_bUseDigital;

		if (_bUseDigital) {
			Change_Digital();
		} else {
			Change_Analog();
		}
	}

	public void Change_Digital() {
		_UISprChange_D.enabled = true;
		_UISprChange_A.enabled = false;

		//-----
		_goSliderMiddle.SetActive(true);
		_goSliderUp.SetActive(false);
		_goSliderDown.SetActive(false);
	}

	public void Change_Analog() {
		_UISprChange_D.enabled = false;
		_UISprChange_A.enabled = true;

		//-----
		_goSliderMiddle.SetActive(false);
		_goSliderUp.SetActive(true);
		_goSliderDown.SetActive(true);
	}

	//----------
	// 입력값 반전
	//----------
	public void Toggle_InputValue() {
		_bIsReverse	= !_bIsReverse;
		
		_UISprReverseBox.enabled = !_bIsReverse;
		
		_goReverseMark.SetActive(_bIsReverse);

		// The dead zone only ever falls to the lowest reading seen, so it restarts from the
		// midpoint after a reverse.
		_nDeadZone = 512;
	}



	//----------
	// 모터 파워 변경
	//----------
	public void Change_Power() {
		// Cycles 1 to 5 and back to 1; gauge slot 0 is never touched, so level n lights slots
		// 1..n-1.
		switch (_nPower) {
			case 1:
				_nPower = 2;

				_UISprPowerGauge[1].enabled = true;
				_UISprPowerGauge[2].enabled = false;
				_UISprPowerGauge[3].enabled = false;
				_UISprPowerGauge[4].enabled = false;
				break;

			case 2:
				_nPower = 3;

				_UISprPowerGauge[1].enabled = true;
				_UISprPowerGauge[2].enabled = true;
				_UISprPowerGauge[3].enabled = false;
				_UISprPowerGauge[4].enabled = false;
				break;

			case 3:
				_nPower = 4;

				_UISprPowerGauge[1].enabled = true;
				_UISprPowerGauge[2].enabled = true;
				_UISprPowerGauge[3].enabled = true;
				_UISprPowerGauge[4].enabled = false;
				break;

			case 4:
				_nPower = 5;

				_UISprPowerGauge[1].enabled = true;
				_UISprPowerGauge[2].enabled = true;
				_UISprPowerGauge[3].enabled = true;
				_UISprPowerGauge[4].enabled = true;
				break;

			case 5:
				_nPower = 1;

				_UISprPowerGauge[1].enabled = false;
				_UISprPowerGauge[2].enabled = false;
				_UISprPowerGauge[3].enabled = false;
				_UISprPowerGauge[4].enabled = false;
				break;
		}
	}



	//----------
	// 슬라이더 체크
	//----------
	public void Over_SlideUp() {
		// Keeps the Up slider at or below the Down slider; the two checks below push whichever
		// side was not dragged.
		if (_UISlUp.value > _UISlDown.value) {
			_UISlDown.value = _UISlUp.value;
		}
	}

	public void Over_SlideDown() {
		if (_UISlUp.value > _UISlDown.value) {
			_UISlUp.value = _UISlDown.value;
		}
	}



	//----------
	// 인풋데이타 체크
	//----------
	void Update() {
		//-----
		// 연결된 포트가 없으면 CUT!
		//-----
		if (!_bIsInput)
			return;

		////-----
		//// 데드존 체킹! Digital
		////-----
		Update_ShowDigital();

		//-----
		// 데드존 체킹! AnalogA
		//-----
		Update_ShowAnalog_Analog();

		//-----
		// 데드존 체킹! AnalogD
		//-----
		Update_ShowAnalog_Digital();

		//-----
		// 데이터 변수 체크
		//-----
		Update_InputDataCheck();
	}
	
	
	
	//----------
	// 각종 입력값 컨트롤
	//----------
	// Digital
	void Update_ShowDigital() {
		//-----
		// 디지털일 경우만 실행!
		//-----
		if (!_bIsDigital)
			return;


		//-----
		// 디지털에서는 데드존 의미가 없음!
		//-----
		_trDeadZone.localScale = new Vector3(0f, 1, 1);


		//-----
		// ON 일 경우 / 최대값인 20으로 곱해줌...
		//-----
		bool finalValue = _bInputDigital;

		if (_bIsReverse) {
			finalValue = !finalValue;
		}

		////-----
		//// ON일 경우
		////-----
		if (finalValue) {
			_trValueBar.localScale = new Vector3(1, 1, 1);

			// Full output is 20 per power level, e.g. power 3 gives 60.
			_nFinalOutValue = (int)Mathf.Round(20*_nPower);
		}
		////-----
		//// OFF일 경우
		////-----
		else {
			_trValueBar.localScale = new Vector3(0f, 1, 1);
			
			_nFinalOutValue = 0;
		}

		//-----
		// 출력값 표시하기..
		//-----
		_UILblFinalOutValue.text = _nFinalOutValue.ToString();
	}
	
	// Analog Type : Analog
	void Update_ShowAnalog_Analog() {
		//-----
		// Digital => return;
		//-----
		if (_bIsDigital)
			return;

		//-----
		// UseDigital 체크해서 => return;
		//-----
		if (_bUseDigital)
			return;


		//-----
		// 미리 연산!(1024 - 입력값) << 근데 코드에서 바로 체크 안 할꺼임...
		//-----
		int finalValue = _nInputAnalog;


		//-----
		// 반전 체크를 먼저!
		//-----
		if (_bIsReverse) {
			// Reverse is applied before the dead zone and the mapping, so both see the flipped
			// value.
			finalValue = 1023 - finalValue;
		}


		//-----
		// 데드존
		//-----
		if (_nDeadZone > finalValue) {
			_nDeadZone = finalValue;
		}


		//-----
		// 길이 보여주기
		//-----
		_trDeadZone.localScale	= new Vector3(_nDeadZone/1023f, 1, 1);

		_trValueBar.localScale	= new Vector3(finalValue/1023f, 1, 1);
		

		//-----
		//Map함수를 쓰지 않은 이유는 범위를 미리 보여줘야 하기 때문에...
		// => map함수는 입력된 숫자의 최저, 최대값을 미리 알아야 하는데...
		// => 미리 해 놓으면 슬라이더 최대 최소값이 무시됨;;
		//-----
		float tempValue = finalValue/1023f;
		tempValue -= _UISlUp.value;

		// Maps the input linearly from the Up value (output 0) to the Down value (full output).
		// With Up 0.2, Down 0.8, input 512 and power 3 this gives about 30. With equal sliders,
		// input past the point gives full output.
		_nFinalOutValue = (int)Mathf.Round(Mathf.Clamp01(tempValue/(_UISlDown.value-_UISlUp.value)) * 20 * _nPower);


		//-----
		// 최대값을 설정해 주기...0~20으로...
		//-----
		if (_nFinalOutValue < 0) {
			// Clamp to 0..20 × power, since input outside the slider range maps past either end.
			_nFinalOutValue = 0;

		} else if (_nFinalOutValue > 20*_nPower) {
			_nFinalOutValue = 20*_nPower;
		}


		//-----
		// 출력값 표시하기..
		//-----
		_UILblFinalOutValue.text = _nFinalOutValue.ToString();
	}
	
	// Analog Type : Digital
	void Update_ShowAnalog_Digital() {
		//-----
		// Digital => return;
		//-----
		if (_bIsDigital)
			return;

		//-----
		// UseDigital 체크해서 => return;
		//-----
		if (!_bUseDigital)
			return;


		//-----
		// 미리 연산!(1024 - 입력값) << 근데 코드에서 바로 체크 안 할꺼임...
		//-----
		int finalValue = _nInputAnalog;


		//-----
		// 반전 체크를 먼저!
		//-----
		if (_bIsReverse) {
			finalValue = 1023 - finalValue;
		}


		//-----
		// 데드존
		//-----
		if (_nDeadZone > finalValue) {
			_nDeadZone = finalValue;
		}


		//-----
		// 길이 보여주기
		//-----
		_trDeadZone.localScale	= new Vector3(_nDeadZone/1023f, 1, 1);

		_trValueBar.localScale	= new Vector3(finalValue/1023f, 1, 1);


		//-----
		// 간이 셈 체크
		//-----
		if (finalValue > _UISlMiddle.value * 1023) {
			// Threshold mode: full output when the input is above the Middle slider's share of
			// 1023, otherwise 0.
			_nFinalOutValue = 20*_nPower;
		} else {
			_nFinalOutValue = 0;
		}
		

		//-----
		// 출력값 표시하기..
		//-----
		_UILblFinalOutValue.text = _nFinalOutValue.ToString();
	}
	

	//----------
	// 인풋데이타 체크
	//----------
	void Update_InputDataCheck() {
		// Pins 0 to 3 read stick axes into the analog value and 4 to 11 read buttons; -1, when
		// nothing is linked, falls through and changes nothing.
		switch (_nSelectPin) {
		//-----
		// 아날로그 값 체크
		//-----
			case 0:
				_nInputAnalog = _Control_Ball._nLX;
				break;

			case 1:
				_nInputAnalog = _Control_Ball._nLY;
				break;

			case 2:
				_nInputAnalog = _Control_Ball._nRX;
				break;

			case 3:
				_nInputAnalog = _Control_Ball._nRY;
				break;
		//-----
		// 디지털 값 체크
		//-----
			case 4:
				_bInputDigital = _Control_Ball._bSh_L;
				break;

			case 5:
				_bInputDigital = _Control_Ball._bSh_R;
				break;

			case 6:
				_bInputDigital = _Control_Ball._bReset;
				break;

			case 7:
				_bInputDigital = _Control_Ball._bPair;
				break;

			case 8:
				_bInputDigital = _Control_Ball._bTrim_L;
				break;

			case 9:
				_bInputDigital = _Control_Ball._bTrim_R;
				break;

			case 10:
				_bInputDigital = _Control_Ball._bTrim_F;
				break;

			case 11:
				_bInputDigital = _Control_Ball._bTrim_B;
				break;
	
			default:
				break;
		}
	}
}
