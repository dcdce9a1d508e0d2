// Sustituto sencillo de Unity: objetos, componentes y comportamientos de la escena.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public bool destroyed;
		public virtual string name { get; set; }

		//Como en Unity, se quita al final del frame.
		public static void Destroy(Object o) {
			Engine.marcados.Add(o);
		}

		public static void DontDestroyOnLoad(Object o) {
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}

		//Un objeto destruido es igual a null, como en Unity.
		static bool vivo(Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			return vivo(a) ? ReferenceEquals(a, b) : !vivo(b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
	}

	public class GameObject : Object {
		public bool activeSelf = true;
		public bool kept;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string nombre, GameObject padre = null) {
			name = nombre;
			transform = AddComponent<Transform>();
			transform.parent = padre == null ? null : padre.transform;
			Engine.objetos.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive(bool valor) {
			activeSelf = valor;
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Matches the name exactly; Unity also reads a name containing a slash as a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string nombre) {
			return Engine.objetos.FirstOrDefault(o => o.name == nombre && o.activeInHierarchy);
		}

		//Llama al metodo en cada script del objeto.
		public void SendMessage(string metodo, object valor = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, metodo, valor == null ? new object[0] : new[] { valor });
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool awoken;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive) where T : Component {
			foreach (GameObject o in Engine.objetos) {
				Transform t = o.transform;
				while (t != null && t != transform)
					t = t.parent;
				if (t != null && (includeInactive || o.activeInHierarchy) && o.GetComponent<T>() != null)
					return o.GetComponent<T>();
			}
			return null;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
	}

	public class MonoBehaviour : Component {
		public bool started;

		public void StartCoroutine(string metodo) {
			StartCoroutine((IEnumerator)Engine.Call(this, metodo));
		}

		//Corre hasta el primer yield.
		public void StartCoroutine(IEnumerator rutina) {
			Engine.Avanzar(new Engine.Rutina { dueno = this, pasos = rutina });
		}

		public static void print(object mensaje) {
			System.Console.WriteLine(mensaje);
		}
	}
}
