// A plain stand-in for the Unity engine: the immediate-mode GUI, recorded and answering the host's taps;
// sound, printed as heard; the camera's projection; animation and text meshes. Art and clips are blank
// placeholders that carry only a name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AnimationClip : Object
	{
		public AnimationClip(string name) { this.name = name; }
	}

	public class GUIStyle
	{
		public string name;
	}

	public static class GUI
	{
		/// One control drawn in a frame: its kind, style or texture name, rect and toggle value.
		public class Dibujo
		{
			public string tipo, nombre;
			public Rect rect;
			public bool valor;

			public override string ToString() { return tipo + " " + nombre + " " + rect + (tipo == "toggle" ? (valor ? " on" : " off") : ""); }
		}

		internal static List<Dibujo> dibujados = new List<Dibujo>();
		internal static Vector2? toque, dedo;

		static bool Dentro(Vector2? punto, Rect r) { return punto.HasValue && r.Contains(punto.Value); }

		static void Anotar(string tipo, Rect r, string nombre, bool valor = false)
		{
			dibujados.Add(new Dibujo { tipo = tipo, nombre = nombre, rect = r, valor = valor });
		}

		public static void Box(Rect position, string text, GUIStyle style) { Anotar("box", position, style.name); }

		public static void DrawTexture(Rect position, Texture2D image) { Anotar("texture", position, image.name); }

		/// True in the frame the control is tapped.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Anotar("button", position, style.name);
			return Dentro(toque, position);
		}

		/// True in every frame while a finger is on the control.
		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			Anotar("repeatbutton", position, style.name);
			return Dentro(toque, position) || Dentro(dedo, position);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Anotar("toggle", position, style.name, value);
			return Dentro(toque, position) ? !value : value;
		}
	}

	/// The speaker: what is played is printed, unless the listener is muted; what starts while it is paused waits.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		bool sonando;

		static void Oir(string que)
		{
			if (AudioListener.volume > 0 && !AudioListener.pause) Host.Salida.WriteLine(que);
		}

		/// What starts while the listener is paused waits for the pause to be cleared.
		void Empezar(string que)
		{
			if (AudioListener.pause) AudioListener.enEspera.Add((this, que));
			else Oir(que);
		}

		bool Activa { get { return enabled && gameObject.activoEnJerarquia; } }

		public void Play()
		{
			if (!Activa) return;
			sonando = true;
			Empezar("sound: " + clip.name);
		}

		public void Stop()
		{
			if (!sonando) return;
			sonando = false;
			AudioListener.enEspera.RemoveAll(e => ReferenceEquals(e.fuente, this));
			Oir("sound stopped: " + clip.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (Activa) Empezar("sound: " + clip.name);
		}
	}

	public class AudioListener : Behaviour
	{
		internal static List<(AudioSource fuente, string que)> enEspera = new List<(AudioSource, string)>();
		static bool pausado;

		public static float volume { get; set; } = 1;

		/// Clearing the pause lets what its sources started meanwhile be heard, if the volume is above 0.
		public static bool pause
		{
			get { return pausado; }
			set
			{
				pausado = value;
				if (pausado) return;
				foreach ((AudioSource fuente, string que) e in enEspera)
					if (e.fuente && volume > 0) Host.Salida.WriteLine(e.que);
				enEspera.Clear();
			}
		}
	}

	/// A perspective camera, 60 degrees of vertical field of view, with the screen's aspect.
	public class Camera : Behaviour
	{
		static readonly float tangente = (float)System.Math.Tan(30 * Mathf.Deg2Rad);
		static float aspecto { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			Vector3 local = new Vector3((2 * p.x - 1) * p.z * tangente * aspecto, (2 * p.y - 1) * p.z * tangente, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			return new Vector3((l.x / (l.z * tangente * aspecto) + 1) / 2, (l.y / (l.z * tangente) + 1) / 2, l.z);
		}
	}

	public class Animation : Behaviour
	{
		/// The clip last faded to, for the host to read.
		public string reproduciendo { get; private set; }

		public void CrossFade(string animation) { reproduciendo = animation; }
	}

	public class TextMesh : Component
	{
		public string text;
	}
}
