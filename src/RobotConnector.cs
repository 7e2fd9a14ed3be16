using System;
using System.Collections.Generic;
using System.IO.Ports;
using UnityEngine;

/// <summary>
/// Finds, opens and reads the handheld controller on a serial port at 115200 8N1. A frame is
/// 0x0A 0x55 TYPE LEN PAYLOAD[LEN] CHK, with CHK = (TYPE + LEN + every payload byte) &amp; 0xFF; a
/// frame with a wrong CHK is dropped. The readings are kept in the public fields that the monitor,
/// the games and the coding board read every frame. The events are raised on the main thread.
/// </summary>
public class RobotConnector : MonoBehaviour {

	public event EventHandler OnConnected;
	public event EventHandler OnConnectionFailed;
	public event EventHandler OnDisconnected;
	public event EventHandler OnSearchCompleted;

	public string portName;
	public List<string> portNames = new List<string>();

	/// <summary>
	/// Sticks as the raw byte the controller sends: 0..100, or above 100 for a negative value
	/// (value - 256).
	/// </summary>
	public int _LX;
	public int _LY;
	public int _RX;
	public int _RY;

	/// <summary>
	/// Button states: 0 idle, 1 pressed, 2 held, 3 released. A 1 or a 3 lasts one frame.
	/// </summary>
	public int _nSh_L;
	public int _nSh_R;
	public int _nReset;
	public int _nPair;
	public int _nTrim_L;
	public int _nTrim_R;
	public int _nTrim_F;
	public int _nTrim_B;

	public int _nMotion_accX;
	public int _nMotion_accY;
	public int _nMotion_accZ;
	public int _nMotion_gyroRoll;
	public int _nMotion_gyroPitch;
	public int _nMotion_gyroYaw;
	public int _nMotion_angleRoll;
	public int _nMotion_anglePitch;
	public int _nMotion_angleYaw;

	public int _nBattery;
	public float _fAltitude_pressureEv;

	/// <summary>
	/// Set to 0.5 by every controller frame and counted down each frame: above 0 while the
	/// controller is talking.
	/// </summary>
	public float _fMINI;

	private const byte	FRAME_CONTROLLER	= 0x70;
	private const byte	FRAME_MOTION		= 0x44;
	private const byte	FRAME_ALTITUDE		= 0x45;
	private const byte	FRAME_BATTERY		= 0x46;
	private const byte	CODE_HELLO			= 0x01;
	private const byte	CODE_MOTION			= 0x11;
	private const byte	CODE_ALTITUDE		= 0x12;
	private const byte	CODE_RATIO			= 0x13;

	private SerialPort	_spPort;
	private List<byte>	_listRecv	= new List<byte>();
	private byte[]		_bufRead	= new byte[4096];
	private bool		_bUseMotion;
	private bool		_bUseAltitude;

	public void PortSearch () {

		portNames = new List<string>(SerialPort.GetPortNames());

		if(OnSearchCompleted != null) OnSearchCompleted(this, EventArgs.Empty);
	}

	public void Connect () {

		try {
			_spPort = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
			_spPort.Open();
		}
		catch(Exception) {
			_spPort = null;
			if(OnConnectionFailed != null) OnConnectionFailed(this, EventArgs.Empty);
			return;
		}
		_listRecv.Clear();

		if(OnConnected != null) OnConnected(this, EventArgs.Empty);
	}

	public void Disconnect () {

		if(_spPort == null) return;

		try {
			_spPort.Close();
		}
		catch(Exception) {
		}
		_spPort = null;

		if(OnDisconnected != null) OnDisconnected(this, EventArgs.Empty);
	}

	public void Send_DummyCode () {

		Send(CODE_HELLO);
	}

	public void UseMotion () {

		_bUseMotion = true;
		Send(CODE_MOTION, 1);
	}

	public void disuseMotion () {

		_bUseMotion = false;
		Send(CODE_MOTION, 0);
	}

	public void UseAltitude () {

		_bUseAltitude = true;
		Send(CODE_ALTITUDE, 1);
	}

	public void disuseAltitude () {

		_bUseAltitude = false;
		Send(CODE_ALTITUDE, 0);
	}

	public bool Change_UseMotion () {

		if(_bUseMotion) disuseMotion();
		else UseMotion();
		return _bUseMotion;
	}

	public bool Change_UseAltitude () {

		if(_bUseAltitude) disuseAltitude();
		else UseAltitude();
		return _bUseAltitude;
	}

	/// <summary>
	/// The ratio goes out as a percent: 1.0 is sent as 100.
	/// </summary>
	public void Change_Ratio (float p_Ratio) {

		Send(CODE_RATIO, (byte)Mathf.Round(p_Ratio * 100));
	}

