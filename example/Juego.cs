// Hace la parte de Unity: construye las escenas con los scripts del juego y pasa las ordenes escritas.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static glue between the stub engine and the game scripts. Iniciar registers three scene
/// builders, and each builder only creates GameObjects and fills the script fields the game reads.
/// Ejecutar turns one text command into input or a message, then advances a frame.
/// </summary>
public static class Juego {

	//Registra las escenas en el orden del build y carga la primera.
	public static void Iniciar() {
		// Invariant culture makes float.Parse in Numero and the "0.##" output in Mostrar use a dot
		// as the decimal separator on any machine, so "13.99" parses the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Registration order fixes the scene indices (loading 0, intro 1, playing 2), which
		// Application.loadedLevel and LoadLevel(int) rely on and the tests check.
		Engine.AddScene("loading", Cargando);
		Engine.AddScene("intro", Intro);
		Engine.AddScene("playing", Partida);
		Engine.Load("loading");
	}

	/// <summary>
	/// Passing activo false leaves the object inactive. GameObject.Find and Engine.Frame then skip
	/// it and its children until a script calls SetActive(true).
	/// </summary>
	static GameObject Objeto(string nombre, float x = 0, float y = 0, GameObject padre = null, bool activo = true) {
		GameObject o = new GameObject(nombre, padre);
		o.transform.position = new Vector2(x, y);
		o.SetActive(activo);
		return o;
	}

	static Text Texto(string nombre, GameObject padre = null) {
		Text t = Objeto(nombre, 0, 0, padre).AddComponent<Text>();
		// Each text reads "-" until a script writes it, so Mostrar prints "-" for texts never set.
		t.text = "-";
		return t;
	}

	static AudioSource Sonido(string nombre, GameObject padre) {
		return Objeto(nombre, 0, 0, padre).AddComponent<AudioSource>();
	}

	static void Cargando() {
		Objeto("Cargando").AddComponent<loadingMainScene>();
		GameObject canvas = Objeto("CanvasSonido");
		canvas.AddComponent<dontDestroy>();
		// The button starts inactive, so Engine.Frame wakes none of its components, including the
		// playOnAwake sound, until something activates it.
		GameObject boton = Objeto("BotonSonido", 0, 0, canvas, false);
		boton.AddComponent<Button>();
		boton.AddComponent<Image>();
		boton.AddComponent<AudioSource>().playOnAwake = true;
		soundButton sb = boton.AddComponent<soundButton>();
		// These sprites are only named, and Mostrar and the tests read that name to tell which
		// image soundButton chose.
		sb.imagenON = new Sprite { name = "on" };
		sb.imagenOFF = new Sprite { name = "off" };
	}

	static void Intro() {
		MainMenu menu = Objeto("Menu").AddComponent<MainMenu>();
		menu.bestOf = Texto("MatchLength");
		menu.gameModeText = Texto("GameMode");
		menu.dificultadText = Texto("Difficulty");
		menu.TablaRecords = Objeto("TablaRecords");
		// The three record lists are children of TablaRecords, so hiding the table also hides them
		// through activeInHierarchy.
		menu.listadoPosicion = Texto("ListadoPosicion", menu.TablaRecords);
		menu.listadoNames = Texto("ListadoNames", menu.TablaRecords);
		menu.listadoPoints = Texto("ListadoPoints", menu.TablaRecords);
		menu.FondoAlpha = Objeto("FondoAlpha");
		menu.bestOfButton = Objeto("BestOfButton");
		menu.diffButton = Objeto("DiffButton");
		menu.scrollCredits = Objeto("Creditos");
		menu.scrollCredits.AddComponent<SalirCreditos>();
		// Speeds 1 and 2 are the per-second rates the cloud tests multiply by frames and
		// deltaTime.
		Objeto("Nube", -10, 3).AddComponent<movimientoNube>().speed = 1;
		Objeto("NubePeque", -12, 4).AddComponent<movimientoNubePeque>().speed = 2;
	}

