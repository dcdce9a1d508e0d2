// Sustituto sencillo de Unity: vectores, cuerpos, colisiones, camara, sonido y animacion, sin fisica ni graficos.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}
	}

	//La velocidad se guarda, no se integra.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Component {
	}

	public class BoxCollider2D : Collider2D {
	}

	public class CircleCollider2D : Collider2D {
		public float radius;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public struct RaycastHit2D {
	}

	public class Camera : Component {
		public float orthographicSize;
		public float aspect;

		/// <summary>
		/// Returns the first camera found, with no check of the MainCamera tag that Unity requires.
		/// </summary>
		public static Camera main {
			get { return Engine.objetos.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	//Sin sonido: solo se guarda si esta sonando.
	public class AudioSource : Component {
		public bool playOnAwake;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Pause() {
			isPlaying = false;
		}
	}

	public class Animator : Component {
		public HashSet<string> flags = new HashSet<string>();

		public void SetBool(string nombre, bool valor) {
			if (valor)
				flags.Add(nombre);
			else
				flags.Remove(nombre);
		}
	}

	public class Sprite : Object {
	}
}
