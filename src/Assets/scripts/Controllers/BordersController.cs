/*
 * Moves the left and right border colliders to the edges of the main camera's view at scene start,
 * leaving the top one untouched.
 */
using UnityEngine;

public class BordersController : MonoBehaviour {
	public BoxCollider2D limiteIzquierdo;
	public BoxCollider2D limiteDerecho;
	public BoxCollider2D limiteSuperior;

	// Use this for initialization
	void Start () {
		Camera cam = Camera.main;

		float alturaCamara = (2f * cam.orthographicSize);
		// Example: orthographicSize 5 and aspect 1.6 give height 10 and width 16, so the borders
		// sit at x -8 and 8.5.
		float width = alturaCamara * cam.aspect;

		limiteIzquierdo.transform.position = new Vector2(-1 * (width / 2),2);
		limiteDerecho.transform.position = new Vector2((width / 2) + 0.5f ,2);
	}
}
