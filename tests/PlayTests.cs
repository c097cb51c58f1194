using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// A game played through the console player. Seed 1 deals Player 1: E B J R O I I.
public class PlayTests {
	/// <summary>
	/// From E B J R O I I, slots r3, r4 and r1 spell ROB across the centre: (1 + 1 + 3) * 2 = 10.
	/// </summary>
	const string Rob = "wait 5; drag r3 -1,0; drag r4 0,0; drag r1 1,0; key Return";

	static int Score(string output, string name) {
		// Takes the last match, the score printed most recently.
		return int.Parse(Regex.Matches(output, "Label \"" + name + ": (\\d+)\"").Last().Groups[1].Value);
	}

	[Fact]
	public void WordOverTheCentreScoresAndTheComputerAnswers() {
		string output = new Play().Run(Rob + "; gui; board");
		Assert.Equal(10, Score(output, "Player 1"));
		Assert.True(Score(output, "Computer") > 0);
		Assert.Contains("Your turn Player 1\\nYour turn Computer\\nYour turn Player 1", output);
		// Capitals mean the tiles are now kept on the board.
		Assert.Matches(@"\n  0 .* R O B ", output);
	}

	[Fact]
	public void RefusedWordSaysWhyAndGoesBackToTheRack() {
		string output = new Play().Run("wait 5; drag r0 -1,0; drag r1 0,0; drag r2 1,0; key Return; gui; board");
		Assert.Contains("Your turn Player 1\\nWord not found\"", output);
		Assert.Contains("\n  0  . . . . . . . . . . . . . . .\n", output);
		// Refused tiles return to their own slots.
		Assert.Contains("Player 1: r0=E1 r1=B3 r2=J8", output);
	}

	[Fact]
	public void RackIsRearrangedByDraggingAndRightClickOrEscapeTakeTilesBack() {
		// at the end, a click on the computer's first tile, on its rack beside the screen, which is not the player's to take
		string output = new Play().Run("wait 5; drag r0 r3; board; drag r3 -1,0; drag r4 0,0; rclick 0,0; board; key Escape; board; tap 24,-9; gui");
		string[] rows = output.Split('\n').Where(line => line.StartsWith("  0 ")).ToArray();
		// Moving E from r0 to r3 shifts B, J and R one slot left.
		Assert.Contains("Player 1: r0=B3 r1=J8 r2=R1 r3=E1", output);
		// The second board shows E laid this turn, with O already taken back by the right click.
		// The third board is empty after Escape.
		Assert.Equal("  0  . . . . . . e . . . . . . . .", rows[1]);
		Assert.Equal("  0  . . . . . . . . . . . . . . .", rows[2]);
		Assert.DoesNotContain("Place tiles inside the board", output);
	}

	[Fact]
	public void ExchangeSwapsTheTappedTilesAndEndsTheTurn() {
		string output = new Play().Run("wait 5; key X; gui; tap r0; tap r2; key Return; board; gui");
		Assert.Contains("Button \"End Turn\"", output);
		// Only the tapped slots r0 and r2 change letters.
		Assert.Matches(@"Player 1: r0=[^E]\d+ r1=B3 r2=[^J]\d+ r3=R1 r4=O1 r5=I1 r6=I1", output);
		Assert.Contains("Your turn Player 1\\nYour turn Computer\\nYour turn Player 1", output);
	}

	[Fact]
	public void GameEndsWhenEveryoneHasPassedTwiceAndRacksAreDeducted() {
		string jib = "drag r2 -1,0; drag r5 0,0; drag r1 1,0; key Return";
		// The same settings clicks as the resumed-game test, which make the second player a
		// person, so both passes are typed.
		string output = new Play().Run("wait 5; click Settings; click 30; click Game; wait 2; " + jib + "; key P; key P; key P; board; key P; gui");
		// These are the seven rack entries printed by the final board.
		int rack = Regex.Matches(output, @"r\d=[A-Z?](\d+)").TakeLast(7).Sum(m => int.Parse(m.Groups[1].Value));
		// JIB over the centre scores (8 + 1 + 3) * 2 = 24, less the tiles left in the rack.
		Assert.Equal(24 - rack, Score(output, "Player 1"));
		Assert.Equal(0, Score(output, "Computer"));
		Assert.Contains("Player 1 wins!", output);
		Assert.DoesNotContain("Button \"Pass Turn\"", output.Substring(output.LastIndexOf("Player 1 wins!")));
	}

	[Fact]
	public void AssistedMovePlaysForThePlayer() {
		// the first help comes with the E already on the board: it plays with the other tiles, and is refused
		string output = new Play().Run("wait 5; drag r0 0,0; click Assisted Move; click Assisted Move; gui");
		Assert.True(Score(output, "Player 1") > 0);
		Assert.Contains("Your turn Player 1\\nWord not found\\nYour turn Computer", output);
	}

	[Fact]
	public void GameIsSavedAtQuitResumedAtTheNextStartAndNewGameStartsOver() {
		Play play = new Play();
		string before = play.Run(Rob + "; board; gui; quit");
		string after = play.Run("wait 6; board; gui; click New Game; wait 3; board; gui");
		// The board text runs from row 7 up to the rack line.
		string board = before.Substring(before.IndexOf("  7 "), before.IndexOf("\nPlayer 1: r") - before.IndexOf("  7 "));
		Assert.StartsWith(board, after.Substring(after.IndexOf("  7 ")));
		// Before New Game, the resumed score of 10 shows; after it, the score is 0.
		Assert.Equal(10, Score(after.Substring(0, after.IndexOf("New Game")), "Player 1"));
		Assert.Equal(0, Score(after, "Player 1"));
		Assert.EndsWith("  0  . . . . . . . . . . . . . . .", after.Substring(0, after.LastIndexOf("\n -1 ")));
	}

	// Two players at one machine (the second keeps the name "Computer"): after ROB it is the second player's turn,
	// and after a new start the second player lays B and W from their own rack: "bow", 3 + 1 + 4.
	[Fact]
	public void ResumedGameGoesOnWithThePlayerWhoseTurnWasSaved() {
		Play play = new Play();
		play.Run("wait 5; click Settings; click 30; click Game; " + Rob);
		string output = play.Run("wait 6; drag r3 0,1; drag r0 0,-1; key Return; gui");
		Assert.Contains("Label \"Your turn Computer\\nYour turn Player 1\"", output);
		Assert.Equal(8, Score(output, "Computer"));
		Assert.Equal(10, Score(output, "Player 1"));
	}

	[Fact]
	public void TrialStopsPlayAfterTenTurnsAndOpensAbout() {
		string output = new Play().Run("wait 5; key P; key P; key P; key P; gui; key P; gui");
		// Each gui listing starts with item 1 on a new line, so this is the last listing.
		string last = output.Substring(output.LastIndexOf("\n1 "));
		Assert.Contains("Button \"Pass Turn\"", output);
		Assert.Contains("Label \"Key Code\"", last);
		Assert.DoesNotContain("Pass Turn", last);
	}
}
