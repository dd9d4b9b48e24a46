// A plain stand-in for the Unity engine's value types, input, GUI and global services that the game's
// scripts call, with only the members they use. Not the engine: nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
		return a + (b - a) * Math.Clamp(t, 0f, 1f);
	}
	
	public static float Distance(Vector3 a, Vector3 b) {
		Vector3 d = a - b;
		return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}
}

public struct Quaternion {
	public static Quaternion identity { get { return new Quaternion(); } }
}

public struct Color {
	public float r, g, b, a;
	
	public Color(float r, float g, float b) : this(r, g, b, 1) { }
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	
	public static Color red { get { return new Color(1, 0, 0); } }
	public static Color black { get { return new Color(0, 0, 0); } }
	
	public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
	public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
	public static Color operator *(Color x, float d) { return new Color(x.r * d, x.g * d, x.b * d, x.a * d); }
}

public struct Rect {
	public float x, y, width, height;
	
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public static class Mathf {
	public const float PI = (float)Math.PI;
	public static float Log10(float f) { return (float)Math.Log10(f); }
	public static float Exp(float f) { return (float)Math.Exp(f); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
}

public static class Random {
	static readonly System.Random random = new System.Random();
	
	public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	// The top is left out.
	public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
}

public static class Time {
	public static float time;
	public static float deltaTime = 1f / 60;
}

public static class Screen {
	public static int width = 1024, height = 768;
}

public static class Application {
	public static int targetFrameRate;
	public static void Quit() { Host.quit = true; }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
}

public enum KeyCode { LeftArrow, RightArrow, Return }

// The host says which keys and buttons are held; down and up are true in the one frame in which that changed.
public static class Input {
	static readonly HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
	
	public static void Hold(string name, bool down) {
		if (down) held.Add(name); else held.Remove(name);
	}
	
	internal static void EndFrame() {
		before.Clear();
		before.UnionWith(held);
	}
	
	internal static void Reset() {
		held.Clear();
		before.Clear();
	}
	
	public static bool GetKey(string name) { return held.Contains(name); }
	public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key == KeyCode.Return ? "return" : key.ToString().Replace("Arrow", "").ToLower()); }
	public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
	public static bool GetButtonDown(string buttonName) { return held.Contains(buttonName) && !before.Contains(buttonName); }
	public static bool GetButtonUp(string buttonName) { return !held.Contains(buttonName) && before.Contains(buttonName); }
}

public class GUISkin : Object { }

// Draws nothing. Text that the host types goes into the last text field drawn, in the next frame;
// a button that the host clicks answers true in the next frame.
public static class GUI {
	public static GUISkin skin;
	static string typed, clicked;
	static int fields, focus = -1;
	
	public static void Type(string text) { typed = text; }
	public static void Click(string text) { clicked = text; }
	
	public static void Label(Rect position, string text) { }
	
	public static string TextField(Rect position, string text, int maxLength) {
		if (fields++ == focus && typed != null) {
			text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			typed = null;
		}
		return text;
	}
	
	public static bool Button(Rect position, string text) {
		return text == clicked;
	}
	
	internal static void EndFrame() {
		focus = fields - 1;
		fields = 0;
		clicked = null;
	}
	
	internal static void Reset() {
		typed = clicked = null;
		fields = 0;
		focus = -1;
	}
}

}
