using System;
using Xunit;

/// <summary>The host example started for a test, with the controller stand-in when a test needs it.</summary>
static class Rig
{
	// DEVICE_PORT lets tries that run side by side use ports of their own.
	public static readonly string Port = Environment.GetEnvironmentVariable("DEVICE_PORT") ?? "/dev/ttyUSB7";

	/// <summary>Runs frames until the condition holds, for at most two seconds of frames.</summary>
	public static void WaitFor(Program host, Func<bool> condition)
	{
		for (int i = 0; i < 120 && !condition(); i++) host.Frames(1);
		Assert.True(condition());
	}

	/// <summary>The program started in real time and connected to the device through the menu.</summary>
	public static Program Connected(Device device)
	{
		Program host = Program.Start(true);
		Assert.Contains(Port, host.scene.main._UIPortList.items);
		host.Execute("frames 10");
		host.Execute("set Main._UIPortList.value " + Port);
		host.Execute("click Main.Connect_Port");
		WaitFor(host, () => device.received.Contains("hello"));
		return host;
	}
}
