/*
 * Runs the maze, line and cliff simulations through the menu with the scene started without real
 * time. Open clicks the simulation's mode button. Position extracts the value text from a show
 * command so the test can compare positions as printed strings. Each test sets commands by clicks,
 * where a right click steps back, then starts the run. It drives sensors and collisions by trigger
 * commands and checks timers, scores, state objects and resets after the run ends.
 */
using UnityEngine;
using Xunit;

/// <summary>The three simulations, run from the menu in the scene the host example builds.</summary>
public class SimulationTests
{
	static Program Open(string mode)
	{
		Program host = Program.Start(false);
		host.Execute("click Main.Mode_Simulation_" + mode);
		return host;
	}

	/// <summary>
	/// Takes the text after the first '=' of the show output, trimmed. If the output holds no '=',
	/// Split returns one part and the index throws.
	/// </summary>
	static string Position(Program host, string path) { return host.Execute("show " + path).Split('=')[1].Trim(); }

	[Fact]
	public void Maze_runs_steered_by_its_sensors_collects_a_ball_and_pauses_when_the_timer_runs_out()
	{
		Program host = Open("Maze");
		Simulation_Maze maze = host.scene.main._scrSimulation_Maze;
		// Five right clicks from the starting command step back through the list to the right turn
		// at 90 degrees.
		for (int i = 0; i < 5; i++) host.Execute("click Simulation_Maze.ChangeCommand_2 right");
		Assert.Equal("Icon_TurnRight", maze._UISpr2.spriteName);
		Assert.Equal("90", maze._UILblAng2.text);
		// With the timer slider at 0, the label reads one minute.
		host.Execute("set Simulation_Maze._scrTimer.value 0");
		Assert.Equal("01:00.00", maze._lblTimer.text);

		host.Execute("click Simulation_Maze.Start_Stop");
		Assert.Equal("Icon_Pause", maze._UISprStartIcon.spriteName);
		host.Execute("frames 30");
		Assert.True(maze._trCube.localPosition.z > 102);
		host.Execute("trigger Simulation_Maze._scrSenM tag=Wall");
		host.Execute("frames 1");
		// A wall on the middle sensor moves the bar to -175 and turns that sensor red after one
		// frame.
		Assert.Equal(-175f, maze._trCurBar.localPosition.x);
		Assert.Same(maze._matRed, maze._mrenM.material);
		host.Execute("trigger Simulation_Maze._scrSenM tag=Wall exit");
		host.Execute("frames 40");
		// Forty frames after the wall leaves, the cube has turned 90 degrees and moved along x.
		Assert.Equal(90f, maze._fCurRotation);
		Assert.True(maze._trCube.localPosition.x > 0.5f);

		// Ball 7 is collected by touching the cube. Twenty frames later the point shows 1 and the
		// ball is hidden.
		host.Execute("trigger Simulation_Maze._trCube Simulation_Maze._goPointBall[7]");
		host.Execute("frames 20");
		Assert.Equal("1", maze._lblPoint.text);
		Assert.False(maze._goPointBall[7].activeSelf);

		host.Execute("set Simulation_Maze._fTimer 0.05");
		host.Execute("frames 5");
		Assert.False(maze._bIsStart);
		Assert.Equal("Icon_Start", maze._UISprStartIcon.spriteName);
		// When the timer runs out the run pauses, the start icon returns and the label is back at
		// the slider's one minute.
		Assert.Equal("01:00.00", maze._lblTimer.text);
	}

