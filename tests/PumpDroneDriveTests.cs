/*
 * Plays the pump, drone and drive games and the key-code lock through scene commands, with the
 * device attached only where controller input must come over the port. Pump strokes are made by
 * flipping the right-stick reading once per frame, and buttons are held by Press until a condition
 * shows their effect. Every wait runs frames through Rig.WaitFor, which fails after 120 frames.
 * The games are checked for scoring, timing, resetting and high-score keeping.
 */
using UnityEngine;
using Xunit;

public class PumpDroneDriveTests
{
	// One stroke of the right stick per frame, end to end (raw 100 and 156 = -100).
	static float Pump(Program host, Game_Pump pump, int strokes)
	{
		// Each stroke takes one frame, so the balloon's deflation over time counts against the
		// strokes as well.
		for (int i = 0; i < strokes; i++)
		{
			// Reads the current value, so the first call from any start value moves the stick to
			// 100, and later calls alternate 100, 156, 100.
			host.Execute("set RobotConnector._RY " + (pump._RobotConnector._RY == 100 ? 156 : 100));
			host.Execute("frames 1");
		}
		// Returns the balloon's x scale, which the tests use as its size.
		return pump._goBalloon.transform.localScale.x;
	}

	static void Press(Program host, Device device, string button, System.Func<bool> done)
	{
		// The button stays down across frames until done holds, then is released. The condition is
		// checked again after WaitFor, so a missing effect fails the test while the button is
		// still held.
		device.Command("press " + button);
		Rig.WaitFor(host, done);
		device.Command("release " + button);
	}

	[Fact]
	public void Pump_inflates_with_the_stick_deflates_with_time_and_pops_with_the_fastest_time_shown()
	{
		Program host = Program.Start(false);
		host.Execute("click Main.Mode_Game_Pump");
		Game_Pump pump = (Game_Pump)host.scene.Find("Game_Pump");
		host.Execute("frames 20");
		// After 20 frames the balloon has settled at x 0 before any stroke.
		Assert.Equal(0f, pump._trBalloon.localPosition.x);

		float scale = Pump(host, pump, 10);
		Assert.True(scale > 4f);
		Assert.NotEqual("00:00.00", pump._lblTime.text);
		host.Execute("frames 60");
		// Sixty idle frames shrink it by about one, checked to one decimal.
		Assert.Equal(scale - 1f, pump._goBalloon.transform.localScale.x, 1);

		string time = null;
		for (int i = 0; i < 100 && !pump._lblHighScore.enabled; i++)
		{
			// The label is read before each stroke, so time holds the value from the frame before
			// the pop. The loop stops at 100 strokes if no pop comes.
			time = pump._lblTime.text;
			Pump(host, pump, 1);
		}
		Assert.True(pump._lblHighScore.enabled);
		// The popping stroke must not advance the clock, since the high score equals the label
		// read just before it.
		Assert.Equal(time, pump._lblHighScore.text);
		Assert.Equal(1f, pump._goBalloon.transform.localScale.x);
		// After the pop the balloon is back at scale 1 and pushed to x -1500, then returns to 0
		// within 20 frames.
		Assert.Equal(-1500f, pump._trBalloon.localPosition.x);
		host.Execute("frames 20");
		Assert.Equal(0f, pump._trBalloon.localPosition.x);
	}

	[Fact]
	public void Pump_pops_only_past_a_scale_of_15()
	{
		Program host = Program.Start(false);
		host.Execute("click Main.Mode_Game_Pump");
		Game_Pump pump = (Game_Pump)host.scene.Find("Game_Pump");
		float scale = 1f;
		// Pumps one stroke at a time until the scale passes 14.6, for at most 60 strokes. The next
		// assertion needs the last scale between 14.6 and 15 without a pop.
		for (int i = 0; i < 60 && scale <= 14.6f; i++) scale = Pump(host, pump, 1);
		Assert.InRange(scale, 14.6f, 15f);
		Assert.False(pump._lblHighScore.enabled);
		// One more stroke takes it past 15, which pops it and resets the scale to 1.
		Pump(host, pump, 1);
		Assert.True(pump._lblHighScore.enabled);
		Assert.Equal(1f, pump._goBalloon.transform.localScale.x);
	}

