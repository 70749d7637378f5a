// A plain stand-in for the Unity engine: time, the device's input and screen, saved preferences, levels
// and the log, as the game's scripts call them.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static double tiempo;

		/// 1/30 of a second per frame, times timeScale.
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)tiempo; } }
		public static float timeScale { get; set; } = 1;

		internal static void Avanzar(bool reiniciar = false)
		{
			deltaTime = reiniciar ? 0 : timeScale / 30f;
			tiempo = reiniciar ? 0 : tiempo + deltaTime;
		}
	}

	public class WaitForSeconds
	{
		internal float segundos;
		public WaitForSeconds(float seconds) { segundos = seconds; }
	}

	public static class Input
	{
		internal static Dictionary<string, float> ejes = new Dictionary<string, float>();

		/// Set by the host; (0, 0, -1) is the device lying flat.
		public static Vector3 acceleration { get; internal set; } = new Vector3(0, 0, -1);

		public static float GetAxis(string axisName)
		{
			float v;
			return ejes.TryGetValue(axisName, out v) ? v : 0f;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	/// Kept in memory for the run; level loads keep them.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> valores = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return valores.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { valores[key] = value; }
	}

	public static class Application
	{
		/// Loads in the background: the level replaces the scene at the end of the 30th frame after this one.
		public static void LoadLevelAsync(string levelName) { Host.PedirNivel(levelName); }

		public static void OpenURL(string url) { Host.Salida.WriteLine("url: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Salida.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
