/*
 * Keeps one persistent instance, reached through bk, that remembers where Escape should lead. The
 * first instance to start claims bk, and later ones destroy themselves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class back : MonoBehaviour {

	public static back bk;
	[SerializeField] private string lastScene; //scene last visited
	
	void Start () 
	{
		if (bk != null && bk != this) {
			Destroy (this.gameObject);
		} else {
			bk = this;	
		} 
		DontDestroyOnLoad (this.gameObject);
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape)) {
			callLastScene ();
		}
	}

	void callLastScene() {
		// With no saved scene, Escape quits. A saved Start loads Start and clears the record. Any
		// other name loads Menu and saves Start, so a second Escape reaches Start.
		if (string.IsNullOrEmpty (lastScene)) {
			Application.Quit ();
		} else if (lastScene == "Start") {
			SceneManager.LoadScene ("Start");
			lastScene = null;
		} else {
			SceneManager.LoadScene ("Menu");//back to menu by default
			receiveSceneName ("Start");
		}
	}

	public void receiveSceneName(string name) 
	{
		lastScene = name;
	}
}
