using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Pong, Fighter, Shuriken and the Maze game, each entered from the menu of the host's scene.</summary>
public class GamesTests
{
	const string Ball = "Game_Pong._scrBall1";
	const string Enemy = "Game_Fighter._goBallCase.transform";
	const string Case = "Game_Shuriken._goShurikenCase.transform";

	// Runs frames as fast as they go (the device's data waits in the port) until the condition holds.
	static void RunUntil(Program host, System.Func<bool> condition)
	{
		bool paced = host.paced;
		host.paced = false;
		for (int i = 0; i < 3600 && !condition(); i++) host.Frames(1);
		host.paced = paced;
		Assert.True(condition());
	}

	[Fact]
	public void Pong_sticks_move_the_paddles_a_rally_scores_and_the_shoulder_restarts()
	{
		using (Device device = new Device(Rig.Port))
		{
			Program host = Rig.Connected(device);
			Game_Pong pong = host.scene.main._scrGamePong;
			host.Execute("click Main.Mode_Game_Pong");
			device.Command("LY 40");
			Rig.WaitFor(host, () => pong._trBar1P.localPosition.y == 90f);
			host.Execute("trigger " + Ball + " Game_Pong._trBar1P");
			Assert.Equal(-450f, pong._trBar1P.localPosition.x); // knocked out from its rest x
			host.Execute("trigger " + Ball + " tag=Wall");
			host.Execute("trigger " + Ball + " Game_Pong._trBar2P");
			Assert.Equal("2", pong._lblBounce.text);
			host.Execute("trigger " + Ball + " tag=OutL");
			Rig.WaitFor(host, () => pong._lblPoint_R.text == "2");
			Assert.Equal("2", pong._lblBounceHigh.text);
			host.Execute("frames 40");
			Assert.InRange(pong._trBar1P.localPosition.x, -401f, -400f); // eased back
			Assert.True(pong._sprTime.fillAmount < 1f);
			device.Command("press Sh_L");
			Rig.WaitFor(host, () => pong._lblPoint_R.text == "0");
		}
	}

	[Fact]
	public void Pong_serves_again_only_while_time_is_left()
	{
		Program host = Program.Start(false);
		Game_Pong pong = host.scene.main._scrGamePong;
		Vector3 serve = new Vector3(0, -60f, 0);
		host.Execute("click Main.Mode_Game_Pong");
		host.Execute("frames 30");
		host.Execute("trigger " + Ball + " tag=OutR");
		Assert.Equal(serve, pong._scrBall1.transform.localPosition);
		host.Execute("set Game_Pong._fTime 0");
		host.Execute("frames 30");
		host.Execute("trigger " + Ball + " tag=OutR");
		Assert.NotEqual(serve, pong._scrBall1.transform.localPosition);
	}

	[Fact]
	public void Fighter_lanes_kills_game_over_restart_and_colour_swap_from_the_controller()
	{
		using (Device device = new Device(Rig.Port))
		{
			Program host = Rig.Connected(device);
			Game_Fighter fighter = host.scene.main._scrGameFighter;
			host.Execute("click Main.Mode_Game_Fighter");
			device.Command("LX 50");
			Rig.WaitFor(host, () => fighter._nFighterAngle == 20);
			Assert.False(fighter._goHaloBL.activeSelf || fighter._goHaloBR.activeSelf); // red starts without the blue halos
			RunUntil(host, () => fighter._goBallCase.transform.childCount >= 2);
			Ball_Enemy enemy = ((Transform)host.scene.Find(Enemy + "[0]")).GetComponent<Ball_Enemy>();
			for (int i = 0; i < 6; i++)
			{
				Assert.False(enemy._goExplosion.activeSelf);
				host.Execute("trigger " + Enemy + "[0] Game_Fighter._goLaserCase.transform[0]");
			}
			Assert.True(enemy._goExplosion.activeSelf);
			Assert.Equal("1", fighter._lblKillEnemy.text);
			Assert.Equal(2, fighter._goKillMarkCase.transform.childCount);
			host.Execute("trigger " + Enemy + "[1] Game_Fighter._aniFrghter");
			Assert.True(fighter._goGameoverEF.activeSelf);
			Assert.False(fighter._bIsPlay);
			device.Command("press Sh_L");
			Rig.WaitFor(host, () => fighter._bIsPlay && !fighter._goGameoverEF.activeSelf);
			Assert.Equal(-1, fighter._nKillEnemy);
			device.Command("RY 50");
			Rig.WaitFor(host, () => !fighter._bIsModeRed);
			Rig.WaitFor(host, () => fighter._goLaserCase.transform.Cast<Transform>().Any(t => t.tag == "LaserB"));
		}
	}