	[Fact]
	public void Drone_flies_by_the_sticks_switches_mode_by_trim_crashes_into_a_wall_and_restarts_by_the_shoulder()
	{
		using (Device device = new Device(Rig.Port))
		{
			Program host = Rig.Connected(device);
			host.Execute("click Main.Mode_Game_Drone");
			Game_Drone drone = (Game_Drone)host.scene.Find("Game_Drone");
			device.Command("LY 100");
			device.Command("RX 50");
			// LY 100 is expected to lift the drone above 0 and RX 50 to move it right past x 50.
			Rig.WaitFor(host, () => drone._trDrone.localPosition.y > 0f && drone._trDrone.localPosition.x > 50f);

			Press(host, device, "Trim_B", () => drone._lblControlMode.text == "1");
			float z = drone._trDrone.localPosition.z;
			device.Command("RY 50");
			Rig.WaitFor(host, () => drone._trDrone.localPosition.z > z + 5f); // mode 1 flies forward
			device.Command("RY 0");
			// RY goes back to 0 before the mode change so no forward input carries over.
			Press(host, device, "Trim_F", () => drone._lblControlMode.text == "3");

			host.Execute("frames 90"); // the first wall comes after 3 s
			Rig.WaitFor(host, () => drone._trWallCase.childCount > 0);
			host.Execute("frames 3");
			// Three frames after the wall appears, its z is below 0.
			Assert.True(((Transform)host.scene.Find("Game_Drone._trWallCase[0]")).localPosition.z < 0f); // it comes on
			// A trigger between the wall and the drone ends the run. The time at the crash becomes
			// the high score and stays on the clock for 30 frames.
			host.Execute("trigger Game_Drone._trWallCase[0] Game_Drone._trDrone");
			Assert.False(drone._bPlay);
			string time = drone._lblTime.text;
			Assert.Equal(time, drone._lblHighScore.text);
			host.Execute("frames 30");
			Assert.Equal(time, drone._lblTime.text);

			Press(host, device, "Sh_L", () => drone._bPlay);
			// Holding Sh_L restarts the run with the clock near zero and _bReset set.
			Assert.True(drone._fTime < 0.5f);
			Assert.True(drone._bReset);
		}
	}

	[Fact]
	public void LockManager_F12_and_the_arrow_codes_switch_keyboard_and_normal_mode()
	{
		Program host = Program.Start(false);
		LockManager lockManager = (LockManager)host.scene.Find("LockManager");
		Game_Drone drone = lockManager._Game_Drone;
		// F12 opens the lock UI. The code Up, Down, Left, Right, Up closes it, shows the keyboard
		// UI and puts the drone in keyboard mode.
		host.Execute("key press F12");
		Assert.True(lockManager._goLockUI.activeSelf);
		foreach (string key in new[] { "UpArrow", "DownArrow", "LeftArrow", "RightArrow", "UpArrow" }) host.Execute("key press " + key);
		Assert.False(lockManager._goLockUI.activeSelf);
		Assert.True(lockManager._goUIKeyboard.activeSelf);
		Assert.True(drone._bKeyboardMode);

		// The same code ending in Down instead of Up turns keyboard mode off again.
		foreach (string key in new[] { "F12", "UpArrow", "DownArrow", "LeftArrow", "RightArrow", "DownArrow" }) host.Execute("key press " + key);
		Assert.False(lockManager._goUIKeyboard.activeSelf);
		Assert.False(drone._bKeyboardMode);
	}

