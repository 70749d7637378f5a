// A plain stand-in for the Unity engine: the host's side. It keeps the scene, runs a frame in the engine's
// order, clones prefabs, loads the levels registered by name, and lets the host set the device's input and
// read what was drawn. Not part of Unity's surface: these are the hooks that the example uses to play it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Corrutina
		{
			public MonoBehaviour duenio;
			public IEnumerator rutina;
			public float hasta;
			public int cuadro;
		}

		/// Where what a player would notice is printed: log lines, sounds, addresses, level loads.
		public static TextWriter Salida = Console.Out;

		internal static List<GameObject> objetos = new List<GameObject>();
		internal static List<Object> porDestruir = new List<Object>();
		internal static List<Corrutina> corrutinas = new List<Corrutina>();
		static Dictionary<string, Action> niveles = new Dictionary<string, Action>();
		static List<(string nombre, int cuadro)> pedidos = new List<(string, int)>();
		static int cuadro;
		static Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

		/// Starts a new run: an empty scene, time at 0, prefs and sound settings as on a fresh install.
		public static void Reiniciar(TextWriter salida)
		{
			Salida = salida;
			objetos.Clear();
			porDestruir.Clear();
			corrutinas.Clear();
			niveles.Clear();
			pedidos.Clear();
			Time.Avanzar(true);
			Time.timeScale = 1;
			Input.acceleration = new Vector3(0, 0, -1);
			Input.ejes.Clear();
			PlayerPrefs.valores.Clear();
			AudioListener.volume = 1;
			AudioListener.enEspera.Clear();
			AudioListener.pause = false;
			GUI.dibujados.Clear();
			GUI.toque = null;
			GUI.dedo = null;
			Physics.contactos.Clear();
			Random.generador = new System.Random(1);
		}

		public static void RegistrarNivel(string nombre, Action construir) { niveles[nombre] = construir; }

		/// Replaces the scene with the level registered under that name.
		public static void CargarNivel(string nombre)
		{
			Salida.WriteLine("level: " + nombre);
			foreach (GameObject go in objetos) go.destruido = true;
			objetos.Clear();
			corrutinas.Clear();
			Physics.contactos.Clear();
			niveles[nombre]();
		}

		/// Asks for a level: it replaces the scene at the end of the 30th frame after this one.
		internal static void PedirNivel(string nombre) { pedidos.Add((nombre, cuadro + 30)); }

		/// Keeps a template out of the scene: it never runs, only its clones do.
		public static void HacerPrefab(GameObject go) { go.esPrefab = true; }

		/// The objects of the scene that are active.
		public static IEnumerable<GameObject> ObjetosActivos
		{
			get { return objetos.Where(o => o.enEscena && o.activoEnJerarquia).ToList(); }
		}

		public static T Buscar<T>() where T : Component
		{
			return ObjetosActivos.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		/// The controls drawn in the last frame.
		public static IList<GUI.Dibujo> Dibujados { get { return GUI.dibujados; } }

		public static void Tocar(Vector2? punto) { GUI.toque = punto; }
		public static void PonerDedo(Vector2? punto) { GUI.dedo = punto; }
		public static void PonerAceleracion(Vector3 a) { Input.acceleration = a; }
		public static void PonerEje(string nombre, float valor) { Input.ejes[nombre] = valor; }

		static IEnumerable<MonoBehaviour> Comportamientos()
		{
			return objetos.Where(o => o.enEscena && o.activoEnJerarquia)
				.SelectMany(o => o.componentes.OfType<MonoBehaviour>()).ToList();
		}

		/// Awake for every behaviour of an active object that hasn't woken yet.
		internal static void Despertar()
		{
			foreach (MonoBehaviour b in Comportamientos())
				if (!b.despierto && !b.destruido)
				{
					b.despierto = true;
					b.Mensaje("Awake");
				}
		}

		static bool Corre(MonoBehaviour b) { return b.enabled && !b.destruido && b.gameObject.activoEnJerarquia; }

		/// One frame: Awake, Start, Update, coroutines, LateUpdate, the physics step, OnGUI, what was
		/// destroyed goes, and a level asked for 30 frames ago replaces the scene.
		public static void Cuadro()
		{
			cuadro++;
			Time.Avanzar();
			Despertar();
			for (List<MonoBehaviour> nuevos; (nuevos = Comportamientos().Where(b => !b.iniciado && Corre(b)).ToList()).Count > 0; )
				foreach (MonoBehaviour b in nuevos)
				{
					b.iniciado = true;
					b.Mensaje("Start");
				}
			List<MonoBehaviour> todos = Comportamientos().Where(b => b.iniciado).ToList();
			foreach (MonoBehaviour b in todos) if (Corre(b)) b.Mensaje("Update");
			foreach (Corrutina c in corrutinas.ToList())
				if (!c.duenio.gameObject.activoEnJerarquia) corrutinas.Remove(c);
				else if (cuadro >= c.cuadro && Time.time >= c.hasta && !Avanzar(c)) corrutinas.Remove(c);
			foreach (MonoBehaviour b in todos) if (Corre(b)) b.Mensaje("LateUpdate");
			Physics.Paso();
			GUI.dibujados.Clear();
			foreach (MonoBehaviour b in todos) if (Corre(b)) b.Mensaje("OnGUI");
			foreach (Object o in porDestruir) Quitar(o);
			porDestruir.Clear();
			foreach ((string nombre, int cuadro) pedido in pedidos.Where(p => p.cuadro <= cuadro).ToList())
			{
				pedidos.Remove(pedido);
				CargarNivel(pedido.nombre);
			}
		}

		static void Quitar(Object o)
		{
			o.destruido = true;
			GameObject go = o as GameObject;
			if (go == null) return;
			foreach (Component c in go.componentes) c.destruido = true;
			foreach (Transform hijo in go.transform) Quitar(hijo.gameObject);
			go.transform.parent = null;
			objetos.Remove(go);
		}

		/// Runs a coroutine up to its next yield; false once it has ended.
		internal static bool Avanzar(Corrutina c)
		{
			if (!c.rutina.MoveNext()) return false;
			WaitForSeconds espera = c.rutina.Current as WaitForSeconds;
			c.hasta = espera == null ? 0 : Time.time + espera.segundos;
			c.cuadro = cuadro + 1;
			return true;
		}

		internal static MethodInfo Metodo(Type tipo, string nombre)
		{
			MethodInfo m;
			if (!metodos.TryGetValue((tipo, nombre), out m))
			{
				for (Type t = tipo; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(nombre, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				metodos[(tipo, nombre)] = m;
			}
			return m;
		}

		internal static GameObject Clonar(GameObject original)
		{
			Dictionary<Object, Object> pares = new Dictionary<Object, Object>();
			GameObject clon = ClonarArbol(original, null, pares);
			foreach (Object o in pares.Values)
			{
				Component c = o as Component;
				if (c == null || c is Transform) continue;
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					{
						Object valor = f.GetValue(c) as Object;
						if (!ReferenceEquals(valor, null) && pares.ContainsKey(valor)) f.SetValue(c, pares[valor]);
					}
			}
			return clon;
		}

		static GameObject ClonarArbol(GameObject original, Transform padre, Dictionary<Object, Object> pares)
		{
			GameObject clon = new GameObject(original.name) { layer = original.layer, active = original.active };
			pares[original] = clon;
			pares[original.transform] = clon.transform;
			clon.transform.parent = padre;
			clon.transform.posicionLocal = original.transform.posicionLocal;
			clon.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.componentes)
			{
				if (c is Transform) continue;
				Component copia = (Component)c.Copiar();
				MonoBehaviour b = copia as MonoBehaviour;
				if (b != null) b.despierto = b.iniciado = false;
				clon.Unir(copia);
				pares[c] = copia;
			}
			foreach (Transform hijo in original.transform) ClonarArbol(hijo.gameObject, clon.transform, pares);
			return clon;
		}
	}
}
