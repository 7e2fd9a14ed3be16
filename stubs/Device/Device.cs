// Stand-in for the handheld controller (no device here): a pseudo-terminal linked under a serial port
// name (default /dev/ttyUSB7) that speaks the controller's frames. It sends a controller frame 20 times
// a second, motion and altitude frames while the program has them on, and a battery frame each second;
// it prints what the program sends. Standard input sets its state:
//   LX|LY|RX|RY -100..100, press|release Sh_L|Sh_R|Reset|Pair|Trim_L|Trim_R|Trim_F|Trim_B,
//   motion accX accY accZ gyroRoll gyroPitch gyroYaw angleRoll anglePitch angleYaw,
//   pressure 100950.5, battery 80, quit.
// Mono's SerialPort.Open needs ptyshim.so (LD_PRELOAD) to open a pseudo-terminal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

public class Device : IDisposable
{
	static readonly string[] Buttons = { "Sh_L", "Sh_R", "Reset", "Pair", "Trim_L", "Trim_R", "Trim_F", "Trim_B" };

	readonly string _link;
	readonly int _master, _slave;
	readonly Thread _reader, _sender;
	volatile bool _bRunning = true;
	readonly object _lock = new object();

	readonly byte[] _sticks = new byte[4];
	readonly byte[] _buttons = new byte[8];
	readonly short[] _motion = new short[9];
	float _fPressure = 101325f;
	byte _battery = 100;
	bool _bMotion, _bAltitude;

	/// <summary>What the program has sent, one line a frame ("hello", "motion on", "ratio 50").</summary>
	public readonly List<string> received = new List<string>();

	public event Action<string> Received;

	public Device(string link)
	{
		_link = link;
		_master = posix_openpt(O_RDWR | O_NOCTTY);
		if (_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0) throw new InvalidOperationException("no pseudo-terminal");
		string slave = Marshal.PtrToStringAnsi(ptsname(_master));
		// The device keeps its own end open and raw, so nothing is echoed and a closed port hangs up nothing.
		_slave = open(slave, O_RDWR | O_NOCTTY);
		byte[] termios = new byte[256];
		tcgetattr(_slave, termios);
		cfmakeraw(termios);
		tcsetattr(_slave, 0, termios);
		unlink(link);
		if (symlink(slave, link) != 0) throw new InvalidOperationException("cannot link " + link + " to " + slave);
		_reader = new Thread(Read) { IsBackground = true };
		_sender = new Thread(SendLoop) { IsBackground = true };
		_reader.Start();
		_sender.Start();
	}

