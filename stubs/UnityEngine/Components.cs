// A plain stand-in for the Unity engine's components, assets and WWW that the game's scripts call, with
// only the members they use. Not the engine: they keep what they are given; nothing is drawn or sounded.
using System;
using System.Net;
using System.Net.Http;

namespace UnityEngine {

public class Texture : Object { }

// A named blank placeholder.
public class Texture2D : Texture { }

public class Material : Object {
	public Texture mainTexture;
	public Color color = new Color(1, 1, 1);
	
	internal Material Copy() { return (Material)MemberwiseClone(); }
}

public class Renderer : Component {
	public Material material = new Material();
}

public class TextMesh : Component {
	public string text = "";
}

public enum QueueMode { PlayNow }

public class Animation : Component {
	public string playing;
	
	public void PlayQueued(string animation, QueueMode queue) { playing = animation; }
}

// A named silent placeholder.
public class AudioClip : Object { }

public class AudioSource : Component {
	public AudioClip clip;
	public bool loop;
	public float volume = 1;
	public bool isPlaying;
	public static AudioClip lastClipAtPoint;
	
	public void Play() { isPlaying = true; }
	public void Pause() { isPlaying = false; }
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { lastClipAtPoint = clip; }
}

public enum ForceMode { Force, Impulse }

// Integrates what it is given on each step; no gravity of its own and no collisions.
public class Rigidbody : Component {
	public Vector3 velocity;
	public float mass = 1;
	Vector3 force;
	
	public void AddForce(Vector3 f) { force += f; }
	
	public void AddForce(float x, float y, float z, ForceMode mode) {
		if (mode == ForceMode.Impulse) velocity += new Vector3(x, y, z) * (1 / mass);
		else AddForce(new Vector3(x, y, z));
	}
	
	internal void Step() {
		velocity += force * (Time.deltaTime / mass);
		force = new Vector3(0, 0, 0);
		transform.position += velocity * Time.deltaTime;
	}
}

public class Collision {
	public readonly GameObject gameObject;
	
	public Collision(GameObject other) { gameObject = other; }
}

// A real HTTP GET, made at construction; http_proxy is honoured.
public class WWW {
	static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
	public readonly string text, error;
	
	public WWW(string url) {
		try {
			HttpResponseMessage response = client.GetAsync(url).Result;
			text = response.Content.ReadAsStringAsync().Result;
			if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
		} catch (AggregateException e) {
			error = e.InnerException.Message;
		}
	}
	
	public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
}

}
