using UnityEngine;

/// <summary>
/// Player movement: Update turns key input into flags, FixedUpdate applies them to the Rigidbody2D.
/// </summary>
public class PlayerController : MonoBehaviour {

	public bool jump = false;
	public bool grounded = false; //Estas a nivel de suelo
	public int input;          //Parte del control, para indicar hacia donde se quiere ir segun la X (-1 izquierda, 1 derecha, 0 parado)

	private Rigidbody2D rb2d;
	private float jumpForce = 500f;
	private float moveForce = 400f;

	// Use this for initialization
	void Start () {
	
		//Inicializamos los componentes del player.
		rb2d = GetComponent<Rigidbody2D>();


	}
	
	// Update is called once per frame
	void Update () {

		//Si el player esta a nivel de suelo podrá saltar, esto lo evitamos a fin de evitar que el jugador pueda saltar infinitas veces
		if (rb2d.velocity.y == 0)
		{
			grounded = true;
			GetComponent<Animator>().SetBool("animJump", false);
		}else{
			grounded = false;
		}
        

		//Si la tecla está pulsada la ponemos a true el salto.
		if (Input.GetButtonDown("Jump"))
		{
			Jump();
		}
			


		//Si se suelta la tecla izquierda o derecha paramos al player.
		if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
		{
			stop();
		}

		//Si la tecla izquierda o derecha estan pulsadas se llama a sus destinos.

		if (Input.GetKey(KeyCode.A)) //Izquierda
		{
			moveLeft();
		}
	
		if (Input.GetKey(KeyCode.D)) //Derecha
		{
			mobeRight();
		}
		
	}

	//En cada paso fijo de la fisica aplicamos el salto y el movimiento.
	void FixedUpdate() {
		//Si el jugador puede saltar, saltará.
		if (jump){

			GetComponent<Animator>().SetBool("animJump", true);
			// At a 0.02 fixed step the jump speed is 500 * 0.02 = 10.
			rb2d.velocity = new Vector2 (rb2d.velocity.x, jumpForce * Time.deltaTime);
			jump = false;

		}

		//Movemos al personaje dependiendo de la tecla pulsada

		rb2d.velocity = new Vector2(input * moveForce * Time.deltaTime,rb2d.velocity.y);

	}


	//MOVIMIENTO

	//Nos movemos a la izquierda
	public void moveLeft() {
		input = -1;
		GetComponent<Animator>().SetBool("animWalking", true);
	}
	
	//Nos movemos a la derecha
	public void mobeRight() {
		input = 1;
		GetComponent<Animator>().SetBool("animWalking", true);
	}

	//Saltamos
	public void Jump() {
		// A jump request is dropped unless grounded was true in the last Update.
		if (grounded) {
			jump = true;
		}
	}

	//Paramos al player
	public void stop() {
		input = 0;
		GetComponent<Animator>().SetBool("animWalking", false);
	}

}