	[Fact]
	public void Fighter_a_laser_of_the_other_colour_does_no_damage()
	{
		Program host = Program.Start(false);
		Game_Fighter fighter = host.scene.main._scrGameFighter;
		host.Execute("click Main.Mode_Game_Fighter");
		RunUntil(host, () => fighter._goBallCase.transform.childCount > 0);
		for (int i = 0; i < 6; i++) host.Execute("trigger " + Enemy + "[0] tag=LaserB");
		Assert.Equal(-1, fighter._nKillEnemy);
	}

	[Fact]
	public void Shuriken_the_throw_gesture_throws_a_star_that_scores_on_the_board()
	{
		using (Device device = new Device(Rig.Port))
		{
			Program host = Rig.Connected(device);
			Game_Shuriken shuriken = host.scene.main._scrGameShuriken;
			host.Execute("click Main.Mode_Game_Shuriken");
			device.Command("LX 100");
			Rig.WaitFor(host, () => shuriken._nShuriken_Step == 1);
			device.Command("RY 50");
			Rig.WaitFor(host, () => shuriken._nShuriken_Step == 2);
			device.Command("RY 100");
			Rig.WaitFor(host, () => shuriken._nShuriken_Step == 3);
			Assert.True(shuriken._sprUI_Shuriken.enabled);
			host.Execute("trigger " + Case + "[1] " + Case + "[0].transform[0]");
			Auto_TargetBoard board = shuriken._goShurikenCase.GetComponentInChildren<Auto_TargetBoard>();
			Assert.Equal("5", board._lblScore.text);
			Assert.Equal(new[] { true, false, false, false, false, false }, board._sprPointEffect.Select(s => s.enabled)); // the ring hit
			Assert.True(shuriken._sprSurikenNum[0].enabled);
			Assert.True(shuriken._sprSurikenCaseNum[0].enabled);
		}
	}

	[Fact]
	public void Shuriken_scores_ten_to_five_by_distance_from_the_board_centre()
	{
		Program host = Program.Start(false);
		Game_Shuriken shuriken = host.scene.main._scrGameShuriken;
		host.Execute("click Main.Mode_Game_Shuriken");
		List<int> points = new List<int>();
		foreach (float d in new[] { 0.15f, 0.47f, 0.78f, 1.1f, 1.41f, 1.43f })
		{
			// The throw gesture, then the star put d board units right of the board's centre.
			foreach (string reading in new[] { "LX 100", "RY 0", "RY 50", "RY 100", "LX 0" })
			{
				host.Execute("set RobotConnector._" + reading);
				host.Execute("frames 1");
			}
			Transform board = (Transform)host.scene.Find(Case + "[0]");
			((Transform)host.scene.Find(Case + "[1]")).position = board.position + new Vector3(d * board.localScale.x, 0, 0);
			int before = shuriken._nPoint;
			host.Execute("trigger " + Case + "[1] " + Case + "[0].transform[0]");
			points.Add(shuriken._nPoint - before);
		}
		Assert.Equal(new[] { 10, 9, 8, 7, 6, 5 }, points);
	}

	[Fact]
	public void Maze_sticks_steer_the_camera_tilts_on_a_wall_the_goal_stops_the_clock_and_the_shoulder_restarts()
	{
		using (Device device = new Device(Rig.Port))
		{
			Program host = Rig.Connected(device);
			Game_Maze maze = host.scene.main._scrGame_Maze;
			host.Execute("click Main.Mode_Game_Maze");
			device.Command("LY -50");
			Rig.WaitFor(host, () => maze._fRotation == -100f && maze._sprOnL.enabled);
			device.Command("LY 0");
			Rig.WaitFor(host, () => maze._fRotation == 0f && maze._sprMoveF.enabled);
			host.Execute("trigger Game_Maze_Camera tag=Wall stay");
			host.Execute("frames 10");
			Assert.True(((Game_Maze_Camera)host.scene.Find("Game_Maze_Camera"))._trCam.localEulerAngles.x > 1f);
			host.Execute("trigger Game_Maze._Game_Maze_Cube Game_Maze._trTarget");
			string time = maze._lblTime.text;
			host.Execute("frames 10");
			Assert.Equal(time, maze._lblTime.text);
			Assert.Equal(time, maze._lblHighScore.text);
			device.Command("press Sh_L");
			Rig.WaitFor(host, () => maze._Game_Maze_Cube._bIsMove && maze._lblTime.text != time);
		}
	}

	[Fact]
	public void Maze_best_time_keeps_the_lowest()
	{
		Program host = Program.Start(false);
		Game_Maze maze = host.scene.main._scrGame_Maze;
		host.Execute("click Main.Mode_Game_Maze");
		List<string> times = new List<string>();
		foreach (int n in new[] { 120, 60, 180 })
		{
			host.Execute("click Game_Maze.GameReset");
			host.Execute("frames " + n);
			host.Execute("trigger Game_Maze._Game_Maze_Cube Game_Maze._trTarget");
			times.Add(maze._lblTime.text);
		}
		Assert.Equal(times[1], maze._lblHighScore.text);
	}
}
