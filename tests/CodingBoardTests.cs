using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CodingBoardTests
{
	/// <summary>The coding board from the menu, switched from play to edit.</summary>
	internal static Control_Input Edit(Program host)
	{
		host.Execute("click Main.Mode_Control_Input");
		host.Execute("click Control_Input.Start_Edit");
		return host.scene.main._scrControl_Input;
	}

	[Fact]
	public void Edit_a_drone_and_a_destination_map_a_stick_then_play_drives_the_drone_to_success()
	{
		using (Device device = new Device(Rig.Port))
		{
			Program host = Rig.Connected(device);
			Control_Input ci = Edit(host);
			host.Execute("click Control_Input._scrBG_Cell[23].ClickBG_EachCell");
			host.Execute("click Control_Input.Put_Drone");
			Assert.Equal(new Vector3(350f, 3f, 750f), ci._goDrone.transform.position); // cell 23's centre
			host.Execute("click Control_Input._scrBG_Cell[45].ClickBG_EachCell");
			host.Execute("click Control_Input.Create_Cube1");
			host.Execute("key press RightArrow");
			host.Execute("frames 1");
			Assert.Equal(EGameElement.DESTINATION, ci._scrBG_Cell[45]._eCurGameElement);
			host.Execute("click Control_Input.ShowDroneInputBox");
			host.Execute("click Control_Drone._scrEachControl_F.SelectInputControlBox");
			host.Execute("click Control_Drone.Link_A_RY");
			host.Execute("click Control_Drone._scrEachControl_Cannon.SelectInputControlBox");
			host.Execute("click Control_Drone.Link_D_Sh_L");
			host.Execute("click Control_Input.HideInputBox");

			host.Execute("click Control_Input.Start_Edit");
			float z = ci._goDrone.transform.position.z;
			device.Command("RY 100");
			Rig.WaitFor(host, () => ci._Control_Drone._scrEachControl_F._nFinalOutValue == 60);
			host.Execute("frames 30");
			Assert.True(ci._goDrone.transform.position.z > z + 1);
			host.Execute("click Control_Input.Rotate_CamMode");
			host.Execute("click Control_Input.Rotate_CamMode");
			host.Execute("frames 60");
			Assert.Equal(ECAMMODE.TRACE1, ci._curCamMode);
			Assert.True(Vector3.Distance(ci._Auto_CamZoom.transform.position, ci._goDrone.transform.position) < 5);
			device.Command("press Sh_L");
			Func<Transform> bullet = () => ci._goDrone.transform.parent.Cast<Transform>().FirstOrDefault(t => t.GetComponent<Each_Bullet>() != null);
			Rig.WaitFor(host, () => bullet() != null);
			Assert.True(Vector3.Distance(bullet().position, ci._goDrone.transform.position) < 5);
			Assert.False(ci._goSuccess.activeSelf);
			host.Execute("trigger Control_Input._scrBG_Cell[45]._Each_Cube._trHead Control_Input._goDrone");
			Assert.True(ci._goSuccess.activeSelf);
		}
	}

	[Fact]
	public void Space_on_an_empty_cell_shows_the_empty_cell_panel()
	{
		Program host = Program.Start(false);
		Control_Input ci = Edit(host);
		host.Execute("click Control_Input._scrBG_Cell[40].ClickBG_EachCell");
		host.Execute("key down Space");
		host.Execute("frames 1");
		Assert.True(ci._goSelectItemUI[9].activeSelf);
	}

	[Fact]
	public void A_drone_and_a_car_are_never_on_the_grid_together()
	{
		Program host = Program.Start(false);
		Control_Input ci = Edit(host);
		host.Execute("click Control_Input._scrBG_Cell[1].ClickBG_EachCell");
		host.Execute("click Control_Input.Put_Drone");
		host.Execute("click Control_Input._scrBG_Cell[2].ClickBG_EachCell");
		host.Execute("click Control_Input.Put_Car");
		Assert.True(ci._bIsCar && ci._goCar.activeSelf);
		Assert.False(ci._bIsDrone || ci._goDrone.activeSelf);
		Assert.Equal(EObject.NONE, ci._scrBG_Cell[1]._eCurObject);

		host.Execute("click Control_Input._scrBG_Cell[3].ClickBG_EachCell");
		host.Execute("click Control_Input.Put_Drone");
		Assert.True(ci._bIsDrone && ci._goDrone.activeSelf);
		Assert.False(ci._bIsCar || ci._goCar.activeSelf);
		Assert.Equal(EObject.NONE, ci._scrBG_Cell[2]._eCurObject);
	}

	[Fact]
	public void The_game_timer_counts_down_the_set_time_and_fails_at_zero()
	{
		Program host = Program.Start(false);
		Control_Input ci = Edit(host);
		host.Execute("click Control_Input._scrBG_Cell[5].ClickBG_EachCell");
		host.Execute("click Control_Input.Use_Timer");
		host.Execute("key press UpArrow");
		Assert.Equal("00:10", ci._lblTimer.text);

		host.Execute("click Control_Input.Start_Edit");
		host.Execute("frames 590");
		Assert.StartsWith("00:00.", ci._lblGameTimer.text);
		Assert.False(ci._goFail.activeSelf);
		host.Execute("frames 20");
		Assert.Equal("00:00.00", ci._lblGameTimer.text);
		Assert.True(ci._goFail.activeSelf);
	}

	[Fact]
	public void A_ports_reverse_and_power_shape_its_output()
	{
		Program host = Program.Start(false);
		Edit(host);
		Each_Control_Drone up = host.scene.main._scrControl_Input._Control_Drone._scrEachControl_U;
		host.Execute("click Control_Drone._scrEachControl_U.SelectInputControlBox");
		host.Execute("click Control_Drone.Link_A_LY");
		// -50, a quarter of the stick's range: a quarter of the output at power 3 (60).
		host.Execute("set RobotConnector._LY 206");
		host.Execute("frames 2");
		Assert.Equal(15, up._nFinalOutValue);
		host.Execute("click Control_Drone._scrEachControl_U.Toggle_InputValue");
		host.Execute("frames 2");
		Assert.Equal(45, up._nFinalOutValue);
		host.Execute("click Control_Drone._scrEachControl_U.Change_Power");
		host.Execute("frames 2");
		Assert.Equal(60, up._nFinalOutValue);
		Assert.Equal("60", up._UILblFinalOutValue.text);
	}
}
