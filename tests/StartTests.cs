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
}
