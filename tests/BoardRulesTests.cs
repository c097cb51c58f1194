using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// CBoard.PlacedTilesCase on the English tile set and a small dictionary, placing tiles as GameManager does.
[Collection("engine")]
public class BoardRulesTests {
	/// <summary>
	/// Each letter is followed by its value and a space, with the trailing space included. Lay
	/// reads from after the letter up to the next space, so "k" gives 5. A letter missing from the
	/// list throws FormatException.
	/// </summary>
	const string Values = "a1 b3 c3 e1 i1 k5 n1 o1 r1 t1 ?0 ";
	readonly WordManager words = new WordManager();
	readonly CBoard board = new GameObject("Board").AddComponent<CBoard>();
	readonly CPlayer player = new GameObject("Player").AddComponent<CPlayer>();
	readonly CTile[] placed = new CTile[GameConfig.maxTilesInRack + 1];

	public BoardRulesTests() {
		TextAssets.alfen = new TextAsset("alfen.xml", File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Data", "alfen.xml")));
		// The dictionary has one word per line.
		TextAssets.dicen = new TextAsset("dicen.txt", Encoding.UTF8.GetBytes("rob\nrobe\nbe\non\nbakno\ncabinet"));
		IEnumerator reading = words.ReadDictionary("en");
		// Drives the reading coroutine to its end without frames.
		while (reading.MoveNext()) { }
		player.CreatePlayerRack(GameConfig.maxTilesInRack);
		Engine.Frame();
	}

	// Lays a word's tiles from (c, r) across or down ("." skips a cell), as the player drags them.
	void Lay(string letters, int c, int r, bool down) {
		for (int i = 0; i < letters.Length; i++) {
			if (letters[i] == '.') continue;
			GameObject tile = new GameObject("Tile");
			new GameObject("letter").AddComponent<TextMesh>().transform.parent = tile.transform;
			CTile t = tile.AddComponent<CTile>();
			int at = Values.IndexOf(letters[i]) + 1;
			t.SetValues(letters[i], int.Parse(Values.Substring(at, Values.IndexOf(' ', at) - at)));
			t.IsActiveToDrag = true;
			// Rows fall as r drops, because r = 7 is the top row.
			board.SetTileOnBoard(tile, down ? new Vector2(c, r - i) : new Vector2(c + i, r), placed, player);
		}
	}

	// Checks the laid tiles, then ends the turn as GameManager does.
	int Check() {
		int result = board.PlacedTilesCase(placed, player, words);
		// Only an accepted play (result 0) is kept and ends the first turn. A refusal still clears
		// the laid tiles.
		if (result == 0) {
			board.AddTilesToBoard();
			board.IsFirstTurn = false;
		}
		board.ClearTempTiles();
		Array.Clear(placed);
		player.TilesPlacedCount = 0;
		return result;
	}

	int Play(string letters, int c, int r, bool down) {
		Lay(letters, c, r, down);
		return Check();
	}

	[Fact]
	public void FirstWordScoresLetterAndWordMultipliersAndTheSecretWord() {
		Assert.Equal(0, Play("bakno", -4, 0, false));
		// B's 3 is doubled, the word 14 is doubled to 28, and the secret word adds 20, giving 48.
		Assert.Equal((3 * 2 + 1 + 5 + 1 + 1) * 2 + 20, player.Score);
	}

	[Fact]
	public void AllSevenTilesEarnFifty() {
		Assert.Equal(0, Play("cabinet", -3, 0, false));
		// 13 doubled is 26, plus 50 for the whole rack, giving 76.
		Assert.Equal((3 + 1 + 3 + 1 + 1 + 1 + 1) * 2 + 50, player.Score);
	}

	[Fact]
	public void LaterWordsScoreTheBoardTilesTheyUseAndTheirCrossWords() {
		Play("rob", -1, 0, false);
		Assert.Equal(0, Play("e", 1, -1, true));
		// ROB scored (1 + 1 + 3) * 2 = 10. The "be" under B adds 3 + 1 * 2 = 5.
		Assert.Equal(10 + 3 + 1 * 2, player.Score);
		Assert.Equal(0, Play("be", 2, 1, true));
		// Laid down at 2, the letters make "be" (4) and extend the row to "robe" (6).
		Assert.Equal(15 + (3 + 1) + (1 + 1 + 3 + 1), player.Score);
	}

	[Fact]
	public void BlankTileTakesTheLetterThatMakesAWord() {
		Assert.Equal(0, Play("r?b", -1, 0, false));
		Assert.Equal('o', board.GetTileAt(Vector2.zero).Letter);
		Assert.Equal((1 + 0 + 3) * 2, player.Score);
	}

	// Each lay is "letters c r" across, or "letters c r down"; "rob" over the centre is played first for cases 4 and 5.
	// A refused blank is a blank again.
	[Theory]
	[InlineData(1, "ro -1 0", "b 1 1")]
	[InlineData(1, "e 1 1", "be 0 1 down")]
	[InlineData(2, "r.b -1 0")]
	[InlineData(2, "e 3 0", "rob -1 0")]
	[InlineData(3, "rob 1 1")]
	[InlineData(4, "?e 3 3")]
	[InlineData(5, "on 2 1 down")]
	[InlineData(6, "bor -1 0")]
	public void RefusedPlacementsSayWhyAndScoreNothing(int expected, params string[] lays) {
		if (expected is 4 or 5) Play("rob", -1, 0, false);
		int score = player.Score;
		foreach (string lay in lays) {
			string[] parts = lay.Split(' ');
			Lay(parts[0], int.Parse(parts[1]), int.Parse(parts[2]), parts.Length > 3);
		}
		// The blanks are collected before Check empties placed.
		CTile[] laid = Array.FindAll(placed, tile => tile != null && tile.Value == 0);
		Assert.Equal(expected, Check());
		Assert.Equal(score, player.Score);
		Assert.All(laid, blank => Assert.Equal('?', blank.Letter));
	}
}
