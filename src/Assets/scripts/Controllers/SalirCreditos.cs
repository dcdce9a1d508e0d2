using UnityEngine;

public class SalirCreditos : MonoBehaviour {


    //Desde nuestra pantalla de creditos nos lleva a la pantalla principal. 
    public void showMainScreen() {
		// Loads the scene by the name intro, which must be in the build.
		Application.LoadLevel("intro");
	}

}
