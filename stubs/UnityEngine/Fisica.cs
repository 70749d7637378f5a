// A plain stand-in for the Unity engine's physics: axis-aligned boxes, rays against them, a character
// controller that is pushed out of the boxes it walks into, trigger messages and falling rigidbodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct RaycastHit
	{
		public Vector3 point;
		internal float distance;
		internal Collider collider;
	}

	public class ControllerColliderHit
	{
		internal Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collision
	{
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;

		/// Half the size of the box that stands for this collider.
		internal abstract Vector3 mitad { get; }
		internal virtual Vector3 centro { get { return transform.position; } }

		internal bool Toca(Collider otro)
		{
			Vector3 d = centro - otro.centro, m = mitad + otro.mitad;
			return Math.Abs(d.x) < m.x && Math.Abs(d.y) < m.y && Math.Abs(d.z) < m.z;
		}

		internal bool Presente { get { return !destruido && gameObject.enEscena && gameObject.activoEnJerarquia; } }

		internal void Avisar(string mensaje, object argumento)
		{
			foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>()) b.Mensaje(mensaje, argumento);
		}
	}

	/// Axis-aligned: the object's rotation is not applied.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 mitad { get { return size / 2; } }
		internal override Vector3 centro { get { return transform.position + center; } }
	}

	/// Stands in the world as a box of its radius and height.
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		public Vector3 velocity { get; private set; }

		internal override Vector3 mitad { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 inicio = transform.position;
			transform.position = inicio + motion;
			CollisionFlags banderas = CollisionFlags.None;
			List<Collider> tocados = new List<Collider>();
			foreach (BoxCollider caja in Physics.Cajas())
			{
				if (caja.gameObject == gameObject || !Toca(caja)) continue;
				Vector3 d = centro - caja.centro, m = mitad + caja.mitad;
				Vector3 hondo = new Vector3(m.x - Math.Abs(d.x), m.y - Math.Abs(d.y), m.z - Math.Abs(d.z));
				Vector3 empuje;
				if (hondo.y <= hondo.x && hondo.y <= hondo.z)
				{
					empuje = new Vector3(0, d.y >= 0 ? hondo.y : -hondo.y, 0);
					banderas |= d.y >= 0 ? CollisionFlags.Below : CollisionFlags.Above;
				}
				else
				{
					empuje = hondo.x <= hondo.z ? new Vector3(d.x >= 0 ? hondo.x : -hondo.x, 0, 0) : new Vector3(0, 0, d.z >= 0 ? hondo.z : -hondo.z);
					banderas |= CollisionFlags.Sides;
				}
				transform.position = transform.position + empuje;
				tocados.Add(caja);
			}
			velocity = Time.deltaTime > 0 ? (transform.position - inicio) / Time.deltaTime : Vector3.zero;
			foreach (Collider c in tocados) Avisar("OnControllerColliderHit", new ControllerColliderHit { collider = c });
			return banderas;
		}
	}

	/// Moves its object by its velocity each frame, falling with gravity.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contactos = new HashSet<(Collider, Collider)>();

		static List<Collider> Colisionadores()
		{
			return Host.objetos.SelectMany(o => o.GetComponents<Collider>()).Where(c => c.Presente).ToList();
		}

		internal static IEnumerable<BoxCollider> Cajas()
		{
			return Colisionadores().OfType<BoxCollider>().Where(c => !c.isTrigger);
		}

		/// The nearest non-trigger box on a layer of the mask that the ray enters within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			// Only non-trigger boxes are tested here. Unity's Raycast also hits triggers by
			// default and hits colliders of any shape, including character controllers.
			foreach (BoxCollider caja in Cajas())
			{
				if ((layerMask & 1 << caja.gameObject.layer) == 0) continue;
				Vector3 c = caja.centro, m = caja.mitad;
				float[] bajo = { c.x - m.x, c.y - m.y, c.z - m.z }, alto = { c.x + m.x, c.y + m.y, c.z + m.z };
				float entrada = float.MinValue, salida = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-8f)
					{
						if (o[i] < bajo[i] || o[i] > alto[i]) salida = float.MinValue;
						continue;
					}
					float t1 = (bajo[i] - o[i]) / d[i], t2 = (alto[i] - o[i]) / d[i];
					entrada = Math.Max(entrada, Math.Min(t1, t2));
					salida = Math.Min(salida, Math.Max(t1, t2));
				}
				if (entrada >= 0 && entrada <= salida && entrada <= maxDistance && entrada < hitInfo.distance)
					hitInfo = new RaycastHit { point = origin + dir * entrada, distance = entrada, collider = caja };
			}
			return hitInfo.collider != null;
		}

		/// Rigidbodies move, then overlapping triggers send enter, stay and exit to both objects.
		internal static void Paso()
		{
			// These bodies fall through every collider, whereas Unity stops a rigidbody that has a
			// collider at the colliders it meets.
			foreach (Rigidbody r in Host.objetos.Where(o => o.enEscena && o.activoEnJerarquia).SelectMany(o => o.GetComponents<Rigidbody>()).ToList())
			{
				r.velocity = r.velocity + new Vector3(0, -9.81f, 0) * Time.deltaTime;
				r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
			}
			List<Collider> todos = Colisionadores();
			HashSet<(Collider, Collider)> ahora = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < todos.Count; i++)
				for (int j = i + 1; j < todos.Count; j++)
				{
					Collider a = todos[i], b = todos[j];
					// Here any overlapping pair that includes a trigger gets messages. Unity sends
					// trigger messages only when one of the two also carries a Rigidbody or a
					// CharacterController.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Toca(b)) ahora.Add((a, b));
				}
			foreach ((Collider a, Collider b) in ahora) Avisar(contactos.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
			foreach ((Collider a, Collider b) in contactos.Where(p => !ahora.Contains(p) && p.Item1.Presente && p.Item2.Presente).ToList()) Avisar("OnTriggerExit", a, b);
			contactos = ahora;
		}

		static void Avisar(string mensaje, Collider a, Collider b)
		{
			a.Avisar(mensaje, b);
			b.Avisar(mensaje, a);
		}
	}
}
