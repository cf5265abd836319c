using UnityEngine;

using UnityEngine.SceneManagement;

public class StartGameMenum : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Records Start as the last scene so Escape from Menu returns here.
	/// </summary>
	void OnMouseDown() {
		if(!Input.GetKeyDown(KeyCode.Escape)){
			back.bk.receiveSceneName("Start");
			SceneManager.LoadScene("Menu");
		}

		
	}
	

}
