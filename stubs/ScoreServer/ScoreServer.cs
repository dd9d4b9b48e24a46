// A plain stand-in for the game's online score server (sendscore.php and getscore.php), not the real
// one: it keeps the scores in memory and listens on 127.0.0.1 only. Usage: ScoreServer PORT SECRET_KEY
// The game reaches it through http_proxy, so requests come with the full address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class ScoreServer : IDisposable {
	readonly TcpListener listener;
	readonly string secretKey;
	readonly List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();
	
	public static void Main(string[] args) {
		new ScoreServer(int.Parse(args[0]), args[1]);
		Console.WriteLine("Score server on 127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}
	
	public ScoreServer(int port, string secretKey) {
		this.secretKey = secretKey;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}
	
	public void Dispose() {
		listener.Stop();
	}
	
	void Serve() {
		while (true) {
			TcpClient client;
			try {
				client = listener.AcceptTcpClient();
			} catch (Exception) {
				return; // stopped
			}
			using (client) {
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream);
				string request = reader.ReadLine();
				if (request == null) continue;
				string target = request.Split(' ')[1];
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				string answer = Answer(new Uri(new Uri("http://127.0.0.1/"), target));
				byte[] body = Encoding.UTF8.GetBytes(answer ?? "Not found");
				stream.Write(Encoding.ASCII.GetBytes((answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
					"\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
				stream.Write(body);
			}
		}
	}
	
	string Answer(Uri url) {
		Dictionary<string, string> query = new Dictionary<string, string>();
		foreach (string pair in url.Query.TrimStart('?').Split('&')) {
			string[] parts = pair.Split('=', 2);
			if (parts.Length == 2) query[parts[0]] = WebUtility.UrlDecode(parts[1]);
		}
		if (url.AbsolutePath.EndsWith("sendscore.php")) {
			string name = query.GetValueOrDefault("name"), score = query.GetValueOrDefault("score");
			int points;
			if (query.GetValueOrDefault("hash") != Md5Sum(name + score + secretKey) || !int.TryParse(score, out points)) {
				return "Error: wrong hash or score";
			}
			lock (scores) scores.Add(new KeyValuePair<string, int>(name, points));
			return "Score saved";
		}
		if (url.AbsolutePath.EndsWith("getscore.php")) {
			// One line a score, best first: "name score "; the game reads the best from the second word.
			lock (scores) return string.Concat(scores.OrderByDescending(s => s.Value).Take(10).Select(s => s.Key + " " + s.Value + " \n"));
		}
		return null;
	}
	
	static string Md5Sum(string s) {
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s)));
	}
}
