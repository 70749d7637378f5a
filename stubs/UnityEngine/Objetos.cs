// A plain stand-in for the Unity engine: objects, components, the transform hierarchy and behaviours,
// as the game's scripts use them. A destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Stands in for Unity's Object, GameObject, Component, Transform and behaviours: each new
	/// GameObject registers itself with Host, which also does the cloning, the end-of-frame
	/// destruction and the stepping of coroutines. Transforms keep only a local position and
	/// rotation, with no scale, unlike Unity, so world poses and InverseTransformPoint compose
	/// rotation and position alone.
	/// </summary>
	public class Object
	{
		internal bool destruido;
		string nombre;

		public virtual string name { get { return nombre; } set { nombre = value; } }

		static bool Nulo(Object o) { return ReferenceEquals(o, null) || o.destruido; }
		public static bool operator ==(Object a, Object b) { return Nulo(a) ? Nulo(b) : !Nulo(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Nulo(o); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
		internal Object Copiar() { return (Object)MemberwiseClone(); }

		/// A deep clone of a GameObject, its children and components; the clone's references into the
		/// original point at their counterparts in the clone. The clone wakes here.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be instantiated here: any other Object fails this cast with an
			// InvalidCastException, whereas Unity also clones a component and returns the clone's
			// matching component.
			GameObject clon = Host.Clonar((GameObject)original);
			clon.transform.position = position;
			clon.transform.rotation = rotation;
			Host.Despertar();
			return clon;
		}

		/// Marks the object to go at the end of the frame.
		public static void Destroy(Object o)
		{
			if (o) Host.porDestruir.Add(o);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> componentes = new List<Component>();
		internal bool esPrefab;
		bool activo = true;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Unir(transform);
			Host.objetos.Add(this);
		}

		internal void Unir(Component c)
		{
			c.objeto = this;
			componentes.Add(c);
		}

		/// Adds a component as an editor would, public GUIStyle fields left empty named after their field.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Unir(c);
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null)
					f.SetValue(c, new GUIStyle { name = f.Name });
			return c;
		}

		public bool active { get { return activo; } set { activo = value; } }

		internal bool activoEnJerarquia
		{
			get { return activo && !destruido && (transform.parent == null || transform.parent.gameObject.activoEnJerarquia); }
		}

		internal bool enEscena { get { return !transform.raiz.gameObject.esPrefab; } }

		public void SetActiveRecursively(bool estado)
		{
			activo = estado;
			foreach (Transform hijo in transform) hijo.gameObject.SetActiveRecursively(estado);
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type tipo)
		{
			foreach (Component c in componentes)
				if (tipo.IsInstanceOfType(c) && !c.destruido) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> lista = new List<T>();
			foreach (Component c in componentes)
				if (c is T && !c.destruido) lista.Add(c as T);
			return lista.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject objeto;

		public GameObject gameObject { get { return objeto; } }
		public Transform transform { get { return objeto.transform; } }
		public override string name { get { return objeto.name; } set { objeto.name = value; } }

		public T GetComponent<T>() where T : class { return objeto.GetComponent<T>(); }
		public Component GetComponent(Type tipo) { return objeto.GetComponent(tipo); }
		public T[] GetComponents<T>() where T : class { return objeto.GetComponents<T>(); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Transform : Component, IEnumerable
	{
		Transform padre;
		internal List<Transform> hijos = new List<Transform>();
		internal Vector3 posicionLocal;
		Quaternion rotacionLocal = Quaternion.identity;

		internal Transform raiz { get { return padre == null ? this : padre.raiz; } }

		public Vector3 position
		{
			get { return padre == null ? posicionLocal : padre.position + padre.rotation * posicionLocal; }
			set { posicionLocal = padre == null ? value : Quaternion.Inverse(padre.rotation) * (value - padre.position); }
		}

		public Quaternion rotation
		{
			get { return padre == null ? rotacionLocal : padre.rotation * rotacionLocal; }
			set { rotacionLocal = padre == null ? value : Quaternion.Inverse(padre.rotation) * value; }
		}

		public Quaternion localRotation { get { return rotacionLocal; } set { rotacionLocal = value; } }
		public Vector3 localEulerAngles { get { return rotacionLocal.eulerAngles; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// Setting the parent keeps the world pose.
		public Transform parent
		{
			get { return padre; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (padre != null) padre.hijos.Remove(this);
				padre = value;
				if (padre != null) padre.hijos.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 InverseTransformPoint(Vector3 punto) { return Quaternion.Inverse(rotation) * (punto - position); }

		public IEnumerator GetEnumerator() { return new List<Transform>(hijos).GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool despierto, iniciado;

		/// <summary>
		/// Returns nothing, unlike Unity, whose StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator rutina)
		{
			Host.Corrutina c = new Host.Corrutina { duenio = this, rutina = rutina };
			if (Host.Avanzar(c)) Host.corrutinas.Add(c);
		}

		internal void Mensaje(string nombre, params object[] argumentos)
		{
			MethodInfo m = Host.Metodo(GetType(), nombre);
			if (m == null) return;
			// As the engine does, a script's exception is printed and the frame goes on.
			try { m.Invoke(this, m.GetParameters().Length == 0 ? null : argumentos); }
			catch (TargetInvocationException e) { Host.Salida.WriteLine("error: " + e.InnerException); }
		}
	}
}
