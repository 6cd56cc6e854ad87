// Stand-in for the Unity engine (not Unity itself): the value types, settings and services that the
// game's scripts call, each as small as its callers need. Quaternion keeps only its Euler angles;
// the log (Debug.Log, print) goes to standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		/// <summary>Unsigned angle in degrees, 0 to 180; 0 when either vector is zero.</summary>
		public static float Angle(Vector2 from, Vector2 to) {
			double lengths = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if (lengths == 0) {
				return 0;
			}
			return (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * 180 / Math.PI);
		}
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct RaycastHit { }

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static bool Approximately(float a, float b) { return Math.Abs(a - b) < 0.00001f; }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>The last frame's length, scaled by timeScale.</summary>
		public static float deltaTime;
		/// <summary>Scaled seconds since the scene started.</summary>
		public static float time;
	}

	/// <summary>Saved preferences, kept as key=value lines in PlayerPrefs.txt in the working folder.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}
		public static string GetString(string key) {
			string value;
			return Prefs.TryGetValue(key, out value) ? value : string.Empty;
		}
		public static int GetInt(string key) {
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}
		public static void SetString(string key, string value) {
			Prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void DeleteAll() {
			Prefs.Clear();
			File.Delete(file);
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName = string.Empty;

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>Records the scene asked for; the host would load it.</summary>
		public static void LoadLevel(string name) {
			Debug.Log("LoadLevel " + name);
			loadedLevelName = name;
		}
		public static AsyncOperation LoadLevelAsync(string name) {
			LoadLevel(name);
			return new AsyncOperation();
		}
	}

	public class AsyncOperation { }

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		/// <summary>Does nothing while the source is disabled.</summary>
		public void Play() { isPlaying |= enabled; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Camera : Behaviour {
		/// <summary>The HUD camera maps a point 1:1.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component { }

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, steerAngle;
	}
}