	[Fact]
	public void Line_runs_the_tracer_step_by_step_to_the_finish()
	{
		Program host = Open("Line");
		Simulation_Line line = host.scene.main._scrSimulation_Line;
		// Turning cell 2 on makes three steps to play, as _nPlayCount shows.
		host.Execute("click Simulation_Line.scrCell[2].Check_OnOff");
		host.Execute("click Simulation_Line.scrCell[1].ChangeLineMove");
		host.Execute("click Simulation_Line.scrCell[2].ChangeCross right");
		// Setting the tracer point's west crossing to C2BL matches it to cell 2's stepped-back
		// crossing.
		host.Execute("set Simulation_Line._scrLineTracer._ePointScr._eWest C2BL");
		Assert.Equal(3, line._nPlayCount);
		// The tracer runs through the three cells and ends at the finish point within 200 frames,
		// with no error state.
		host.Execute("trigger Simulation_Line._goLineTracer tag=Wall"); // not a line point: the last point stays

		host.Execute("click Simulation_Line.Start_Stop");
		Assert.Equal("Icon_Stop", line._UISprStartIcon.spriteName);
		host.Execute("frames 1");
		Assert.True(line._goState_Working.activeSelf);
		host.Execute("frames 200");
		Assert.Equal("(80.0, -990.0, 20.0)", Position(host, "Simulation_Line._goLineTracer.transform"));
		Assert.True(line._goState_Finish.activeSelf);
		Assert.False(line._goState_Error.activeSelf);
	}

	[Fact]
	public void Line_stops_at_a_step_that_does_not_match_the_crossing_or_goes_forward_at_a_corner()
	{
		Program host = Open("Line");
		Simulation_Line line = host.scene.main._scrSimulation_Line;
		host.Execute("click Simulation_Line.scrCell[1].Check_OnOff");
		// With cell 1 off and cell 0's crossing changed, the first step does not match. The tracer
		// stops there with cell 0 in ERROR and the current cell number at 1.
		host.Execute("click Simulation_Line.scrCell[0].ChangeCross");
		host.Execute("click Simulation_Line.Start_Stop");
		host.Execute("frames 30");
		Assert.Equal(ECellState.ERROR, line.scrCell[0]._eCellState);
		Assert.True(line._goState_Error.activeSelf);
		Assert.Equal(1, line._nCurCellNum);
		Assert.Equal("(160.0, -990.0, -60.0)", Position(host, "Simulation_Line._goLineTracer.transform"));

		// Clicking Start_Stop while in error clears the error state.
		host.Execute("click Simulation_Line.Start_Stop");
		Assert.False(line._goState_Error.activeSelf);
		// Four more clicks bring cell 0 to C2L, which matches the point's north crossing. The run
		// still fails at once because the step goes forward at the corner.
		for (int i = 0; i < 4; i++) host.Execute("click Simulation_Line.scrCell[0].ChangeCross");
		host.Execute("set Simulation_Line._scrLineTracer._ePointScr._eNorth C2L");
		host.Execute("click Simulation_Line.Start_Stop");
		host.Execute("frames 1");
		Assert.Equal(ECross.C2L, line.scrCell[0]._eCross);
		Assert.True(line._goState_Error.activeSelf);
	}

	[Fact]
	public void Cliff_runs_by_its_commands_collects_dust_and_restarts_when_the_cube_falls_off()
	{
		Program host = Open("Cliff");
		Simulation_Cliff cliff = host.scene.main._scrSimulation_Cliff;
		host.Execute("click Simulation_Cliff.ChangeCliffCommand_1");
		// A slider value of 0.35 shows as 3 with a bar width of 18.
		host.Execute("set Simulation_Cliff._sliMoveTime[0].value 0.35");
		Assert.Equal("3", cliff._lblMoveTimeTxt[0].text);
		Assert.Equal(18, cliff._sprMoveTimeBar[0].width);

		host.Execute("click Simulation_Cliff.Start_Stop");
		Assert.Equal("Icon_Stop", cliff._UISprStartIcon.spriteName);
		// All three sensors see floor, so the run continues.
		foreach (string sensor in new[] { "L", "M", "R" }) host.Execute("trigger Simulation_Cliff._scrSen" + sensor + " tag=Floor");
		host.Execute("frames 30");
		// Thirty frames take the clock half a second down, and the middle sensor shows green.
		Assert.Equal("00:59.50", cliff._lblTimer.text);
		Assert.Same(cliff._matGreen, cliff._mrenM.material);
		Assert.Equal("(0.0, 310.0, 0.0)", Position(host, "Simulation_Cliff._trCube.localEulerAngles"));

		// Dust 3 is collected, scores a point and drops to y -30.
		host.Execute("trigger Simulation_Cliff._trCube Simulation_Cliff._trDust[3]");
		Assert.Equal("1", cliff._lblPoint.text);
		Assert.Equal(-30f, cliff._trDust[3].localPosition.y);

		// Moving the cube to y -1600 counts as a fall. It stops the run, clears the score and puts
		// the cube back at y -800 and the dust at y 11.
		host.Execute("set Simulation_Cliff._trCube.localPosition 0 -1600 100");
		host.Execute("frames 1");
		Assert.False(cliff._bIsStart);
		Assert.Equal("Icon_Start", cliff._UISprStartIcon.spriteName);
		Assert.Equal("0", cliff._lblPoint.text);
		Assert.Equal(-800f, cliff._trCube.localPosition.y);
		Assert.Equal(11f, cliff._trDust[3].localPosition.y);
	}