	private void Send (byte p_Type, params byte[] p_Payload) {

		if(_spPort == null) return;

		byte[] frame = new byte[p_Payload.Length + 5];
		frame[0] = 0x0A;
		frame[1] = 0x55;
		frame[2] = p_Type;
		frame[3] = (byte)p_Payload.Length;
		p_Payload.CopyTo(frame, 4);
		frame[frame.Length - 1] = CheckSum(frame, p_Payload.Length);

		try {
			_spPort.Write(frame, 0, frame.Length);
		}
		catch(Exception) {
			Disconnect();
		}
	}

	/// <summary>
	/// TYPE + LEN + every payload byte of the frame that starts at index 0.
	/// </summary>
	private static byte CheckSum (IList<byte> p_Frame, int p_Len) {

		int nSum = 0;
		for(int i = 2; i < p_Len + 4; i++) nSum += p_Frame[i];
		return (byte)(nSum & 0xFF);
	}

	void Update () {

		// A press or a release shows for one frame, then the button reads held or idle.
		_nSh_L = Age(_nSh_L);
		_nSh_R = Age(_nSh_R);
		_nReset = Age(_nReset);
		_nPair = Age(_nPair);
		_nTrim_L = Age(_nTrim_L);
		_nTrim_R = Age(_nTrim_R);
		_nTrim_F = Age(_nTrim_F);
		_nTrim_B = Age(_nTrim_B);

		if(_fMINI > 0) _fMINI -= Time.deltaTime;

		if(_spPort == null) return;

		try {
			int nCount = _spPort.BytesToRead;
			if(nCount > 0) {
				nCount = _spPort.Read(_bufRead, 0, Math.Min(nCount, _bufRead.Length));
				for(int i = 0; i < nCount; i++) _listRecv.Add(_bufRead[i]);
			}
		}
		catch(Exception) {
			Disconnect();
			return;
		}

		Parse_Frames();
	}

	private int Age (int p_State) {

		if(p_State == 1) return 2;
		if(p_State == 3) return 0;
		return p_State;
	}

	private void Parse_Frames () {

		while(_listRecv.Count >= 5) {
			if(_listRecv[0] != 0x0A || _listRecv[1] != 0x55) {
				_listRecv.RemoveAt(0);
				continue;
			}
			int nLen = _listRecv[3];
			if(_listRecv.Count < nLen + 5) return;

			if(CheckSum(_listRecv, nLen) != _listRecv[nLen + 4]) {
				// A bad frame: look for the next start from the following byte.
				_listRecv.RemoveAt(0);
				continue;
			}
			byte[] payload = _listRecv.GetRange(4, nLen).ToArray();
			Read_Frame(_listRecv[2], payload);
			_listRecv.RemoveRange(0, nLen + 5);
		}
	}

	private void Read_Frame (byte p_Type, byte[] p_Data) {

		if(p_Type == FRAME_CONTROLLER && p_Data.Length == 12) {
			_LX = p_Data[0];
			_LY = p_Data[1];
			_RX = p_Data[2];
			_RY = p_Data[3];
			_nSh_L = Press(_nSh_L, p_Data[4]);
			_nSh_R = Press(_nSh_R, p_Data[5]);
			_nReset = Press(_nReset, p_Data[6]);
			_nPair = Press(_nPair, p_Data[7]);
			_nTrim_L = Press(_nTrim_L, p_Data[8]);
			_nTrim_R = Press(_nTrim_R, p_Data[9]);
			_nTrim_F = Press(_nTrim_F, p_Data[10]);
			_nTrim_B = Press(_nTrim_B, p_Data[11]);
			_fMINI = 0.5f;
		}
		else if(p_Type == FRAME_MOTION && p_Data.Length == 18) {
			_nMotion_accX = BitConverter.ToInt16(p_Data, 0);
			_nMotion_accY = BitConverter.ToInt16(p_Data, 2);
			_nMotion_accZ = BitConverter.ToInt16(p_Data, 4);
			_nMotion_gyroRoll = BitConverter.ToInt16(p_Data, 6);
			_nMotion_gyroPitch = BitConverter.ToInt16(p_Data, 8);
			_nMotion_gyroYaw = BitConverter.ToInt16(p_Data, 10);
			_nMotion_angleRoll = BitConverter.ToInt16(p_Data, 12);
			_nMotion_anglePitch = BitConverter.ToInt16(p_Data, 14);
			_nMotion_angleYaw = BitConverter.ToInt16(p_Data, 16);
		}
		else if(p_Type == FRAME_ALTITUDE && p_Data.Length == 4) {
			_fAltitude_pressureEv = BitConverter.ToSingle(p_Data, 0);
		}
		else if(p_Type == FRAME_BATTERY && p_Data.Length == 1) {
			_nBattery = p_Data[0];
		}
	}

	/// <summary>
	/// A press or release not yet shown this frame is kept until the next frame, so it is never
	/// missed when two controller frames arrive together.
	/// </summary>
	private int Press (int p_Old, int p_New) {

		if((p_Old == 1 && p_New == 2) || (p_Old == 3 && p_New == 0)) return p_Old;
		return p_New;
	}
}
