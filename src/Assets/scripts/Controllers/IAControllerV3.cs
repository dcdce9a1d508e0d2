using UnityEngine;

public class IAControllerV3 : MonoBehaviour {


	private Vector3 movimiento; //El Vector de movimiento que se aplicara al transform. 
	private float margen;
	public GameObject pelota; //Objeto pelota, para poder controlarla.
	private GameController gc;
	private float radio; //radio de la pelota
	private int direccionSalto;
	private float posx; 
	private float posxant; 
	private float posy; 
	private float posyant; 
	private Vector2 vel; 

	private Rigidbody2D rb2d;
	/// <summary>
	/// Set in each Update: true once the ball's right edge passes x = 0. predecir may clear it
	/// again before that Update.
	/// </summary>
	public bool isBallinIaTerritory = false;

	public bool jump = false;
	public bool grounded = false;

	private float maxMovementPerStep = 0.2f;
	private float posAnterior = 5;

	/// <summary>
	/// Copied from gc.playing at the end of each FixedUpdate. While it is false, Update returns
	/// early and FixedUpdate does not move the AI.
	/// </summary>
	public bool isEnabled = true;

	public string state = "";
	private float jumpForce = 500f;


	public float maxSpeed = 4f;


	// Use this for initialization
	void Start () {

		if(GlobalVariables.modo == GlobalVariables.gameMode.Single){ //Si estamos en modo individual, no creamos controlador de la IA.
			Destroy(this);
		} else {
			// Destroy is deferred to the end of the frame, so the rest of Start runs in both
			// branches and pelota must already be set.
			Destroy(GetComponent<PlayerController>());
		}

		//Inicializamos las variables que usaremos.
		rb2d = GetComponent<Rigidbody2D>();

		gc = pelota.GetComponent<GameController>();
		radio = pelota.GetComponent<CircleCollider2D>().radius;

		// Hard keeps the default of 4. Easy gives 2 and Normal gives 3.2.
		if (GlobalVariables.dificultad == GlobalVariables.difficulty.Normal) { //Ajustamos la velocidad de la IA segun la dificultad elegida.
			maxSpeed =3.2f;
		} else if (GlobalVariables.dificultad == GlobalVariables.difficulty.Easy){
			maxSpeed = 2f;
		}


	}
	
	// Update is called once per frame
	void Update () {

		//Si la IA no esta habilitada no hacemos nada.
		if (!isEnabled)
			return;

		//Comprobamos si la pelota esta en territorio de la IA o no, ya que si no esta en el territorio, la IA se mantendrá en el centro de su territorio a la espera de tocar la pelota.
		if (pelota.transform.position.x + radio > 0)
			isBallinIaTerritory = true;
		else
			isBallinIaTerritory = false;

		//El jugador no saltara a no ser que este en el suelo.
		if (rb2d.velocity.y == 0)
		{
			// The AI counts as grounded only while its vertical speed is exactly zero.
			grounded = true;
			GetComponent<Animator>().SetBool("animJump", false);
		}else{
			grounded = false;
		}
        
		//Salto de la IA.
		if(state == "jumping" && grounded == true){
			jump = true;
			state ="";
		}

		//Una vez que ha saltado quitams este estado.
		if(state == "jumping" )
		{
			// This clears the state even when the AI was not grounded, so a trigger that arrives
			// in the air is dropped.
			state = "";

		}

		
	}

