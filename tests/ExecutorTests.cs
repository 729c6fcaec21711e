/*
 * Runs Executor against a player binary named vlc next to the test assembly, using the Desktop
 * helper for registry values, windows and message boxes. The first test checks the player's
 * command line and the copied vlcrc. The second checks the window order and the focus once a
 * player is already running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using OwnSoftwareExecute;
using Xunit;

public class ExecutorTests
{
	static readonly string Player = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vlc");

	[Fact]
	public void FirstStartCopiesVlcrcStartsThePlayerAndPushesMainBack()
	{
		string settings = Path.Combine(Desktop.Home, ".local/share/Zentatix/FleetDVD");
		Directory.CreateDirectory(settings);
		File.WriteAllText(Path.Combine(settings, "vlcrc"), "skins2-last=fleet");
		using (var key = Desktop.FleetDVDKey())
		{
			key.SetValue("Path", Player);
			key.SetValue("Volume", "300");
			key.SetValue("Drive", "E");
		}
		using (Form main = Desktop.Show("Main"))
		{
			Assert.Empty(Desktop.CloseBoxes(() => new Executor()));
			var titles = Desktop.Titles();
			Assert.Equal("Main", titles[titles.Count - 1]);
		}
		Process player = null;
		// Polls up to 50 times at 100 ms, about five seconds, for the player process to appear.
		for (int i = 0; i < 50 && player == null; i++, Thread.Sleep(100))
			player = Process.GetProcessesByName("vlc").FirstOrDefault();
		Assert.NotNull(player);
		string cmdline = File.ReadAllText("/proc/" + player.Id + "/cmdline");
		// The player is killed before the asserts so it does not outlive a failing one.
		player.Kill();
		player.WaitForExit();

		Assert.Equal(Player + "\0--intf\0skins\0--volume\0300\0dvd://E:\0", cmdline);
		Assert.Equal("skins2-last=fleet", File.ReadAllText(Path.Combine(Desktop.Home, "vlc/vlcrc")));
	}

	[Fact]
	public void RelaunchOrdersTheWindowsAroundThePlayer()
	{
		using (Process player = Process.Start(new ProcessStartInfo(Player) { UseShellExecute = false, RedirectStandardOutput = true }))
		{
			// Waits until two windows whose titles start with VLC exist before Executor runs.
			for (int i = 0; i < 50 && Desktop.Titles().FindAll(t => t.StartsWith("VLC")).Count < 2; i++)
				Thread.Sleep(100);
			using (Form coPilot = Desktop.Show("CoPilot"))
			using (Form main = Desktop.Show("Main"))
			{
				new Executor();

				var titles = Desktop.Titles();
				string focus = Desktop.FocusTitle();
				player.Kill();
				player.WaitForExit();
				// Expects the two player windows first in Titles, CoPilot and Main last, and focus
				// on the player window titled "VLC (".
				Assert.StartsWith("VLC m", titles[0]);
				Assert.StartsWith("VLC (", titles[1]);
				Assert.Equal(new[] { "CoPilot", "Main" }, titles.GetRange(titles.Count - 2, 2));
				Assert.StartsWith("VLC (", focus);
			}
		}
	}
}