	static void Main(string[] args)
	{
		using (Device device = new Device(args.Length > 0 ? args[0] : "/dev/ttyUSB7"))
		{
			device.Received += Console.WriteLine;
			Console.WriteLine("controller on " + device._link);
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				string error = device.Command(line);
				if (error != null) Console.WriteLine(error);
			}
		}
	}

	/// <summary>Sets the controller's state from one command line; returns an error, or null.</summary>
	public string Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return null;
		try
		{
			lock (_lock)
			{
				int stick = Array.IndexOf(new[] { "LX", "LY", "RX", "RY" }, w[0]);
				int button = w.Length > 1 ? Array.IndexOf(Buttons, w[1]) : -1;
				if (stick >= 0) _sticks[stick] = (byte)(sbyte)int.Parse(w[1]);
				else if (w[0] == "press" && button >= 0) _buttons[button] = 1;
				else if (w[0] == "release" && button >= 0) _buttons[button] = 3;
				else if (w[0] == "motion" && w.Length == 10)
					for (int i = 0; i < 9; i++) _motion[i] = short.Parse(w[i + 1]);
				else if (w[0] == "pressure") _fPressure = float.Parse(w[1], CultureInfo.InvariantCulture);
				else if (w[0] == "battery") _battery = byte.Parse(w[1]);
				else return "unknown command: " + line;
			}
			return null;
		}
		catch (FormatException)
		{
			return "bad value: " + line;
		}
	}

	void SendLoop()
	{
		for (int tick = 0; _bRunning; tick++)
		{
			lock (_lock)
			{
				byte[] controller = new byte[12];
				_sticks.CopyTo(controller, 0);
				_buttons.CopyTo(controller, 4);
				Send(0x70, controller);
				// A press shows 1 in one frame, then 2; a release 3, then 0.
				for (int i = 0; i < 8; i++)
					if (_buttons[i] == 1) _buttons[i] = 2;
					else if (_buttons[i] == 3) _buttons[i] = 0;
				if (_bMotion)
				{
					byte[] motion = new byte[18];
					for (int i = 0; i < 9; i++) BitConverter.GetBytes(_motion[i]).CopyTo(motion, i * 2);
					Send(0x44, motion);
				}
				if (_bAltitude) Send(0x45, BitConverter.GetBytes(_fPressure));
				if (tick % 20 == 0) Send(0x46, new[] { _battery });
			}
			Thread.Sleep(50);
		}
	}

	/// <summary>Sends one frame: 0x0A 0x55 TYPE LEN PAYLOAD CHK.</summary>
	public void Send(byte type, byte[] payload)
	{
		byte[] frame = new byte[payload.Length + 5];
		frame[0] = 0x0A;
		frame[1] = 0x55;
		frame[2] = type;
		frame[3] = (byte)payload.Length;
		payload.CopyTo(frame, 4);
		int sum = type + payload.Length;
		foreach (byte b in payload) sum += b;
		frame[frame.Length - 1] = (byte)sum;
		Write(frame);
	}

	/// <summary>Writes bytes as they are, for a frame that is not well formed.</summary>
	public void Write(byte[] bytes)
	{
		// What no port has read for a while is dropped, so a late reader gets fresh frames.
		int waiting;
		if (ioctl(_slave, FIONREAD, out waiting) == 0 && waiting > 4096) tcflush(_slave, 0);
		write(_master, bytes, (IntPtr)bytes.Length);
	}

	void Read()
	{
		byte[] buf = new byte[256];
		List<byte> data = new List<byte>();
		PollFd[] fds = { new PollFd { fd = _master, events = POLLIN } };
		while (_bRunning)
		{
			if (poll(fds, 1, 100) <= 0) continue;
			int n = (int)read(_master, buf, (IntPtr)buf.Length);
			if (n <= 0) { Thread.Sleep(20); continue; }
			for (int i = 0; i < n; i++) data.Add(buf[i]);
			while (data.Count >= 5)
			{
				if (data[0] != 0x0A || data[1] != 0x55) { data.RemoveAt(0); continue; }
				int len = data[3];
				if (data.Count < len + 5) break;
				string said = Describe(data[2], data.GetRange(4, len).ToArray());
				data.RemoveRange(0, len + 5);
				lock (received) received.Add(said);
				if (Received != null) Received(said);
			}
		}
	}

	string Describe(byte type, byte[] payload)
	{
		lock (_lock)
		{
			if (type == 0x01) return "hello";
			if (type == 0x11 && payload.Length == 1) { _bMotion = payload[0] != 0; return "motion " + (_bMotion ? "on" : "off"); }
			if (type == 0x12 && payload.Length == 1) { _bAltitude = payload[0] != 0; return "altitude " + (_bAltitude ? "on" : "off"); }
			if (type == 0x13 && payload.Length == 1) return "ratio " + payload[0];
			return "frame " + type.ToString("X2") + " " + BitConverter.ToString(payload);
		}
	}

	public void Dispose()
	{
		_bRunning = false;
		_sender.Join();
		_reader.Join();
		unlink(_link);
		close(_slave);
		close(_master);
	}

	const int O_RDWR = 2, O_NOCTTY = 0x100;
	const short POLLIN = 1;

	struct PollFd { public int fd; public short events, revents; }
	const ulong FIONREAD = 0x541B;

	[DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
	[DllImport("libc")] static extern int grantpt(int fd);
	[DllImport("libc")] static extern int unlockpt(int fd);
	[DllImport("libc")] static extern IntPtr ptsname(int fd);
	[DllImport("libc")] static extern int open(string path, int flags);
	[DllImport("libc")] static extern int close(int fd);
	[DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
	[DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
	[DllImport("libc")] static extern int symlink(string target, string link);
	[DllImport("libc")] static extern int unlink(string path);
	[DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
	[DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
	[DllImport("libc")] static extern void cfmakeraw(byte[] termios);
	[DllImport("libc")] static extern int tcflush(int fd, int queue);
	[DllImport("libc")] static extern int poll([In, Out] PollFd[] fds, uint count, int timeout);
	[DllImport("libc")] static extern int ioctl(int fd, ulong request, out int value);
}