	//Se ejecuta en cada paso fijo de la fisica
	void FixedUpdate(){

		//Si la pelota está en territorio de la IA y esta ha aterrizado, movemos la IA
		if(isBallinIaTerritory && isEnabled && grounded){
			// These flags come from the previous Update, because FixedUpdate runs first.
			move();
		}else if(isEnabled && grounded){//En caso de que la pelota no este en territorio de la IA, la IA esperara en el centro.
			moveToMiddle();
		}


		//Pongo a la IA en reposo, en caso de que la posicion anterior sea igual a la actual (no se este moviendo)
		if(transform.position.x == posAnterior){
			GetComponent<Animator>().SetBool("animWalking", false);
		}

		posAnterior = transform.position.x; //Guardamos la posicion anterior

		//Salto de la IA

		if (jump){
			
			GetComponent<Animator>().SetBool("animJump", true);

			//El player tiene que ser inmovil hasta saltar.
			rb2d.velocity = Vector2.zero;

			// Direction is toward the ball's side. It stays 0 when the ball has the same x or no
			// horizontal speed.
			direccionSalto = 0;

			posx = pelota.transform.position.x; 
			vel = pelota.GetComponent<Rigidbody2D>().velocity; 
			
			//Calculamos la direccion del salto y la direccion a la que le está pegando a la pelota en ese momento.
			if (posx < transform.position.x && vel.x < 0)
				direccionSalto = -1;
			if (posx < transform.position.x && vel.x > 0)
				direccionSalto = -1;
			if (posx > transform.position.x && vel.x > 0)
				direccionSalto = 1;
			if (posx > transform.position.x && vel.x < 0)
				direccionSalto = 1;

			// With deltaTime 0.02 this gives a sideways speed of 3 and an upward speed of 10.
			rb2d.velocity = new Vector2(direccionSalto * 150 * Time.deltaTime,jumpForce * Time.deltaTime);

			jump = false;
		}

		//Si el juego esta en pausa paramos al player
		if (!gc.playing)
			isEnabled = false;
		else
			isEnabled = true;

		if (!grounded  && isEnabled)
			return;

	}

	//Esta funcion hace que la IA calcule donde está la posición optima para estar y que todos los choques se produzcan en su zona central.
	private void move(){
		GetComponent<Animator>().SetBool("animWalking", true);
		// Example: ball at x 3 with vx 1 gives a prediction of 3.55 and a target of 4.05. (4.05 -
		// 5) * 2 * 0.02 = -0.038, so an Easy AI at 5 moves to 4.962.
		movimiento = (new Vector3(predecir() + radio,transform.position.y,0) - transform.position) * maxSpeed * Time.fixedDeltaTime; //El Vector de movimiento (En el metodo de la predicion incluyo su radio para que siempre la recoga del centro)
		

		// The step is capped at 0.2 per physics step in either direction.
		if(movimiento.x > maxMovementPerStep){
			movimiento.x = maxMovementPerStep;
		}else if(movimiento.x < -1 * maxMovementPerStep){
			movimiento.x = -1 * maxMovementPerStep;
		}

		transform.position += movimiento; //Movemos al personaje
	}
	
	//Si la pelota no está en territorio de la IA esta se mueve hacia el centro a la espera de la bola.
	private void moveToMiddle(){ 
		// Example: from 7 the step is (5 - 7) * 3 * 0.02 = -0.12, giving 6.88. From 10 the step
		// would be -0.3 and is capped to -0.2.
		movimiento = (new Vector3(5, transform.position.y, 0) - transform.position) * 3* Time.fixedDeltaTime; //El Vector de movimiento hacia el centro de su territorio

		if(movimiento.x > maxMovementPerStep){
			movimiento.x = maxMovementPerStep;
		}else if(movimiento.x < -1 * maxMovementPerStep){
			movimiento.x = -1 * maxMovementPerStep;
		}

		transform.position += movimiento; //Movemos al personaje
	}


	//Método donde la IA predice a la localización a la que irá la pelota
	private float predecir(){

		// Looks 15 frames ahead at the ball's current horizontal speed.
		float posx = pelota.transform.position.x + pelota.GetComponent<Rigidbody2D>().velocity.x * Time.deltaTime * 15;

		//Sumamos el radio de la pelota a la prediccion para asi que la pelota siempre la reciba en el centro
		posx += radio / 2;

		//Antes de devolver, comprobamos si se sale de su territorio la pelota, si se sale de su territorio que se mueva hacia el centro y como si no hubiera pelota. Para ello ponemos la posición de la pelota a false, pues en caso de saltar la IA lo hará en la dirección incorrecta.
		if (posx <= 0){
			// Update recomputes the flag every frame, so this holds only until then.
			isBallinIaTerritory = false;
		}

		//Devolvemos nuestra prediccion
		return posx;
	}
	
	//Método que detecta si la pelota choca con el poder de la IA de ACTIVARSE y asi poder saltar.
	void OnTriggerEnter2D(Collider2D other){ 
		// Relies on the ball object being named exactly "Pelota".
		if (other.name == "Pelota") {
			if (isBallinIaTerritory)
				state = "jumping";

		}
	}


}
