// The engine's part for the game, in place of a scene: builds in code the objects that the scripts look
// up (blank placeholder art, silent clips), runs the frames through the engine stand-in, reports the
// character's contacts as the physics engine would, and takes the player's input as typed commands.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program {
	static readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
	static HashSet<GameObject> touching = new HashSet<GameObject>();
	static GameObject floor;
	
	public static void Main() {
		Build();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) Command(line);
	}
	
	// The GameManager with its prefabs, the parent of all that is spawned, and the floor.
	public static GameManager Build() {
		Host.Reset();
		shown.Clear();
		GameManager manager = Make("GameManager", null).AddComponent<GameManager>();
		Make("ActiveObjects", null);
		floor = Make("floor", null);
		floor.tag = "ground";
		manager.menuMusic = Clip("menuMusic");
		manager.gameMusic = Clip("gameMusic");
		manager.menu = Menu();
		manager.game = Game();
		manager.nameInputObject = Prefab<nameInput>("nameInput", "Untagged", 1).gameObject;
		Host.contacts = Contacts;
		return manager;
	}
	
	static GameObject Menu() {
		GameObject menu = Make("menu", null);
		menu.AddComponent<mainMenu>();
		uibee cursor = Make("uibee", menu).AddComponent<uibee>();
		Make("LeaderBoardsText", menu).AddComponent<TextMesh>();
		Make("HiScoreText", menu).AddComponent<TextMesh>();
		cursor.dead = Make("dead", menu);
		Make("ScoreText", cursor.dead).AddComponent<TextMesh>();
		cursor.intro = Make("intro", menu);
		intro_animation intro = cursor.intro.AddComponent<intro_animation>();
		intro.bees = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			intro.bees[i] = Make("bee" + i, cursor.intro);
			intro.bees[i].transform.position = new Vector3(4 * i, 12, 0);
		}
		intro.bear = Make("bear", cursor.intro);
		intro.bear.AddComponent<menu_bear>().bearTextures = Pictures("bear0", "bear1", "bear2");
		// One button for each action of mainMenu.Action.
		for (int i = 0; i < 5; i++) {
			menubutton button = Make("button" + i, menu).AddComponent<menubutton>();
			button.type = i;
			button.states = Pictures("normal", "hover", "pressed");
		}
		Make("mute", menu).AddComponent<muteButton>().states = Pictures("sound", "muted");
		return Host.Prefab(menu);
	}
	
	static GameObject Game() {
		GameObject game = Make("game", null);
		master gameMaster = game.AddComponent<master>();
		Pool("BGPool", game, 8, Prefab<bgShape>("bg", "background", 10));
		Pool("ShapePool", game, 10, Prefab<Shape>("enemy", "vihollinen", 2), Prefab<Shape>("platform", "shape", 4));
		coin coinPrefab = Prefab<coin>("coin", "coin", 1);
		coinPrefab.onCollectAudio = Clip("collect");
		Pool("CoinPool", game, 20, coinPrefab);
		Pool("SparklePool", game, 5, Effect("sparkle", "SparklePool"));
		Pool("PoofPool", game, 3, Effect("poof", "PoofPool"));
		Make("scorez", game).AddComponent<TextMesh>();
		Make("health", game);
		
		GameObject character = Make("character", game);
		character.tag = "pelaaja";
		character.transform.localScale = new Vector3(2, 2, 2);
		character.AddComponent<Rigidbody>().mass = 2;
		hahmo1 bear = character.AddComponent<hahmo1>();
		bear.firstJumpAudio = Clip("jump");
		bear.secondJumpAudio = Clip("doubleJump");
		bear.collisionAudio = Clip("hit");
		GameObject mesh = Make("visibleMesh", character);
		mesh.AddComponent<Animation>();
		Make("bear_rig_Ass", mesh);
		
		Ground strip = Make("groundStrip", game).AddComponent<Ground>();
		strip.killX = -110;
		strip.bgList = Pictures("ground0", "ground1");
		Make("ground", strip.gameObject);
		Make("shadow", game).AddComponent<shadow>();
		
		gameMaster.healthPictures = Pictures("1", "2", "3", "4", "5");
		gameMaster.coins = new GameObject[] { coinPrefab.gameObject };
		honecomb honey = Prefab<honecomb>("honeycomb", "honey", 1);
		honey.onHitAudio = Clip("honey");
		gameMaster.honey = new GameObject[] { honey.gameObject };
		gameMaster.textMesh = Prefab<TextMesh>("multiplier", "Untagged", 1).gameObject;
		gameMaster.textMesh.AddComponent<multiplierText>();
		gameMaster.oneUpSound = Clip("oneUp");
		return Host.Prefab(game);
	}
	
	// An object with a renderer, as a mesh would have.
	static GameObject Make(string name, GameObject parent) {
		GameObject g = new GameObject(name);
		g.AddComponent<Renderer>();
		if (parent) g.transform.parent = parent.transform;
		return g;
	}
	
	static T Prefab<T>(string name, string tag, float size) where T : Component, new() {
		GameObject g = Host.Prefab(Make(name, null));
		g.tag = tag;
		g.transform.localScale = new Vector3(size, size, size);
		return g.AddComponent<T>();
	}
	
	static void Pool(string name, GameObject game, int howMany, params Component[] prefabs) {
		BGPool pool = Make(name, game).AddComponent<BGPool>();
		pool.howMany = howMany;
		pool.objectsToAdd = Array.ConvertAll(prefabs, p => p.gameObject);
	}
	
	// A short animation that goes back to its own pool.
	static Shape Effect(string name, string poolName) {
		Shape effect = Prefab<Shape>(name, "Untagged", 1);
		effect.poolName = poolName;
		effect.type = -1;
		animationJ frames = effect.gameObject.AddComponent<animationJ>();
		frames.frames = Pictures(name + "0", name + "1", name + "2");
		frames.rate = 0.1f;
		return effect;
	}
	
	static Texture2D[] Pictures(params string[] names) {
		return Array.ConvertAll(names, n => new Texture2D { name = n });
	}
	
	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}
	
	// As the physics engine would: the character stands on the floor at height 0, and touches what its
	// box overlaps under ActiveObjects.
	static void Contacts() {
		GameObject character = GameObject.Find("character");
		if (!character) {
			touching.Clear();
			return;
		}
		Transform body = character.transform;
		Rigidbody rigidbody = character.rigidbody;
		HashSet<GameObject> now = new HashSet<GameObject>();
		if (body.position.y <= 0 && rigidbody.velocity.y <= 0) {
			body.position = new Vector3(body.position.x, 0, body.position.z);
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
			now.Add(floor);
		}
		Transform spawned = GameObject.Find("ActiveObjects").transform;
		for (int i = 0; i < spawned.childCount; i++) {
			GameObject other = spawned.GetChild(i).gameObject;
			if (other.active && Overlap(body, other.transform)) now.Add(other);
		}
		foreach (GameObject other in now) {
			if (character.active) Collide(character, other, touching.Contains(other) ? "OnCollisionStay" : "OnCollisionEnter");
		}
		foreach (GameObject other in touching) {
			if (character.active && !now.Contains(other)) Collide(character, other, "OnCollisionExit");
		}
		touching = now;
	}
	
	static bool Overlap(Transform a, Transform b) {
		Vector3 d = a.position - b.position, size = (a.localScale + b.localScale) * 0.5f;
		return Math.Abs(d.x) < size.x && Math.Abs(d.y) < size.y && Math.Abs(d.z) < size.z;
	}
	
	static void Collide(GameObject a, GameObject b, string message) {
		a.SendMessage(message, new Collision(b));
		b.SendMessage(message, new Collision(a));
	}
	
	public static void Command(string line) {
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "run":
			int frames;
			int.TryParse(arg, out frames);
			for (; frames > 0 && !Host.quit; frames--) Frame();
			break;
		case "press":
			string key = arg == "jump" ? "Jump" : arg;
			Input.Hold(key, true);
			Frame();
			Input.Hold(key, false);
			Frame();
			break;
		case "click":
			GameObject clicked = GameObject.Find(arg);
			if (!clicked) {
				Console.WriteLine("Nothing to click named " + arg);
				break;
			}
			clicked.SendMessage("OnMouseEnter");
			clicked.SendMessage("OnMouseDown");
			clicked.SendMessage("OnMouseUp");
			break;
		case "button":
			GUI.Click(arg);
			Frame();
			break;
		case "type":
			GUI.Type(arg);
			Frame();
			break;
		case "quit":
			Host.quit = true;
			break;
		default:
			Console.WriteLine("Commands: run N, press left|right|return|escape|jump, click NAME, button TEXT, type TEXT, quit");
			break;
		}
	}
	
	// One frame, then what a player would read: each new text, and the health picture.
	public static void Frame() {
		Host.Frame();
		foreach (GameObject g in Host.objects) {
			TextMesh mesh = g.GetComponent<TextMesh>();
			Texture picture = g.name == "health" ? g.renderer.material.mainTexture : null;
			string text = mesh ? mesh.text : picture ? picture.name : null, old;
			if (text != null && (shown.TryGetValue(g, out old) ? old != text : text != "")) {
				shown[g] = text;
				Console.WriteLine(g.name + ": " + text);
			}
		}
	}
}