	[Fact]
	public void LockManager_ignores_the_code_after_a_wrong_key_or_after_three_seconds()
	{
		Program host = Program.Start(false);
		LockManager lockManager = (LockManager)host.scene.Find("LockManager");
		// The correct code appears here after a wrong Left, and still does nothing, so one wrong
		// key spoils the rest of that window.
		foreach (string key in new[] { "F12", "UpArrow", "LeftArrow", "UpArrow", "DownArrow", "LeftArrow", "RightArrow", "UpArrow" }) host.Execute("key press " + key);
		Assert.False(lockManager._goUIKeyboard.activeSelf);

		host.Execute("key press F12"); // closes the window left open
		host.Execute("key press F12");
		// The window stays open after 170 frames and is closed by 180. Keys pressed after that no
		// longer count.
		host.Execute("frames 170");
		Assert.True(lockManager._goLockUI.activeSelf);
		host.Execute("frames 10");
		Assert.False(lockManager._goLockUI.activeSelf);
		foreach (string key in new[] { "UpArrow", "DownArrow", "LeftArrow", "RightArrow", "UpArrow" }) host.Execute("key press " + key);
		Assert.False(lockManager._goUIKeyboard.activeSelf);
	}

	[Fact]
	public void Drive_turns_motion_on_steers_by_the_motion_counts_down_and_scores_balls()
	{
		using (Device device = new Device(Rig.Port))
		{
			Program host = Rig.Connected(device);
			host.Execute("click Main.Mode_Game_Drive");
			Game_Drive drive = (Game_Drive)host.scene.Find("Game_Drive");
			// Entering the drive game sends "motion on" to the device.
			Rig.WaitFor(host, () => device.received.Contains("motion on"));
			// The second and third motion values are expected to turn the car past 10 degrees and
			// set the speed to 0.5.
			device.Command("motion 0 30 45 0 0 0 0 0 0");
			Rig.WaitFor(host, () => drive._fCarRotate > 10f && drive._fSpeed == 0.5f);
			Assert.True(drive._trCar.localEulerAngles.y > 10f);
			// The clock counts down from above 59.6, as the restart test shows it above 59 again.
			Assert.True(drive._fTime < 59.6f);

			Vector3 ball = drive._trCarBall.localPosition;
			host.Execute("trigger Game_Drive._goCar Game_Drive._goCarBall");
			Assert.Equal("1", drive._lblScore.text);
			Assert.Equal("1", drive._lblHighScore.text);
			// A scored ball is moved to a new place.
			Assert.NotEqual(ball, drive._trCarBall.localPosition);

			host.Execute("set Game_Drive._fTime 0.05");
			host.Execute("frames 5");
			// From 0.05 the clock stops at 00:00.00 rather than going negative, and the end sound
			// plays.
			Assert.Equal("00:00.00", drive._lblTime.text);
			Assert.True(drive._snd_End.isPlaying);
		}
	}

	[Fact]
	public void Drive_restarts_on_a_shake_only_after_the_time_is_out()
	{
		Program host = Program.Start(false);
		host.Execute("click Main.Mode_Game_Drive");
		Game_Drive drive = (Game_Drive)host.scene.Find("Game_Drive");
		host.Execute("frames 5"); // past the Monitor's reset of the motion readings
		host.Execute("trigger Game_Drive._goCar Game_Drive._goCarBall");
		// A shake is a swing of accX from 150 to -150 over two frames.
		string[] shake = { "set RobotConnector._nMotion_accX 150", "frames 1", "set RobotConnector._nMotion_accX -150", "frames 1" };
		foreach (string line in shake) host.Execute(line);
		// While time is left, a shake does not restart, so the score stays 1.
		Assert.Equal("1", drive._lblScore.text);

		host.Execute("set Game_Drive._fTime 0.01");
		host.Execute("frames 2");
		foreach (string line in shake) host.Execute(line);
		Assert.Equal("0", drive._lblScore.text);
		Assert.True(drive._fTime > 59f);
		// Once time is out, a shake restarts the game. The score drops to 0 and the clock to above
		// 59, while the high score of 1 is kept.
		Assert.Equal("1", drive._lblHighScore.text);
	}
}
