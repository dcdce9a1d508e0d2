using UnityEngine;

public class movimientoNube : MonoBehaviour {
	
	public float speed; //Velocidad de la nube
	private Vector3 movimiento;  //Direccion a la que ira nuestra nube.
	private Vector3 posInicial; //Posición de nuestra nube
	private static GameObject instancia = null; //Instancia de nuestra nube para no duplicarla.
	
	// Awake is called when the script instance is being loaded.
	void Awake() {
		// Keeps one cloud across scenes: the first is kept, later copies from reloaded scenes are
		// destroyed.
		if (instancia == null) {
			instancia = gameObject;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
		//Inicializamos el movimiento de nuestra nube y su posicion inicial una vez que ha sido cargada.
		movimiento = new Vector3 (speed, 0, 0); 
		posInicial = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		//Movemos nuestra nube por el eje X hasta llegar a un limite que pasa a hacer que se ponga en su posicion inicial y se repita todo de nuevo.
		transform.position += movimiento * Time.deltaTime;
		// Wraps to the start position once x passes 14; a speed of zero or less never wraps.
		if (this.transform.position.x > 14)
			this.transform.position = posInicial;

	}
}
