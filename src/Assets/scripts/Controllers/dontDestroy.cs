using UnityEngine;

public class dontDestroy : MonoBehaviour {

	// Use this for initialization
	public void Awake () {
	
		//Hacemos que no se destruya la intro para que no se vuelva a repetir.
		DontDestroyOnLoad (this);
		print ("No destruir");
	}
	

}
