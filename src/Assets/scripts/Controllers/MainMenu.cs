using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Menu scene: preloads the playing scene on start and edits the match settings held in
/// GlobalVariables.
/// </summary>
public class MainMenu : MonoBehaviour {

	private AsyncOperation async;

    public Text bestOf;
	public Text gameModeText;
	public Text dificultadText;

	public GameObject TablaRecords;
	public GameObject FondoAlpha;
	public GameObject bestOfButton;
	public GameObject diffButton;
	public GameObject scrollCredits;

	//Textos del panel de mejores puntuaciones.
	public Text listadoPosicion;
	public Text listadoNames;
	public Text listadoPoints;


    //Variables del sonido
    private GameObject canvasSonido;
    private Button botonSonido;


    private string tmpPos =string.Empty;
	private string tmpNames =string.Empty;
	private string tmpPoints =string.Empty;


	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			exitGame();
		}
	}

	void Start(){
		// Starts the background load at once; the scene only switches when ActivateScene is
		// called.
		startGame ();
		bestOf.text = "Match Length: "+GlobalVariables.bestOf + " points";
		gameModeText.text = "Game Mode: "+GlobalVariables.modo;
		dificultadText.text = "Difficulty: "+GlobalVariables.dificultad;
		TablaRecords.SetActive(false);
		scrollCredits.SetActive(false);

		FondoAlpha.SetActive(false);

		if (GlobalVariables.modo == GlobalVariables.gameMode.Single) { //Si estamos en single player se esconden los botones del numero de puntos que tiene que ganar el player y la dificultad, al no afectar la dificultad en el modo individual
			bestOfButton.SetActive(false);
			diffButton.SetActive(false);
		}


        canvasSonido = GameObject.Find("CanvasSonido");

        if(canvasSonido != null)
        {
            // includeInactive is true so the button is found even while hidden, and it is then
            // shown.
            botonSonido = canvasSonido.transform.GetComponentInChildren<Button>(true);
            botonSonido.gameObject.SetActive(true);

            // MUSIC_ON reads 0 when never saved, so music stays off until the player turns it on.
            if(PlayerPrefs.GetInt("MUSIC_ON") == 1 && !botonSonido.GetComponent<AudioSource>().isPlaying) {
                botonSonido.GetComponent<AudioSource>().Play();
            }
        }
        



    }

	//Metodo que precarga el juego
	public void startGame() {
		StartCoroutine("loadScene");
	}

	//Corrutina para cargar el fondo de la siguiente pantalla pausando la ejecucion un tiempo.
	public IEnumerator loadScene() {
		async = Application.LoadLevelAsync ("playing");
        // With activation held back the load never completes, so this coroutine waits until
        // ActivateScene.
        async.allowSceneActivation = false;
		yield return async;
	}

	//Metodo para activar la escena precargada y poder hacer la transicion con el efecto de opacidad.
	public void ActivateScene() {
		// Requires loadScene to have run; async is only assigned there.
		async.allowSceneActivation = true;
    }

	//Metodo del juego para cambiar el numero de puntos que ha de ganar el player
	public void changeMatchLength(){
		// Cycles 5, 10, 15 and back to 5; starting from 10 it goes to 15, then 5.
		if (GlobalVariables.bestOf+5 > 15) { //Si el numero de puntos + 5 es mayor a 15 lo ponemos en su primer estado
			GlobalVariables.bestOf = 5;
		} else { //En caso contrario le asignamos mas puntos.
			GlobalVariables.bestOf = GlobalVariables.bestOf+5;
		}

		bestOf.text = "Match Length: "+ GlobalVariables.bestOf+ " points";
	}

	//metodo que controla la dificultad de nuestro juego
	public void changeDiff(){
		// Cycles Easy, Normal, Hard and back to Easy; relies on the enum values 0, 1 and 2.
		if ((int)GlobalVariables.dificultad +1 > 2) { //Si superamos el rango de dificultad la ponemos en su primer estado.
			GlobalVariables.dificultad = GlobalVariables.difficulty.Easy;
		} else {
			GlobalVariables.dificultad = (GlobalVariables.difficulty)((int)GlobalVariables.dificultad + 1);
		}
		dificultadText.text = "Difficulty: "+GlobalVariables.dificultad;
	}


	//Metodo para cambiar el modo de juego
	public void changeGameMode(){
		// Toggles between vsAI (0) and Single (1); adding a mode means changing the limit of 1.
		if ((int)GlobalVariables.modo + 1 > 1) { //Si pasamos del limite volvemos al principio
			GlobalVariables.modo = GlobalVariables.gameMode.vsAI; 
		} else {
			GlobalVariables.modo = (GlobalVariables.gameMode)((int)GlobalVariables.modo + 1); //Aumentamos 1 el modo en caso de que sea dentro del rango permitido.
		}

		gameModeText.text = "Game Mode: "+GlobalVariables.modo;
		if (GlobalVariables.modo == GlobalVariables.gameMode.Single) { //En caso de que el modo de juego sea en "single" ocultamos los menus de configuracion de los puntos que ha de ganar el player y la dificultad del mismo, ya que no hay IA.
			bestOfButton.SetActive(false);
			diffButton.SetActive(false);
		} else {
			bestOfButton.SetActive(true);
			diffButton.SetActive(true);
		}
	}

	//Metodo llamado desde un botón en el main menu para abrir la pagina de facebook del desarrollador
	public void openFacebook(){
		Application.OpenURL ("https://www.facebook.com/examplestudio/");
	}
	
	//Mostramos los records
	public void ShowRecords(){

		//Pasamos las listas de records a los textos del panel
		listadoPosicion.text = tmpPos;
		listadoNames.text = tmpNames;
		listadoPoints.text = tmpPoints;

		//Mostramos u ocultamos la tabla
		TablaRecords.SetActive(!TablaRecords.activeInHierarchy);
		FondoAlpha.SetActive(!FondoAlpha.activeInHierarchy);
	}
	
	//Abrimos la web de twitter del juego
	public void openTwitter(){
		Application.OpenURL ("https://twitter.com/examplestudio");
	}

	//Salimos del juego, en caso de haber llamado con exito al menu de quit se ira, en caso de que estemos en unity nos salltara error pero no es problema realmente.
	public void exitGame(){
		Application.Quit ();
	}

	//Mostramos los creditos del juego.
	public void showCredits() {
		scrollCredits.SetActive(true);
	}

	//Ocultamos los creditos del juego y volvemos  a la pantalla de nuevo.
	public void exitCredits(){
		scrollCredits.SetActive(false);
	}
}