	static void Partida() {
		Camera cam = Objeto("Main Camera").AddComponent<Camera>();
		// Size 5 with aspect 16/9 gives a half width of 5 × 16/9 = 80/9 ≈ 8.89, where the border
		// test expects LimiteIzquierdo.
		cam.orthographicSize = 5;
		cam.aspect = 16f / 9;
		GameObject bordes = Objeto("Bordes");
		BordersController bc = bordes.AddComponent<BordersController>();
		bc.limiteIzquierdo = Objeto("LimiteIzquierdo", 0, 0, bordes).AddComponent<BoxCollider2D>();
		bc.limiteDerecho = Objeto("LimiteDerecho", 0, 0, bordes).AddComponent<BoxCollider2D>();
		bc.limiteSuperior = Objeto("LimiteSuperior", 0, 6, bordes).AddComponent<BoxCollider2D>();

		GameObject pelota = Objeto("Pelota", -5, 2);
		pelota.AddComponent<Rigidbody2D>();
		pelota.AddComponent<CircleCollider2D>().radius = 0.5f;
		// The controller sits on the ball, so tests reach it with Find("Pelota"), and each rebuild
		// of this scene makes a new one.
		GameController gc = pelota.AddComponent<GameController>();
		gc.endMenu = Objeto("MenuFinal", 0, 0, null, false);
		// This block is a child of endMenu, so it stays hidden while endMenu is inactive.
		gc.sendScoreBlock = Objeto("EnviarPuntuacion", 0, 0, gc.endMenu);
		gc.fondoAlpha = Objeto("FondoAlpha", 0, 0, null, false);
		gc.AnimacionPunto = Objeto("AnimacionPunto");
		gc.AnimacionFalta = Objeto("AnimacionFalta");
		gc.sonidoBallHit = Sonido("SonidoPelota", pelota);
		gc.sonidoSilvato = Sonido("Silbato", pelota);
		gc.marcador = Texto("Marcador");

		foreach (string nombre in new[] { "Player1", "Player2" }) {
			GameObject p = Objeto(nombre, nombre == "Player1" ? -5 : 5, -3);
			p.AddComponent<Rigidbody2D>();
			p.AddComponent<Animator>();
			p.AddComponent<PlayerController>();
			// This runs on each pass, so after the loop gc.p2 holds Player2, the last name.
			gc.p2 = p;
		}
		// Only Player2 gets the AI, which is handed the ball to follow.
		gc.p2.AddComponent<IAControllerV3>().pelota = pelota;
		Objeto("SueloP1", -5, -4).AddComponent<BoxCollider2D>();
		Objeto("SueloP2", 5, -4).AddComponent<BoxCollider2D>();
	}

	static float Numero(string s) {
		// Malformed text throws FormatException out of Ejecutar.
		return float.Parse(s);
	}

	//Cada orden, salvo frames y show, corre despues un frame.
	public static void Ejecutar(string linea) {
		// Blank lines give an empty array, so FirstOrDefault is null and the line falls to
		// default.
		string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// For commands whose words are not names, such as "frames 10" or "key D", a and b are
		// simply null and unused.
		GameObject a = p.Length > 1 ? GameObject.Find(p[1]) : null;
		GameObject b = p.Length > 2 ? GameObject.Find(p[2]) : null;
		switch (p.FirstOrDefault()) {
			// A negative count runs no frames, and the loop stops early once Application.Quit sets
			// Engine.quit.
			case "frames" when p.Length > 1 && int.TryParse(p[1], out int n):
				for (int i = 0; i < n && !Engine.quit; i++)
					Engine.Frame();
				return;
			case "show":
				Mostrar();
				return;
			// The key stays in Input.keys for exactly one frame, because it is cleared after the
			// Frame call below.
			case "key" when p.Length > 1 && Enum.TryParse(p[1], out KeyCode tecla):
				Input.keys.Add(tecla);
				break;
			case "click" when a != null && p.Length > 2:
				a.SendMessage(p[2]);
				break;
			// Enter and then exit reach both objects within one command, before the frame runs.
			case "hit" when a != null && b != null:
				foreach (string m in new[] { "OnCollisionEnter2D", "OnCollisionExit2D" }) {
					a.SendMessage(m, new Collision2D { gameObject = b });
					b.SendMessage(m, new Collision2D { gameObject = a });
				}
				break;
			case "trigger" when a != null && b != null:
				a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
				break;
			case "place" when a != null && p.Length > 3:
				a.transform.position = new Vector2(Numero(p[2]), Numero(p[3]));
				// Velocity changes only when both speed words are given and the object has a body.
				// For example, "place Pelota 0 0 20 -20" moves the ball to (0, 0) with velocity
				// (20, -20).
				if (p.Length > 5 && a.GetComponent<Rigidbody2D>() != null)
					a.GetComponent<Rigidbody2D>().velocity = new Vector2(Numero(p[4]), Numero(p[5]));
				break;
			// Unknown or malformed commands return without a frame, so they never advance the
			// game.
			default:
				Console.WriteLine("unknown: " + linea);
				return;
		}
		Engine.Frame();
		// Engine.Frame copied the keys into Input.previas before this clear, so GetKeyUp reports
		// the release on the next frame.
		Input.keys.Clear();
	}

	//Escribe cada objeto activo del mundo.
	static void Mostrar() {
		foreach (GameObject o in Engine.objetos.Where(o => o.activeInHierarchy)) {
			// "0.##" gives at most two decimals and drops trailing zeros: 4.962 prints as 4.96 and
			// 5 as 5.
			string s = $"{o.name} ({o.transform.position.x:0.##}, {o.transform.position.y:0.##})";
			Rigidbody2D rb = o.GetComponent<Rigidbody2D>();
			if (rb != null)
				s += $" v({rb.velocity.x:0.##}, {rb.velocity.y:0.##})";
			if (o.GetComponent<Text>() != null)
				s += $" \"{o.GetComponent<Text>().text}\"";
			if (o.GetComponent<Animator>() != null && o.GetComponent<Animator>().flags.Count > 0)
				s += " " + string.Join(" ", o.GetComponent<Animator>().flags);
			if (o.GetComponent<AudioSource>() != null && o.GetComponent<AudioSource>().isPlaying)
				s += " playing";
			if (o.GetComponent<Image>() != null && o.GetComponent<Image>().sprite != null)
				s += " sprite " + o.GetComponent<Image>().sprite.name;
			Console.WriteLine(s);
		}
	}
}
