using System.Collections.Generic;
using System.IO;
using Xunit;

public class StartTests {
	[Fact]
	public void SplashOpensGameWithDealtRackAndScores() {
		string output = new Play().Run("wait 5; gui; board");
		Assert.Contains("Movie: MyVideoTexture", output);
		Assert.Contains("Label \"Your turn Player 1\"", output);
		Assert.Contains("Label \"Player 1: 0\"", output);
		Assert.Contains("Label \"Computer: 0\"", output);
		Assert.Matches(@"Player 1:( r\d=[A-Z?]\d+){7}", output);
	}

	// A new major version is published: the Splash offers its download page, opened by a browser that writes much on its error stream.
	[Fact]
	public void SplashOpensTheDownloadPageOfANewMajorVersion() {
		Play play = new Play();
		// The server reports major version 8, which the Splash offers to download.
		play.Serve(new Dictionary<string, string> { { "http://www.vendor.example/Skript/downloads/mayorversion.txt", "8" } });
		// The script writes 200000 bytes to its error stream before it returns.
		play.Browser("head -c 200000 /dev/zero >&2\n");
		string output = play.Run("wait 2; click Download New Version; wait 2; gui");
		Assert.Equal("http://www.vendor.example/Skript/downloads/Linux/Skript.zip\n", File.ReadAllText(Path.Combine(play.Folder, "opened")));
		// After the download click, the game still opens.
		Assert.Contains("Label \"Your turn Player 1\"", output);
	}
}
