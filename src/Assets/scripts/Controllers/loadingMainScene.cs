using UnityEngine;
using System.Collections;

public class loadingMainScene : MonoBehaviour {
	private AsyncOperation async;
	private float time = 0f;

	// Use this for initialization
	void Start () {
		StartCoroutine("loadScene");
	}
	
	// Update is called once per frame
	void Update () {

		time = time + Time.deltaTime;

		// Shows this screen at least 2 seconds; async is already set in Start before the first
		// Update.
		if (time >= 2) {
			async.allowSceneActivation = true;
		}
	}


	IEnumerator loadScene() {
		async = Application.LoadLevelAsync ("intro");
		async.allowSceneActivation = false;
		yield return async;
	}
}
