/*
 * Launches the host with and without a local server as proxy and checks the splash's ad choice and
 * countdown, then the share and rate buttons on the game-over panel.
 */
using Xunit;

/// <summary>The splash's ad network and countdown, and sharing and rating through the platform.</summary>
public class PlatformTests
{
	[Fact]
	public void TheSplashTakesTheNetworkFromTheServerElseFromTheStoredOne()
	{
		using (var server = new Server(2))
		{
			var folder = Data.Folder(Data.Played());
			using var game = new Launch(folder, server.Proxy);
			// With the server reachable, the splash takes its network 2 and stores it as ID_ADS.
			Assert.Contains("_chartbootObject", game.Show("wait 0.5").Active);
			Assert.Equal(2, Data.Prefs(folder).GetProperty("ID_ADS").GetInt32());
		}
		var prefs = Data.Played();
		prefs["ID_ADS"] = 3;
		using var offline = new Launch(Data.Folder(prefs));
		var screen = offline.Show("wait 0.5");
		// Without a proxy the request fails, an error is printed, and the stored ID_ADS 3 picks
		// the splash object.
		Assert.True(screen.Printed("error: "));
		Assert.Equal(new[] { "adsAbbudiz" }, screen.Active);
	}

	[Fact]
	public void LaterLaunchesShowAFullScreenAdAndCountDownTenSecondsUnlessXSkips()
	{
		var folder = Data.Folder(Data.Played());
		using (var game = new Launch(folder))
		{
			var screen = game.Show("wait 5");
			Assert.True(screen.Printed("platform: Admob full screen shown"));
			Assert.Null(screen.Board);
			Assert.StartsWith(".", screen.Text("mynumber"));
			Assert.Null(game.Show("wait 3.5").Board);
			// The board appears only between 8.5 and 10 seconds after launch.
			Assert.NotNull(game.Show("wait 1.5").Board);
		}
		using var skipped = new Launch(folder);
		Assert.NotNull(skipped.Show("key X", "wait 0.1").Board);
	}

	[Fact]
	public void ShareWritesThePictureAndSharingAndRatingReachThePlatform()
	{
		var folder = Data.Folder(Data.Played());
		using var game = new Launch(folder);
		game.Start();
		game.Show("key X", "wait 1.5");
		Assert.True(game.Show("click panelOver ShareMe", "wait 0.1").Printed("platform: ShareGame"));
		// The picture is written as share.png in the data folder; only its first four bytes are
		// checked.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(folder, "share.png")).Take(4));
		Assert.True(game.Show("click panelOver VoteMe").Printed("platform: VoteMe"));
	}
}
