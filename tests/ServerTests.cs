/*
 * Runs the host against a local server process as its proxy and checks the leaderboard's rows,
 * rank and stored best, then the asking and editing of the player's name.
 */
using Xunit;

/// <summary>The leaderboard and the player's name on the game's server (its stand-in).</summary>
public class ServerTests
{
	[Fact]
	public void TheLeaderboardRanksEveryDeviceAndRaisesALowerLocalBest()
	{
		using var server = new Server();
		server.Submit("ann", "Ann", 120);
		server.Submit("cid", "Cid", 60);
		server.Submit("dee", "Dee", 40);
		var prefs = Data.Saved(new string('.', 100), 80, 0, -1, -1);
		prefs["NameOfMe"] = "Ben";
		var folder = Data.Folder(prefs);
		// The second X brings game over for the saved score of 80, which puts the local player's
		// 80 on the server.
		using (var game = new Launch(folder, server.Proxy))
			Assert.Contains("panelOver", game.Show("key X", "wait 0.5", "key X", "wait 1.5").Active);

		prefs = Data.Played();
		prefs["NameOfMe"] = "Ben";
		prefs["BEST_SCORE"] = 10;
		// The preferences are rewritten without the save and with a best of 10, below the server's
		// 80.
		File.WriteAllText(Path.Combine(folder, "prefs.json"), System.Text.Json.JsonSerializer.Serialize(prefs));
		using var again = new Launch(folder, server.Proxy);
		again.Start();
		var screen = again.Show("click GameController BtnSetting", "click panelSetting ViewRank", "wait 0.2");
		// The first row is the local player's own; the rest follow the server's ranking with the
		// highest score first, so 80 ranks 2nd behind 120.
		Assert.Equal("2nd", screen.Text("_myRank"));
		Assert.Equal(new[] { "Ben", "Ann", "Ben", "Cid", "Dee" }, screen.Texts("_myName"));
		Assert.Equal(new[] { "80", "120", "80", "60", "40" }, screen.Texts("_myScore"));
		Assert.Equal(new[] { "4" }, screen.Texts("_mySTT"));
		// Opening the leaderboard raised the stored best from 10 to 80.
		Assert.Equal(80, Data.Prefs(folder).GetProperty("BEST_SCORE").GetInt32());
		Assert.DoesNotContain("panelRanking", again.Show("click panelRanking BackBtn").Active);
	}

	[Fact]
	public void APlayerWithNoNameIsAskedOnceAndEditChangesTheName()
	{
		using var server = new Server();
		var folder = Data.Folder(Data.Played());
		using var game = new Launch(folder, server.Proxy);
		game.Start();
		Assert.Contains("_changename", game.Show("click GameController BtnSetting", "click panelSetting ViewRank", "wait 0.2").Active);
		var screen = game.Show("type _inputName", "click _changename CompleteChangeName");
		Assert.DoesNotContain("_changename", screen.Active);
		// Completing with an empty field stores the name Guest.
		Assert.Equal("Guest", Data.Prefs(folder).GetProperty("NameOfMe").GetString());

		screen = game.Show("click panelRanking BackBtn", "click panelSetting ViewRank", "wait 0.2");
		Assert.Equal("Guest", screen.Text("_myName"));
		Assert.DoesNotContain("_changename", screen.Active);
		// Once a name is stored the ranking no longer asks for one, but BtnEdit opens the name
		// panel again.
		Assert.Contains("_changename", game.Show("click panelRanking BtnEdit").Active);
		game.Show("type _inputName Zoe", "click _changename CompleteChangeName", "click panelRanking BackBtn");
		Assert.Equal("Zoe", game.Show("click panelSetting ViewRank", "wait 0.2").Text("_myName"));
	}
}
