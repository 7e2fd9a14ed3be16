/*
 * Checks the monitor panel in three tests. The first connects to the device and checks that stick,
 * shoulder and motion input show on the panel, and that the feed and ratio choices are sent back,
 * again after a game. The other two drive the panel by commands alone: one covers the pressure
 * bar's range and lock, the other the drone's dimming.
 */
using UnityEngine;
using Xunit;

public class MonitorTests
{
	[Fact]
	public void The_monitor_shows_the_controller_and_tells_it_the_feeds_and_ratio()
	{
		using (Device device = new Device(Rig.Port))
		{
			Program host = Rig.Connected(device);
			UIMINI mini = host.scene.main._UIMINI;
			device.Command("LX -40");
			device.Command("press Sh_L");
			// WaitFor runs up to 120 frames, since input from the device arrives over a number of
			// frames rather than at once.
			Rig.WaitFor(host, () => mini._trStick_L.localPosition.x == -10f && mini._sprSh_L.enabled);
			Assert.True(mini._sprPower.enabled);
			Assert.False(mini._sprSh_R.enabled);

			host.Execute("click UIMINI.Toggle_Motion");
			Assert.True(mini._sprCheckMotion.enabled);
			device.Command("motion 0 0 0 0 0 0 10 20 30");
			// Unity reports Euler angles in 0 to 360, so 330 and 350 stand for -30 and -10.
			Rig.WaitFor(host, () => mini._trDroneMINI_Outer.localEulerAngles == new Vector3(20, 330, 350));
			Assert.Contains("motion on", device.received);

			// A slider value of 0.5 is expected to go out as "ratio 50".
			host.Execute("set UIMINI._sliRatio.value 0.5");
			Rig.WaitFor(host, () => device.received.Contains("ratio 50"));

			// Back on the monitor after a game, the feed choice is sent again.
			host.Execute("click Main.Mode_Game_Pong");
			// The list is cleared so that only lines sent on the return to the monitor can satisfy
			// the wait.
			device.received.Clear();
			host.Execute("click Main.Mode_Monitor");
			Rig.WaitFor(host, () => device.received.Contains("motion on") && device.received.Contains("ratio 50"));
		}
	}

	[Fact]
	public void Unlocked_pressure_widens_its_range_and_the_lock_keeps_it()
	{
		Program host = Program.Start(false);
		UIMINI mini = host.scene.main._UIMINI;
		host.Execute("click UIMINI.Toggle_Altitude");
		host.Execute("click UIMINI.OnOff_Pressure");
		// Each reading is followed by one frame so the panel takes it in before the next one, with
		// the lock off.
		foreach (string pressure in new[] { "100200", "100400", "100300" })
		{
			host.Execute("set RobotConnector._fAltitude_pressureEv " + pressure);
			host.Execute("frames 1");
		}
		// After the three readings the bar is expected at 70, compared to two decimals.
		Assert.Equal(70f, mini._trPressureBar.localPosition.y, 2);

		host.Execute("click UIMINI.OnOff_Pressure");
		host.Execute("set RobotConnector._fAltitude_pressureEv 100500");
		host.Execute("frames 1");
		// With the lock on, the higher reading 100500 leaves _fPressure_H at 400 and only moves
		// the bar, to 140.
		Assert.Equal(400f, mini._fPressure_H);
		Assert.Equal(140f, mini._trPressureBar.localPosition.y);
	}

	[Fact]
	public void The_drone_dims_only_while_both_feeds_are_off()
	{
		Program host = Program.Start(false);
		UIMINI mini = host.scene.main._UIMINI;
		host.Execute("click UIMINI.Toggle_Motion");
		host.Execute("click UIMINI.Toggle_Altitude");
		host.Execute("click UIMINI.Toggle_Motion");
		// Altitude is still on after motion is turned off, so the drone stays opaque; alpha 0.5
		// comes only once both feeds are off.
		Assert.Equal(1f, mini._sprDrone.alpha);
		host.Execute("click UIMINI.Toggle_Altitude");
		Assert.Equal(0.5f, mini._sprDrone.alpha);
	}
}
