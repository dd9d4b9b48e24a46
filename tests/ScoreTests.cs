/*
 * Tests the game's online scores against a local score server from Play.Server, covering hashed
 * sends, the menu list and best score, refetching, and sending the typed name after a lost game.
 */
using UnityEngine;
using Xunit;

public class ScoreTests {
	[Fact]
	public void ScoreHashIsLowerCaseHexMd5() {
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		Assert.Equal("0cc175b9c0f1b6a831c399e269772661", manager.Md5Sum("a"));
	}
	
	// As the game sends a score.
	static void Send(GameManager manager, string name, int score) {
		// Builds the request the game would send; the hash input is name, score and key
		// concatenated without separators.
		new WWW("http://scores.example/sendscore.php?name=" + name + "&score=" + score + "&hash=" + manager.Md5Sum(name + score + "YOUR_SECRET_KEY"));
	}
	
	[Fact]
	public void MenuShowsStoredScoresAndBest() {
		using (Play.Server()) {
			Send(Program.Build(), "Pooh", 120);
			Send(Program.Build(), "Tigger", 80);
			// Console output is captured so the fetch message logged in the menu's first frames
			// can be checked.
			string log = Play.Log(() => Play.Menu());
			Assert.Contains("LeaderBoardsText: Getting HighScores", log);
			Assert.Equal("Pooh 120 \nTigger 80 \n", Play.Text("LeaderBoardsText"));
			Assert.Equal("120", Play.Text("HiScoreText"));
		}
	}
	
	[Fact]
	public void HighScoresSelectionFetchesListAgain() {
		using (Play.Server()) {
			GameManager manager = Play.Menu();
			Send(manager, "Eeyore", 3);
			Program.Command("press right");
			Play.Run(1);
			Assert.Equal("Eeyore 3 \n", Play.Text("LeaderBoardsText"));
		}
	}
	
	[Fact]
	public void GameOverSendsScoreWithPlayerName() {
		using (Play.Server()) {
			GameManager manager = Play.Menu();
			Program.Command("type Piglet");
			Program.Command("button OK");
			Program.Command("press return");
			Play.Run(5);
			Play.Touch(Play.Pooled("CoinPool", "coin"));
			// The score of 1 comes from the one coin touched; Lose sets health to 1 and touches an
			// enemy.
			Play.Lose(manager.gameMaster);
			Play.Run(1);
			Assert.Equal("Sent!", manager.scoreSendStatus);
			Assert.Equal("Piglet 1 \n", Play.Text("LeaderBoardsText"));
		}
	}
	
	[Fact]
	public void WithoutServerOrScoresGameGoesOn() {
		// With no server running the request fails, so the error is logged and the loading text
		// stays.
		Assert.Contains("HS Error", Play.Log(() => Play.Menu()));
		Assert.Equal("Getting HighScores\nfrom internet...", Play.Text("LeaderBoardsText"));
		using (Play.Server()) {
			Play.Menu();
			// An empty reply leaves the list blank, and return still starts a game.
			Assert.Equal("", Play.Text("LeaderBoardsText"));
			Program.Command("press return");
			Assert.NotNull(GameObject.Find("character"));
		}
	}
}
