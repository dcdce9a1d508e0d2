using UnityEngine;
using System.Collections; 
using UnityEngine.UI;

/// <summary>
/// Sits on the ball: clamps its speed and scores each collision according to GlobalVariables.modo.
/// </summary>
public class GameController : MonoBehaviour {

	public GameObject endMenu;
	public GameObject fondoAlpha;
	public GameObject AnimacionPunto;
	public GameObject AnimacionFalta;
	public AudioSource sonidoBallHit;
	public AudioSource sonidoSilvato;

	public GameObject sendScoreBlock;

	public GameObject p2;

	public Text marcador;

	public Collision2D sueloP1;
	public Collision2D sueloP2;

	public int hitBySamePlayer = 0;

	public bool playing =true; //True si la pelota esta en juego o False si la persona o la maquina han ganado el punto.

	public string lastTouchedBy ="none"; //Para saber quien ha tocado la pelota por ultima vez.

	private float posx; 
	private float posxant; 
	private float posy; 
	private float posyant; 
	private Vector2 vel; 
	private Rigidbody2D rb2d; //Rigid body de la pelota
	private RaycastHit2D hit;

	//VELOCIDAD MAXIMA POR LOS EJES X Y Y
	private int maxvelx = 14; 
	private int maxvely = 14;




	// Use this for initialization
	void Start () {
		AnimacionPunto.SetActive(false);
		AnimacionFalta.SetActive(false);
		if(GlobalVariables.modo == GlobalVariables.gameMode.vsAI)
			marcador.text = GlobalVariables.puntuacionP1 + " - "+ GlobalVariables.puntuacionP2; //Escribimos el marcador
		else
			marcador.text = "Points: "+GlobalVariables.puntuacionSingle;

		rb2d = GetComponent<Rigidbody2D>(); //Cargamos el componente de rigidbody al iniciar la escena.

	}
	
	/// <summary>
	/// Each axis is clamped on its own to ±14, so a diagonal speed can still reach about 19.8 (14 *
	/// √2).
	/// </summary>
	void FixedUpdate () {

		//HACEMOS QUE EN CASO DE QUE LA PELOTA LLEGUE A UNA CIERTA VELOCIDAD MAXIMA SE AJUSTE A LO MAXIMO QUE PODEMOS CONTROLARLA.


		if (GetComponent<Rigidbody2D>().velocity.x > maxvelx)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(maxvelx,GetComponent<Rigidbody2D>().velocity.y);
		} else if (GetComponent<Rigidbody2D>().velocity.x < (maxvelx) * -1) {
			GetComponent<Rigidbody2D>().velocity = new Vector2((maxvelx) * -1, GetComponent<Rigidbody2D>().velocity.y);
		} 
		
