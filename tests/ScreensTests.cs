/*
 * Each test runs the console player through a Play with its own folder and checks what the player
 * printed: a gui listing numbers its controls from 1, so "\n1 " marks where one listing starts.
 * Play.Prefs seeds preferences before a run, Play.Browser puts a recording xdg-open on the PATH,
 * and Play.Serve answers web requests through a proxy. A second Run on the same Play sees the
 * preferences and home folder the first left.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The screens beside the board, through the console player; preferences are written as the game writes them.
public class ScreensTests {
	// where the game keeps its songs on Linux, in the home folder
	const string Songs = "Library/Application Support/quabeTix Games/Skript/Songs";

	/// <summary>
	/// Gives the last gui listing and everything printed after it.
	/// </summary>
	static string Last(string output) {
		return output.Substring(output.LastIndexOf("\n1 "));
	}

	[Fact]
	public void AboutChecksTheFieldsThenTheKeyAndVerifiesOnlyOnline() {
		// "click 7" and "click 9" press the seventh and ninth controls of the last listing; "type"
		// then gives that frame's input.
		string output = new Play().Run("wait 5; click About; click 7; type someone@mail.example; click 9; type ABC; click Unlock; gui; "
			+ "click 9; type DEFGHIJKLMNOPQRSTUVWXYZ0123456789; click Unlock; gui; click Verify; gui");
		// Skip(1) drops the text before the first listing, so listings[0] is the first gui output.
		string[] listings = Regex.Split(output, "\n1 ").Skip(1).ToArray();
		// The listings follow the short key, then the full key, then Verify.
		Assert.Contains("Please fill in each field with a valid email address and key code.", listings[0]);
		Assert.Contains("Invalid Email or Key Code.", listings[1]);
		Assert.Contains("You need to be connected to the Internet to verify your purchase.", listings[2]);
		Assert.DoesNotContain("Thank you", output);
	}

	[Fact]
	public void AboutLinksAndBuyNowOpenTheBrowser() {
		Play play = new Play();
		// Every address the game opens is appended as a line to "opened".
		play.Browser();
		play.Run("wait 5; click About; click Website; click Email; click Blog; click Buy Now");
		// Assert.Equal on arrays also checks that the order matches the order of the clicks.
		Assert.Equal(new[] { "http://www.quabetix.example/", "mailto:info@quabetix.example?subject=Skript", "http://www.quabetix.example/Blog/index.html",
			"https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=PAYPAL_BUTTON_ID" }, File.ReadAllLines(Path.Combine(play.Folder, "opened")));
	}

	[Fact]
	public void InstructionsShowTheLanguageOfTheSettingsOrOfTheFlagClicked() {
		string output = new Play().Run("wait 5; click Settings; click French; click Instructions; gui; click German flag; gui");
		string[] listings = Regex.Split(output, "\n1 ").Skip(1).ToArray();
		Assert.Contains("Label \"L'objectif de Skript", listings[0]);
		// Flag cells are 60 wide from x = 460, so French, second in the order, sits at 520.
		Assert.Contains("SelectionGrid \"French flag\" (520,740 60x60) selected", listings[0]);
		Assert.Contains("Label \"Das Ziel von Skript", listings[1]);
	}

	[Fact]
	public void SettingsShapeTheNextGameAndStayAfterQuit() {
		Play play = new Play();
		// Changing language and players clears the saved game; "click 46", Backspace and "X" turn
		// "Player 1" into "Player X".
		string game = play.Run("wait 5; click Settings; click Japanese; click 28; click 30; click Medium; click 46; key Backspace; type X; click Game; gui; board");
		string settings = play.Run("wait 5; board; click Settings; gui; click Instructions; gui");
		Assert.Contains("Label \"Player X: 0\"", game);
		Assert.Contains("Label \"Player 4: 0\"", game);
		Assert.True(RackFromTileSet(game, "jp"));
		Assert.True(RackFromTileSet(settings, "jp"));
		// A settings row draws choice n at x = 400 + 120n, y = 80 + 50 × row, so Japanese, choice
		// 4 of row 2, is at 880,180.
		foreach (string chosen in new[] { "Japanese\" (880,180 120x40)", "4\" (520,230 120x40)", "Off\" (400,280 120x40)", "Medium\" (520,330 120x40)" })
			Assert.Contains(chosen + " selected", settings);
		Assert.Contains("TextField \"Player X\"", settings);
		// the instructions have no Japanese: they open in English
		Assert.Contains("SelectionGrid \"English flag\" (460,740 60x60) selected", settings);
	}

	// Each tile of the current rack is a letter of the language's tile set, with its value.
	static bool RackFromTileSet(string output, string language) {
		string tiles = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", "alf" + language + ".xml"));
		// Only a full rack passes, since an empty slot prints "-" and leaves fewer than seven
		// matches.
		MatchCollection rack = Regex.Matches(output.Substring(output.LastIndexOf(": r0=") - 10), @"r\d=(.)(\d+)");
		// Each tile must be in the file with its printed value, so "B3" needs letter="b" …
		// value="3"; Regex.Escape covers the blank "?".
		return rack.Count == 7 && rack.All(tile => tiles.Contains("letter=\"" + tile.Groups[1].Value.ToLowerInvariant() + "\" count=\"", System.StringComparison.Ordinal)
			&& Regex.IsMatch(tiles, "letter=\"" + Regex.Escape(tile.Groups[1].Value.ToLowerInvariant()) + "\" count=\"\\d+\" value=\"" + tile.Groups[2].Value + "\""));
	}

	[Theory]
	[InlineData("en")]
	[InlineData("fr")]
	[InlineData("de")]
	[InlineData("it")]
	[InlineData("jp")]
	[InlineData("pt")]
	[InlineData("es")]
	public void EachLanguageDealsFromItsOwnTileSet(string language) {
		Play play = new Play();
		// No Settings click: the language comes from the preferences file alone.
		play.Prefs("Language\t" + language + "\n");
		Assert.True(RackFromTileSet(play.Run("wait 6; board"), language));
	}

	[Fact]
	public void MusicPlaysSongsSavedBeforeWhenOfflineAtTheMusicVolume() {
		Play play = new Play();
		// Play makes its folder HOME, so the songs lie under it.
		string songs = Path.Combine(play.Folder, Songs);
		Directory.CreateDirectory(songs);
		File.WriteAllText(Path.Combine(songs, "songs.txt"), "Morning,Band,20\nEvening,Band,30\nNight,Band,25");
		foreach (string song in new[] { "Morning", "Evening" })
			File.WriteAllBytes(Path.Combine(songs, song + ".ogg"), System.Text.Encoding.ASCII.GetBytes("OggS " + song).Select(b => (byte)~b).ToArray());
		play.Prefs("VolumeBG\t0.5\n");
		// Night was never saved: after Morning and Evening, the two play again
		string output = play.Run("wait 70");
		// With lengths 20 and 30 listed, 70 seconds give Morning, Evening, then Morning again:
		// three plays.
		Assert.Equal(3, Regex.Matches(output, "Sound: BackgroundMusic plays Temp.ogg at volume 0.5").Count);
		Assert.False(File.Exists(Path.Combine(songs, "Temp.ogg")));
	}

	// The list ends with a new line: its last line is empty and is no song.
	[Fact]
	public void MusicFromTheServerIsSavedAndPlaysOn() {
		Play play = new Play();
		play.Serve(new Dictionary<string, string> { { "http://www.baknogames.example/audio/skripturl.txt", "http://www.baknogames.example/audio/" },
			{ "http://www.baknogames.example/audio/skriptsongs.txt", "Morning,Band,10\n" }, { "http://www.baknogames.example/audio/Morning.ogg", "OggS Morning" } });
		play.Prefs("VolumeBG\t0.5\n");
		string output = play.Run("wait 40");
		string songs = Path.Combine(play.Folder, Songs);
		Assert.Contains("Sound: BackgroundMusic plays Morning.ogg at volume 0.5", output);
		Assert.Contains("Sound: BackgroundMusic plays Temp.ogg at volume 0.5", output);
		// The downloaded song is saved with every byte inverted, as the offline test's files are.
		Assert.Equal(System.Text.Encoding.ASCII.GetBytes("OggS Morning").Select(b => (byte)~b), File.ReadAllBytes(Path.Combine(songs, "Morning.ogg")));
	}

	[Fact]
	public void WithoutScrollingEachMessageGoesAfterThreeSeconds() {
		Play play = new Play();
		// A Scroll value of 0 turns scrolling off.
		play.Prefs("Scroll\t0\n");
		string output = play.Run("wait 5; gui; wait 3; gui");
		// The earlier listing still shows the message, and the last one, three seconds on, shows
		// an empty label.
		Assert.Contains("Label \"Your turn Player 1\"", output.Substring(0, output.LastIndexOf("\n1 ")));
		Assert.Contains("Label \"\"", Last(output));
	}
}
