// Sustituto sencillo de Unity: escenas, frames, corrutinas, tiempo, teclado y preferencias.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Rutina {
			public MonoBehaviour dueno;
			public IEnumerator pasos;
			public int hasta;
			public AsyncOperation operacion;
		}

		public static List<GameObject> objetos = new List<GameObject>();
		internal static List<Object> marcados = new List<Object>();
		internal static List<(string nombre, Action construir)> escenas = new List<(string, Action)>();
		static List<Rutina> rutinas = new List<Rutina>();
		internal static List<AsyncOperation> operaciones = new List<AsyncOperation>();
		internal static string pendiente;
		static int frame;
		public static bool quit;

		//Deja el motor como al arrancar.
		public static void Reset() {
			foreach (GameObject o in objetos.ToList())
				Quitar(o);
			escenas.Clear();
			rutinas.Clear();
			operaciones.Clear();
			marcados.Clear();
			PlayerPrefs.valores.Clear();
			pendiente = null;
			quit = false;
			Input.previas.Clear();
		}

		//Registra una escena en el orden del build.
		public static void AddScene(string nombre, Action construir) {
			escenas.Add((nombre, construir));
		}

		//Destruye lo que no se conserva y construye la escena.
		public static void Load(string nombre) {
			foreach (GameObject o in objetos.ToList()) {
				Transform raiz = o.transform;
				while (raiz.parent != null)
					raiz = raiz.parent;
				if (!raiz.gameObject.kept)
					Quitar(o);
			}
			operaciones.Clear();
			Application.loadedLevel = escenas.FindIndex(e => e.nombre == nombre);
			Console.WriteLine("scene: " + nombre);
			escenas[Application.loadedLevel].construir();
		}

		internal static object Call(object o, string metodo, params object[] args) {
			MethodInfo m = o.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(o, args);
		}

		static void Quitar(Object o) {
			o.destroyed = true;
			if (o is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject g = (GameObject)o;
			objetos.Remove(g);
			foreach (Component c2 in g.components)
				c2.destroyed = true;
		}

		internal static void Avanzar(Rutina r) {
			if (!r.pasos.MoveNext()) {
				rutinas.Remove(r);
				return;
			}
			WaitForSeconds espera = r.pasos.Current as WaitForSeconds;
			r.hasta = frame + (espera == null ? 1 : (int)Math.Round(espera.seconds / Time.deltaTime));
			r.operacion = r.pasos.Current as AsyncOperation;
			if (!rutinas.Contains(r))
				rutinas.Add(r);
		}

		//Un frame: Awake, Start, FixedUpdate, Update, corrutinas, destrucciones y carga de escena.
		public static void Frame() {
			frame++;
			List<Component> activos = objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
			// Awake runs on the first frame the component is active; Unity calls it when the
			// object is created or loaded.
			foreach (Component c in activos.Where(c => !c.awoken)) {
				c.awoken = true;
				if (c is AudioSource a && a.playOnAwake)
					a.Play();
				Call(c, "Awake");
			}
			List<MonoBehaviour> scripts = activos.OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in scripts.Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			// FixedUpdate runs once per frame here, while Unity may run it zero or several times
			// per frame.
			foreach (MonoBehaviour b in scripts)
				Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in scripts)
				Call(b, "Update");
			Input.previas = new HashSet<KeyCode>(Input.keys);
			foreach (Rutina r in rutinas.ToList()) {
				if (r.dueno.destroyed)
					rutinas.Remove(r);
				else if (frame >= r.hasta && (r.operacion == null || r.operacion.isDone))
					Avanzar(r);
			}
			foreach (Object o in marcados.ToList())
				Quitar(o);
			marcados.Clear();
			AsyncOperation op = operaciones.FirstOrDefault(o => o.allowSceneActivation);
			if (op != null) {
				op.isDone = true;
				pendiente = op.escena;
			}
			if (pendiente != null) {
				string nombre = pendiente;
				pendiente = null;
				Load(nombre);
			}
		}
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel(string nombre) {
			Engine.pendiente = nombre;
		}

		public static void LoadLevel(int indice) {
			Engine.pendiente = Engine.escenas[indice].nombre;
		}

		//No carga nada hasta que se permite su activacion.
		public static AsyncOperation LoadLevelAsync(string nombre) {
			AsyncOperation op = new AsyncOperation { escena = nombre };
			Engine.operaciones.Add(op);
			return op;
		}

		public static void Quit() {
			Console.WriteLine("Quit");
			Engine.quit = true;
		}

		public static void OpenURL(string direccion) {
			Console.WriteLine("OpenURL: " + direccion);
		}
	}

	public class AsyncOperation {
		public bool allowSceneActivation;
		public bool isDone;
		internal string escena;
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float segundos) {
			seconds = segundos;
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 seconds; Unity measures deltaTime each frame.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { A, D, Space, Escape }

	//Las teclas pulsadas durante el frame; "Jump" es la barra espaciadora.
	public static class Input {
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		//Teclas pulsadas en el frame anterior.
		internal static HashSet<KeyCode> previas = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode tecla) {
			return keys.Contains(tecla);
		}

		/// <summary>
		/// Same as GetKey, so it stays true while the key is held; Unity gives true only in the
		/// frame the key went down.
		/// </summary>
		public static bool GetKeyDown(KeyCode tecla) {
			return keys.Contains(tecla);
		}

		public static bool GetKeyUp(KeyCode tecla) {
			return previas.Contains(tecla) && !keys.Contains(tecla);
		}

		/// <summary>
		/// Only Jump, read from Space, is known, and other names give false; Unity throws for a
		/// button missing from its Input Manager.
		/// </summary>
		public static bool GetButtonDown(string boton) {
			return boton == "Jump" && keys.Contains(KeyCode.Space);
		}
	}

	//Preferencias guardadas en memoria.
	public static class PlayerPrefs {
		internal static Dictionary<string, int> valores = new Dictionary<string, int>();

		public static int GetInt(string clave) {
			return valores.TryGetValue(clave, out int v) ? v : 0;
		}

		public static void SetInt(string clave, int valor) {
			valores[clave] = valor;
		}
	}
}