	[Fact]
	public void Cliff_after_the_clock_runs_out_starts_again_with_the_stop_icon()
	{
		Program host = Open("Cliff");
		Simulation_Cliff cliff = host.scene.main._scrSimulation_Cliff;
		host.Execute("click Simulation_Cliff.Start_Stop");
		host.Execute("set Simulation_Cliff._fTimer 0.05");
		host.Execute("frames 5");
		// From 0.05 the clock stops at 00:00.00 and the run ends.
		Assert.Equal("00:00.00", cliff._lblTimer.text);
		Assert.False(cliff._bIsStart);
		Assert.Equal("Icon_Start", cliff._UISprStartIcon.spriteName);

		// A start after the time is out resets the clock to one minute and keeps running with the
		// stop icon. A further click stops it.
		host.Execute("click Simulation_Cliff.Start_Stop");
		Assert.Equal("01:00.00", cliff._lblTimer.text);
		host.Execute("frames 30");
		Assert.True(cliff._bIsStart);
		Assert.Equal("Icon_Stop", cliff._UISprStartIcon.spriteName);
		host.Execute("click Simulation_Cliff.Start_Stop");
		Assert.False(cliff._bIsStart);
	}

	[Fact]
	public void A_right_click_steps_a_command_back()
	{
		// Uses the unopened scene: command clicks work on all three simulations without choosing a
		// mode.
		Program host = Program.Start(false);
		Simulation_Maze maze = host.scene.main._scrSimulation_Maze;
		Simulation_Cliff cliff = host.scene.main._scrSimulation_Cliff;
		EachLineStepCell cell = host.scene.main._scrSimulation_Line.scrCell[0];
		// A click moves command 8 to Left. Two right clicks step it back to Straight, then Right.
		host.Execute("click Simulation_Maze.ChangeCommand_8");
		Assert.Equal("Icon_Left", maze._UISpr8.spriteName);
		host.Execute("click Simulation_Maze.ChangeCommand_8 right");
		Assert.Equal("Icon_Straight", maze._UISpr8.spriteName);
		host.Execute("click Simulation_Maze.ChangeCommand_8 right");
		Assert.Equal("Icon_Right", maze._UISpr8.spriteName);

		host.Execute("click Simulation_Cliff.ChangeCliffCommand_4");
		host.Execute("click Simulation_Cliff.ChangeCliffCommand_4 right");
		Assert.Equal("Icon_Straight", cliff._UICliffSpr4.spriteName);
		host.Execute("click Simulation_Cliff.ChangeCliffCommand_4 right");
		Assert.Equal("Icon_TurnRight", cliff._UICliffSpr4.spriteName);

		// The right click undoes the left click's change to C4. A second right click goes one
		// further back, to the Cross2BL icon.
		host.Execute("click Simulation_Line.scrCell[0].ChangeCross");
		host.Execute("click Simulation_Line.scrCell[0].ChangeCross right");
		Assert.Equal(ECross.C4, cell._eCross);
		host.Execute("click Simulation_Line.scrCell[0].ChangeCross right");
		Assert.Equal("Icon_Cross2BL", cell._sprCross.spriteName);
		// From the start, a right click on the line move gives RIGHTTURN, and a left click returns
		// it to Straight.
		host.Execute("click Simulation_Line.scrCell[0].ChangeLineMove right");
		Assert.Equal(ELineMove.RIGHTTURN, cell._eLineMove);
		host.Execute("click Simulation_Line.scrCell[0].ChangeLineMove");
		Assert.Equal("Icon_Straight", cell._sprLineMove.spriteName);
	}
}