		if (GetComponent<Rigidbody2D>().velocity.y > maxvely)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x,maxvely);
		} else if (GetComponent<Rigidbody2D>().velocity.y < (maxvely) * -1) {
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x,(maxvely) * -1);
		} 

		
	}
	
	/// <summary>
	/// Floors must be named exactly SueloP1 or SueloP2; any object whose name contains Player
	/// counts as a player touch.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {

		//En caso de que la pelota este muerta, las colisiones no haran nada
		if(!playing)
			return;

		sonidoBallHit.Play ();

		//En caso de que toque el suelo, sonara el silbato y se sumara un punto a la puntuacion correspondiente.  

		if(coll.gameObject.name == "SueloP1" || coll.gameObject.name == "SueloP2")
			sonidoSilvato.Play ();

		// In vsAI, landing on a player's own floor gives the point to the other side.
		if(GlobalVariables.modo == GlobalVariables.gameMode.vsAI){
			if (coll.gameObject.name == "SueloP1")
		    {
				GlobalVariables.puntuacionP2++;
				AnimacionPunto.SetActive(true);
				punto();
			}
			else if(coll.gameObject.name == "SueloP2")
		    {

				GlobalVariables.puntuacionP1++;
				AnimacionPunto.SetActive(true);
				punto();
			}
			else if(coll.gameObject.name.Contains("Player"))//ha tocado un jugador
			{ 
				// hitBySamePlayer counts consecutive touches by one name; a touch by a different
				// player resets it to 1.
				if(coll.gameObject.name == lastTouchedBy)
					hitBySamePlayer++;
				else{
					lastTouchedBy = coll.gameObject.name;
					hitBySamePlayer = 1;
				}



				// The fourth consecutive touch is the first one penalised.
				if(hitBySamePlayer > 3){ //Castigado por darle mas de 3 veces seguidas.
					sonidoSilvato.Play ();


					// Any name other than Player1 gives the point to P1.
					if(lastTouchedBy == "Player1")
						GlobalVariables.puntuacionP2++; //Si la ha tocado el jugador 1 se para y ponemos un punto al jugador 2.
					else
						GlobalVariables.puntuacionP1++;

					AnimacionFalta.SetActive(true);
					punto();
				}


			}
		}else if (GlobalVariables.modo == GlobalVariables.gameMode.Single){

			//Si ha rebotado en el suelo se acaba el juego
			if (coll.gameObject.name == "SueloP1" || coll.gameObject.name == "SueloP2"){
				// Ends the round without calling punto, so the level is not reloaded.
				playing = false;
				endMenu.SetActive(true);
				fondoAlpha.SetActive(true);
			}
			//Si ha rebotado en el player
			else if(coll.gameObject.name.Contains("Player")){
				if(coll.gameObject.name == lastTouchedBy)
					hitBySamePlayer++;
				else{
					// Points are only added when the toucher changes, so repeated hits by one
					// player score nothing.
					lastTouchedBy = coll.gameObject.name;
					hitBySamePlayer = 1;
					GlobalVariables.puntuacionSingle++;
					marcador.text = "Points: "+GlobalVariables.puntuacionSingle;
				}

				if(hitBySamePlayer > 3){ //Si el player ha chocado mas de 3 veces consecutivas pierde
					playing = false;
					AnimacionFalta.SetActive(true);
					sonidoSilvato.Play ();
					endMenu.SetActive(true);
					fondoAlpha.SetActive(true);
					AnimacionFalta.SetActive(true);
				}

			}


		}

	}


	void OnCollisionExit2D(Collision2D coll){
		if(coll.gameObject.name.Contains("Player")){
			lastTouchedBy = coll.gameObject.name;
		}

	}


    //Esta corrutina tiene que ser llamada al final de la ronda (o cuando sea que reanude la ejecución del juego) porque los scripts del la IA o el player se pararán hasta el siguiente lanzamiento
    IEnumerator reiniciarLevel() {

        yield return new WaitForSeconds(2);
		// Reloads the current scene; the static scores in GlobalVariables keep their values across
		// the reload.
		Application.LoadLevel(Application.loadedLevel);
	


	}

	//Cuando se da un punto se ejecuta este metodo en el que se comprueba quien es el ganador.
	void punto(){
		// Cleared first so no later collision can score while the level waits to reload.
		playing = false;
		// The match ends when either score reaches bestOf; with bestOf 10 a score of 10 - 7 ends
		// it.
		if (GlobalVariables.puntuacionP1 < GlobalVariables.bestOf && GlobalVariables.puntuacionP2 < GlobalVariables.bestOf)
		{
			//La partida continua

			marcador.text = GlobalVariables.puntuacionP1 + " - " + GlobalVariables.puntuacionP2;

			System.GC.Collect();
			StartCoroutine(reiniciarLevel());

		}else{
			//La final
			endMenu.SetActive(true);
			fondoAlpha.SetActive(true);
			// Only reached from vsAI scoring; Single mode shows endMenu without touching this
			// block.
			sendScoreBlock.SetActive(false);
        }
	}
	
}
