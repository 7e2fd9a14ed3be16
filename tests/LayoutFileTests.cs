using System;
using System.IO;
using Xunit;

public class LayoutFileTests
{
	static void Run(Program host, params string[] lines)
	{
		foreach (string line in lines) host.Execute(line);
	}

	[Fact]
	public void A_saved_layout_loads_back_its_cells_and_port_mappings()
	{
		Program host = Program.Start(false);
		Control_Input ci = CodingBoardTests.Edit(host);
		IOManager io = (IOManager)host.scene.Find("IOManager");
		Run(host,
			"click Control_Input._scrBG_Cell[0].ClickBG_EachCell", "click Control_Input.Use_Board",
			"click Control_Input._scrBG_Cell[1].ClickBG_EachCell", "click Control_Input.Put_Car",
			"click Control_Input._scrBG_Cell[2].ClickBG_EachCell", "click Control_Input.Put_Ball",
			"click Control_Input._scrBG_Cell[3].ClickBG_EachCell", "click Control_Input.Use_Timer", "key press UpArrow",
			"click Control_Input._scrBG_Cell[4].ClickBG_EachCell", "click Control_Input.Put_BowlingPin", "key press LeftArrow",
			"click Control_Input._scrBG_Cell[5].ClickBG_EachCell", "click Control_Input.Create_Cube1", "key press UpArrow", "key press LeftArrow",
			"click Control_Input._scrBG_Cell[6].ClickBG_EachCell", "click Control_Input.Create_CubeSlash1", "key press UpArrow", "key press LeftArrow",
			"click Control_Input._scrBG_Cell[7].ClickBG_EachCell", "click Control_Input.Create_Cylinder1", "key press UpArrow",
			"click Control_Board.AutoSetting", "click Control_Drone.AutoSetting", "click Control_Car.AutoSetting", "click Control_Ball.AutoSetting",
			"click Control_Drone._scrEachControl_U.SelectInputControlBox",
			"click Control_Drone._scrEachControl_U.Toggle_InputValue", "click Control_Drone._scrEachControl_U.Change_Power",
			"click Control_Drone._scrEachControl_Cannon.SelectInputControlBox", "click Control_Drone.Link_D_Sh_L",
			"click Control_Board.Change_BoardBuffer", "click Control_Drone.SetBulletMax", "click Control_Car.ChangeControlType",
			"click Control_Ball.ChangeSlide");
		string saved = io.Convert_DataString();
		Assert.Equal(130, saved.Split('@').Length);

		Run(host,
			"click Control_Input._scrBG_Cell[1].ClickBG_EachCell", "click Control_Input.Put_Drone",
			"click Control_Input._scrBG_Cell[5].ClickBG_EachCell", "click Control_Input.Clear_Obj",
			"click Control_Input._scrBG_Cell[9].ClickBG_EachCell", "click Control_Input.Create_Cube1",
			"click Control_Drone.AllClear", "click Control_Car.AllClear", "click Control_Board.AllClear", "click Control_Ball.AllClear",
			"click Control_Drone.Unlink_Port", "click Control_Drone.SetBulletMax", "click Control_Car.ChangeControlType");
		Assert.NotEqual(saved, io.Convert_DataString());

		io.Set_ControlInput(saved);
		host.Execute("frames 1");
		Assert.Equal(saved, io.Convert_DataString());
		Assert.True(ci._goCar.activeSelf && ci._goBall.activeSelf && ci._goUIBaseBoard.activeSelf && !ci._goDrone.activeSelf);
		Assert.Equal("00:10", ci._lblTimer.text);
		Assert.Equal(2, ci._scrBG_Cell[5]._nLevel);
		Assert.Equal(EGameElement.RELOAD, ci._scrBG_Cell[5]._eCurGameElement);
		Assert.True(ci._scrBG_Cell[9]._goObject == null);
		Each_Control_Drone up = ci._Control_Drone._scrEachControl_U;
		Assert.Equal("Left Y", up._UILblPortName.text);
		Assert.True(up._bIsReverse);
		Assert.Equal(4, up._nPower);
	}

	[Fact]
	public void A_cell_record_with_the_wrong_field_count_stops_cell_placement_and_logs_the_parse_error()
	{
		Program host = Program.Start(false);
		Control_Input ci = CodingBoardTests.Edit(host);
		IOManager io = (IOManager)host.scene.Find("IOManager");
		Run(host,
			"click Control_Input._scrBG_Cell[10].ClickBG_EachCell", "click Control_Input.Create_Cube1",
			"click Control_Input._scrBG_Cell[30].ClickBG_EachCell", "click Control_Input.Put_Drone",
			"click Control_Drone._scrEachControl_U.SelectInputControlBox", "click Control_Drone.Link_A_LY");
		string[] records = io.Convert_DataString().Split('@');
		records[20] = "20:NONE:1:0:NORMAL";
		Run(host,
			"click Control_Input._scrBG_Cell[10].ClickBG_EachCell", "click Control_Input.Clear_Obj",
			"click Control_Input._scrBG_Cell[30].ClickBG_EachCell", "click Control_Input.Clear_Obj",
			"click Control_Drone.AllClear");

		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { io.Set_ControlInput(string.Join("@", records)); }
		finally { Console.SetOut(console); }
		Assert.Equal(EObject.CUBE, ci._scrBG_Cell[10]._eCurObject);
		Assert.Equal(EObject.NONE, ci._scrBG_Cell[30]._eCurObject);
		Assert.False(ci._bIsDrone);
		Assert.Equal("Left Y", ci._Control_Drone._scrEachControl_U._UILblPortName.text);
		Assert.Contains("Parsing Error", log.ToString());
	}
}
