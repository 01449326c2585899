/*
 * Starts the host with fresh or saved preferences and checks a new game's board and slots, the
 * settings panel and its stored mute, the replay popup, the Escape order over open panels, and the
 * SaveMe clearing.
 */
using Xunit;

/// <summary>The game scene's own jobs: a new game, settings, the replay popup, Escape and SaveMe.</summary>
public class GameTests
{
	[Fact]
	public void NewGameHasAnEmptyBoardAndRefillsTheSlotsOnceAllThreeAreUsed()
	{
		using var game = new Launch(Data.Folder(Data.Played()));
		var screen = game.Start();
		Assert.Equal(new string('.', 100), screen.Board);
		Assert.All(screen.Slots, id => Assert.InRange(int.Parse(id), 0, 30));

		// The cells are spread over the board's four quarters; Assert.Contains tries Drop on each
		// in turn until one succeeds, so each slot's block is placed once.
		var cells = new[] { 22, 72, 27, 77, 0, 50, 5, 55 };
		for (int slot = 0; slot < 3; slot++)
			Assert.Contains(cells, cell => game.Drop(slot, cell));
		screen = game.Show("wait 1");
		Assert.NotEqual(new string('.', 100), screen.Board);
		// Once all three slots have been used, they hold new block ids, again from 0 to 30.
		Assert.All(screen.Slots, id => Assert.InRange(int.Parse(id), 0, 30));
	}

	[Fact]
	public void SettingsOpenByButtonAndEscapeStoreTheMuteAndResumeCloses()
	{
		var folder = Data.Folder(Data.Played());
		using var game = new Launch(folder);
		game.Start();
		Assert.Contains("panelSetting", game.Show("click GameController BtnSetting").Active);
		// Escape toggles the settings panel: the first press closes it and the second opens it
		// again.
		Assert.DoesNotContain("panelSetting", game.Show("key Escape").Active);
		Assert.Contains("panelSetting", game.Show("key Escape").Active);

		var screen = game.Show("toggle _btnMusic", "click panelSetting Resume");
		Assert.DoesNotContain("panelSetting", screen.Active);
		// Muting music also mutes the button sound and is stored as MyMusic 0.
		Assert.True(screen.Printed("sound: button volume 0"));
		Assert.Equal(0, Data.Prefs(folder).GetProperty("MyMusic").GetInt32());
	}

	[Fact]
	public void ReplayPopupStartsANewGameOnOkAndKeepsTheBoardOnCancel()
	{
		var board = Data.Board((row, column) => row == 9 && column < 5);
		// The saved game has five cells of row 9 filled, a score of 30, and blocks 0, 1 and 2 in
		// the slots.
		using var game = new Launch(Data.Folder(Data.Saved(board, 30, 0, 1, 2)));
		game.Show("key X", "wait 1.5");
		Assert.Contains("panelAsk", game.Show("click GameController BtnReplay").Active);
		var screen = game.Show("click panelAsk CancelBtnClicked");
		Assert.DoesNotContain("panelAsk", screen.Active);
		Assert.Equal(board, screen.Board);

		screen = game.Show("click GameController BtnReplay", "click panelAsk OKBtnClicked", "wait 1.5");
		Assert.Equal(new string('.', 100), screen.Board);
		Assert.Equal("0", screen.Text("_txtYOUR"));
	}

	[Fact]
	public void EscapeClosesThePanelsInTurnAndQuitsFromGameOver()
	{
		using var game = new Launch(Data.Folder(Data.Played()));
		game.Start();
		var screen = game.Show("click GameController BtnSetting", "click panelSetting ViewRank", "click GameController BtnReplay");
		Assert.Subset(screen.Active.ToHashSet(), new HashSet<string> { "panelRanking", "panelSetting", "panelAsk" });
		// Escape closes ranking first, then settings, then the replay popup, even though the popup
		// was opened last.
		Assert.Equal(new[] { "panelSetting", "panelAsk" }, game.Show("key Escape").Active.Where(n => n.StartsWith("panel")));
		Assert.Equal(new[] { "panelAsk" }, game.Show("key Escape").Active.Where(n => n.StartsWith("panel")));
		Assert.DoesNotContain(game.Show("key Escape").Active, n => n.StartsWith("panel"));

		Assert.Contains("panelOver", game.Show("key X", "wait 1.5").Active);
		// From the game-over panel, Escape ends the host.
		Assert.True(game.Ends("key Escape"));
	}

	[Fact]
	public void SaveMeClearsOneHalfOfTheBoard()
	{
		var board = Data.Board((row, column) => row != column);
		using var game = new Launch(Data.Folder(Data.Saved(board, 90, 0, -1, -1)));
		game.Show("key X", "wait 1.5");
		// There are four accepted results: the board with its empty diagonal and the top, bottom,
		// left or right half also emptied.
		var halves = new Func<int, int, bool>[] { (r, c) => r < 5, (r, c) => r > 4, (r, c) => c < 5, (r, c) => c > 4 }
			.Select(half => Data.Board((r, c) => r != c && !half(r, c)));
		Assert.Contains(game.Show("click GameController SaveMeSuccessed", "wait 1.5").Board, halves);
	}
}
