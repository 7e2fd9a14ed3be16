/*
 * Starts the scene without real time and checks that it opens on the monitor with only mode 0
 * shown. It then clicks menu buttons and checks which of the twelve mode objects and which
 * category groups are active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	static int[] ActiveModes(Main main)
	{
		// Reads indices 0 to 11 only, so _goMode needs at least twelve entries. With only the
		// monitor open this yields {0}.
		return Enumerable.Range(0, 12).Where(i => main._goMode[i].activeSelf).ToArray();
	}

	[Fact]
	public void Start_shows_the_monitor_and_the_menu_switches_modes_and_dropdowns()
	{
		Program host = Program.Start(false);
		Main main = host.scene.main;
		Assert.Equal(EMode.MONITOR, main._eCurMode);
		Assert.Equal(new[] { 0 }, ActiveModes(main));
		// The port list holds one item even when no port is found.
		Assert.Equal(System.Math.Max(1, main._RobotConnector.portNames.Count), main._UIPortList.items.Count);

		host.Execute("click Main.Mode_Game_Pong");
		Assert.Equal(new[] { 1 }, ActiveModes(main));
		host.Execute("click Main.Mode_Monitor");
		Assert.Equal(new[] { 0 }, ActiveModes(main));

		host.Execute("click Main.Category_Game");
		Assert.True(main._goGrp_Game.activeSelf);
		host.Execute("click Main.Category_Simulation");
		Assert.True(main._goGrp_Simulation.activeSelf);
		Assert.False(main._goGrp_Game.activeSelf);
		// A second click on the open category closes it again.
		host.Execute("click Main.Category_Simulation");
		Assert.False(main._goGrp_Simulation.activeSelf);
	}
}
