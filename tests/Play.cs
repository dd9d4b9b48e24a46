using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scene that the example builds, through its frames and typed commands.
static class Play {
	static readonly int port;
	
	static Play() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// Before the first request: the game's fixed addresses go to the stand-in score server here.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}
	
	public static ScoreServer Server() {
		return new ScoreServer(port, "YOUR_SECRET_KEY");
	}
	
	public static GameManager Menu() {
		GameManager manager = Program.Build();
		Run(2);
		return manager;
	}
	
	// A game begun from the menu, its character on the floor.
	public static master Game() {
		GameManager manager = Menu();
		Program.Command("press return");
		Run(5);
		return manager.gameMaster;
	}
	
	public static void Run(int frames) {
		Program.Command("run " + frames);
	}
	
	public static string Text(string name) {
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}
	
	// The newest floating "xN".
	public static string Multiplier() {
		return Host.objects.FindLast(g => g.name == "multiplier(Clone)").GetComponent<TextMesh>().text;
	}
	
	public static GameObject Pooled(string pool, string tag) {
		Transform t = GameObject.Find(pool).transform;
		for (int i = 0; ; i++) {
			if (t.GetChild(i).gameObject.tag == tag) return t.GetChild(i).gameObject;
		}
	}
	
	// Puts a thing where the character is, among the spawned objects, for the next frame's contacts.
	public static GameObject Touch(GameObject thing) {
		thing.transform.parent = GameObject.Find("ActiveObjects").transform;
		thing.SetActiveRecursively(true);
		thing.transform.position = GameObject.Find("character").transform.position;
		Run(1);
		return thing;
	}
	
	public static void Lose(master game) {
		game.health = 1;
		Touch(Pooled("ShapePool", "vihollinen"));
	}
	
	public static string Log(Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
