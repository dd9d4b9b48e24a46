using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	[Fact]
	public void StartShowsMenuAndNameDialogWithGameHidden() {
		GameManager manager = Play.Menu();
		Assert.NotNull(GameObject.Find("nameInput(Clone)"));
		Assert.NotNull(GameObject.Find("uibee"));
		Assert.False(manager.gameMaster.gameObject.active);
		Assert.Null(GameObject.Find("character"));
		AudioSource music = GameObject.Find("menuMusicPlayer").audio;
		Assert.True(music.isPlaying);
		Assert.Same(manager.menuMusic, music.clip);
	}
	
	[Fact]
	public void NameEntrySetsPlayerNameAndStartsIntro() {
		GameManager manager = Play.Menu();
		Program.Command("type Bartholomew Bear");
		Program.Command("button OK");
		Assert.Null(GameObject.Find("nameInput(Clone)"));
		Assert.Equal("Bartholome", manager.menuMaster.playerName);
		Play.Run(320);
		Assert.Equal(1, manager.menuMaster.GetComponentInChildren<intro_animation>().frame);
		Assert.Equal("bear2", GameObject.Find("bear").renderer.material.mainTexture.name);
	}
	
	[Fact]
	public void MenuNameFieldChangesPlayerName() {
		GameManager manager = Play.Menu();
		Program.Command("button OK");
		Play.Run(1);
		Program.Command("type Winnie");
		Assert.Equal("Winnie", manager.menuMaster.playerName);
	}
	
	[Fact]
	public void ArrowsMoveCursorWithWrapAndReturnRunsSelection() {
		GameManager manager = Play.Menu();
		mainMenu menu = manager.menuMaster;
		int[] expected = { 2, 0, 2, 1, 0, 2 };
		string[] keys = { "right", "right", "left", "left", "left", "left" };
		for (int i = 0; i < keys.Length; i++) {
			Program.Command("press " + keys[i]);
			Assert.Equal(expected[i], menu.activeSelection);
		}
		Assert.Equal(-30, menu.cursor.targetX);
		Program.Command("press right");
		Program.Command("press right");
		Program.Command("press return");
		Assert.True(manager.gameMaster.gameObject.active);
	}
	
	[Fact]
	public void ClickingButtonMovesCursorChangesTextureAndRunsAction() {
		GameManager manager = Play.Menu();
		Program.Command("click button0");
		Assert.Equal(0, manager.menuMaster.activeSelection);
		Assert.Equal(30, manager.menuMaster.cursor.targetX);
		Assert.Equal("hover", GameObject.Find("button0").renderer.material.mainTexture.name);
		Program.Command("click button3");
		Assert.Equal(1, manager.menuMaster.activeSelection);
		// The scores are fetched on hover and once more by the click's action.
		string log = Play.Log(() => { Program.Command("click button2"); Play.Run(1); });
		Assert.Equal(2, log.Split("HS Error").Length - 1);
		Program.Command("click button1");
		Assert.True(manager.gameMaster.gameObject.active);
	}
	
	[Fact]
	public void MuteSilencesMusicAndSoundsUntilClickedAgain() {
		Play.Menu();
		AudioSource menuMusic = GameObject.Find("menuMusicPlayer").audio, gameMusic = GameObject.Find("gameMusicPlayer").audio;
		Program.Command("click mute");
		Assert.Equal(0, menuMusic.volume);
		Assert.Equal(0, gameMusic.volume);
		Assert.Equal("muted", GameObject.Find("mute").renderer.material.mainTexture.name);
		Program.Command("click mute");
		Assert.Equal(1, menuMusic.volume);
		Assert.Equal(1, gameMusic.volume);
		Program.Command("click mute");
		Program.Command("press return");
		Play.Run(5);
		AudioSource.lastClipAtPoint = null;
		Program.Command("press jump");
		Play.Touch(Play.Pooled("CoinPool", "coin"));
		Play.Touch(Play.Pooled("ShapePool", "vihollinen"));
		Assert.Null(AudioSource.lastClipAtPoint);
	}
	
	[Fact]
	public void StartedGameSpawnsAndScrolls() {
		GameManager manager = Play.Menu();
		GameObject strip = manager.gameMaster.transform.FindChild("groundStrip").gameObject;
		Program.Command("press return");
		Assert.Null(GameObject.Find("uibee"));
		Assert.True(GameObject.Find("gameMusicPlayer").audio.isPlaying);
		Assert.False(GameObject.Find("menuMusicPlayer").audio.isPlaying);
		GameObject character = GameObject.Find("character");
		// Out of the way of what comes, so that nothing is collected or hit.
		character.transform.position = new Vector3(0, 0, 50);
		Play.Run(660);
		Transform spawned = GameObject.Find("ActiveObjects").transform;
		string[] tags = Enumerable.Range(0, spawned.childCount).Select(i => spawned.GetChild(i).gameObject.tag).ToArray();
		Assert.Contains("coin", tags);
		Assert.Contains("honey", tags);
		Assert.Contains("background", tags);
		Assert.True(tags.Contains("vihollinen") || tags.Contains("shape"));
		Transform honey = GameObject.Find("honeycomb(Clone)").transform;
		float x = honey.position.x;
		Play.Run(1);
		Assert.True(honey.position.x < x);
		Assert.False(strip);
		Assert.True(Host.objects.Count(g => g.GetComponent<Ground>() != null) >= 2);
		Assert.Equal(50, GameObject.Find("shadow").transform.position.z);
	}
	
	[Fact]
	public void JumpAndDoubleJumpRiseAndFallBackToTheFloor() {
		Play.Game();
		GameObject character = GameObject.Find("character");
		hahmo1 bear = character.GetComponent<hahmo1>();
		Animation animation = GameObject.Find("visibleMesh").GetComponent<Animation>();
		Assert.True(bear.onGround);
		Program.Command("press jump");
		Assert.Equal("jump", AudioSource.lastClipAtPoint.name);
		Assert.Equal(2, GameObject.Find("PoofPool").transform.childCount);
		Play.Run(10);
		Assert.False(bear.onGround);
		Assert.True(character.transform.position.y > 0);
		float rising = character.rigidbody.velocity.y;
		Program.Command("press jump");
		Assert.Equal("doubleJump", animation.playing);
		Assert.True(character.rigidbody.velocity.y > rising);
		while (character.rigidbody.velocity.y > 0) Play.Run(1);
		Play.Touch(Play.Pooled("ShapePool", "shape"));
		Assert.True(bear.onGround);
		Play.Run(200);
		Assert.Equal(0, character.transform.position.y);
		Assert.True(bear.onGround);
		Assert.Equal("idle", animation.playing);
	}
	
	[Fact]
	public void CoinScoresTimesMultiplierAndGoesBackToItsPool() {
		master game = Play.Game();
		GameObject coin = Play.Touch(Play.Pooled("CoinPool", "coin"));
		Assert.Equal("1", Play.Text("scorez"));
		Assert.Equal("collect", AudioSource.lastClipAtPoint.name);
		Assert.Same(GameObject.Find("CoinPool").transform, coin.transform.parent);
		Assert.False(coin.active);
		game.SpeedUp(2);
		Play.Touch(Play.Pooled("CoinPool", "coin"));
		Assert.Equal("3", Play.Text("scorez"));
	}
	
	[Fact]
	public void HoneycombRaisesScoreSpeedAndMultiplier() {
		master game = Play.Game();
		GameObject honey = Play.Touch((GameObject)Object.Instantiate(game.honey[0]));
		Assert.False(honey);
		Assert.Equal("1", Play.Text("scorez"));
		Assert.Equal(3, game.speed);
		Assert.Equal("x2", Play.Multiplier());
		// One that scrolls past goes too, rather than into the coin pool.
		GameObject missed = (GameObject)Object.Instantiate(game.honey[0], new Vector3(-39, 30, 0), Quaternion.identity);
		Play.Run(5);
		Assert.False(missed);
	}
	
	[Fact]
	public void ExtraLifeAfterFourSpeedUpsThenEveryFifthNeverAboveFive() {
		master game = Play.Game();
		for (int i = 0; i < 3; i++) game.SpeedUp(2);
		Assert.Equal(3, game.health);
		game.SpeedUp(2);
		Assert.Equal(4, game.health);
		Assert.Equal("oneUp", AudioSource.lastClipAtPoint.name);
		Assert.Equal(0, GameObject.Find("SparklePool").transform.childCount);
		Assert.Equal(new Color(0, 1, 0, 1), GameObject.Find("bear_rig_Ass").renderer.material.color);
		for (int i = 0; i < 4; i++) game.SpeedUp(2);
		Assert.Equal(4, game.health);
		game.SpeedUp(2);
		Assert.Equal(5, game.health);
		for (int i = 0; i < 5; i++) game.SpeedUp(2);
		Assert.Equal(5, game.health);
		Assert.Equal("5", GameObject.Find("health").renderer.material.mainTexture.name);
	}
	
	[Fact]
	public void EnemyCostsHealthSpeedAndHalfTheMultiplierThenRecoveryBlocksHits() {
		master game = Play.Game();
		game.SpeedUp(2);
		game.SpeedUp(2);
		GameObject enemy = Play.Touch(Play.Pooled("ShapePool", "vihollinen"));
		Assert.Equal(2, game.health);
		Assert.Equal("2", GameObject.Find("health").renderer.material.mainTexture.name);
		Assert.Equal("hit", AudioSource.lastClipAtPoint.name);
		Assert.Equal(3, game.speed);
		Assert.Equal("x2", Play.Multiplier());
		Assert.Equal(Color.red, Host.objects.FindLast(g => g.name == "multiplier(Clone)").renderer.material.color);
		Assert.True(GameObject.Find("bear_rig_Ass").renderer.material.color.g < 0.1f);
		Play.Touch(Play.Pooled("ShapePool", "vihollinen"));
		Assert.Equal(2, game.health);
		Play.Run(130);
		Play.Touch(enemy);
		Assert.Equal(1, game.health);
	}
	
	[Fact]
	public void SlowingDownHalvesMultiplierRoundingUpAndKeepsSpeedAboveZero() {
		master game = Play.Game();
		game.SpeedUp(-2);
		Assert.Equal(1, game.speed);
		Assert.Equal("x1", Play.Multiplier());
		for (int i = 0; i < 4; i++) game.SpeedUp(2);
		game.SpeedUp(-2);
		Assert.Equal(7, game.speed);
		Assert.Equal("x3", Play.Multiplier());
		game.SpeedUp(-6);
		Assert.Equal(1, game.speed);
		Assert.Equal("x2", Play.Multiplier());
	}
	
	[Fact]
	public void LastHealthLostEndsGameAndShowsScoreInMenu() {
		master game = Play.Game();
		Play.Run(95);
		Play.Touch(Play.Pooled("CoinPool", "coin"));
		Play.Lose(game);
		Assert.False(game.gameOn);
		Assert.Null(GameObject.Find("character"));
		Assert.NotNull(GameObject.Find("dead"));
		Assert.Null(GameObject.Find("intro"));
		Assert.Equal("1", Play.Text("ScoreText"));
		Assert.True(GameObject.Find("menuMusicPlayer").audio.isPlaying);
		Assert.False(GameObject.Find("gameMusicPlayer").audio.isPlaying);
		Assert.Equal(20, game.coinPool.transform.childCount);
		Play.Run(130);
		Assert.Equal(0, GameObject.Find("ActiveObjects").transform.childCount);
	}
	
	[Fact]
	public void PlayingAgainFlushesPoolsAndStartsFresh() {
		master game = Play.Game();
		Play.Touch(Play.Pooled("CoinPool", "coin"));
		game.SpeedUp(2);
		Play.Lose(game);
		Program.Command("press return");
		Assert.True(game.gameOn);
		Assert.Equal(3, game.health);
		Assert.Equal(1, game.speed);
		Assert.Equal("0", Play.Text("scorez"));
		Assert.Null(GameObject.Find("coin(Clone)"));
		Assert.Null(GameObject.Find("enemy(Clone)"));
	}
	
	[Fact]
	public void EscapeQuits() {
		Play.Menu();
		Program.Command("press escape");
		Assert.True(Host.quit);
	}
	
	[Fact]
	public void EarlierControllerJumpsTwiceFromTheGround() {
		Host.Reset();
		GameObject body = new GameObject("body");
		body.AddComponent<Rigidbody>();
		hahmo controller = body.AddComponent<hahmo>();
		GameObject mesh = new GameObject("visibleMesh");
		mesh.transform.parent = body.transform;
		Animation animation = mesh.AddComponent<Animation>();
		Host.Frame();
		Collision floor = new Collision(new GameObject("floor") { tag = "ground" });
		body.SendMessage("OnCollisionEnter", floor);
		body.SendMessage("OnCollisionStay", floor);
		Assert.True(controller.firstJump);
		Input.Hold("Jump", true);
		Host.Frame();
		Assert.Equal(90, body.rigidbody.velocity.y);
		Assert.Equal("jump", animation.playing);
		Input.Hold("Jump", false);
		Host.Frame();
		Input.Hold("Jump", true);
		Host.Frame();
		Assert.False(controller.secondJump);
		Assert.Equal("doubleJump", animation.playing);
	}
	
	[Fact]
	public void TestScriptLogsOnStart() {
		Host.Reset();
		new GameObject("test").AddComponent<testcode>();
		Assert.Contains("ITS WORKING, ITS WORKING!", Play.Log(Host.Frame));
	}
}
