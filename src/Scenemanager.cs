/*
 * Runs a play scene's UI and the flow around each stage. It counts presses against the step limit
 * and hint threshold held by GameManager and shows the win or lose panel after a short delay. It
 * records cleared stages in PlayerPrefs and plays Unity Ads videos before changing scene. Scene
 * changes also tell the persistent back object where Escape should lead and switch the AudioBox
 * music. Start must run before pressCounted or showStepLeft, because it looks up the text objects
 * by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Scenemanager : MonoBehaviour {

	//Play scenes-------------------------------------------------------------------
    [SerializeField] private GameObject WinPanel; 
	[SerializeField] private GameObject LosePanel; 
	[SerializeField] private GameObject TutorialPanel;

	AudioBox aBox; //audio box
	//set of variable related to game state
	private int pressCount;
	private Text pressCountTxt;
	private Text sceneNoTxt;

	[SerializeField] private GameObject HintBtn;
	[SerializeField] private GameObject PauseBtn;
	private int hintNo;
	private int gameOverNo;
	public bool isHardMode;
	//------------------------------------------------------------------------------

	// below are the developement for some specific method for button and game
	
	void Start () {
		aBox = GameObject.Find ("GameMusic").GetComponent<AudioBox> ();
		pressCountTxt = GameObject.Find ("PressCountTxt").GetComponent<Text> ();
		sceneNoTxt = GameObject.Find ("SceneNoTxt").GetComponent<Text> ();
		// The stored stage index starts at 0, so index 0 displays as Stage 1.
		sceneNoTxt.text = "Stage " + (Singleton<GameManager>.Instance.callCurrentStage()+1);
	}

	public void ReplayScene() {
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);

		print ("Name of activated scene is: " + SceneManager.GetActiveScene().name);
	}

	public void ReturnHome() {
		back.bk.receiveSceneName ("Start");
		SceneManager.LoadScene ("Menu");
	}

	public IEnumerator WinGame() {
        // Saved before the delay, so the stage counts as cleared even if the scene changes before
        // the panel appears.
        RecordSceneFinish();
		PauseBtn.GetComponent<Button> ().interactable = false; //disable pause button
		HintBtn.SetActive (false); // disable hint btn
		yield return new WaitForSeconds(1.5f);
		WinPanel.SetActive(true); // add Win Ui interface
		// SendMessage calls AudioBox.playSoundEffect by name, and 2 selects sound[2], the win
		// clip.
		aBox.SendMessage ("playSoundEffect", 2);
		StopCoroutine (WinGame());
	}

	public IEnumerator LoseGame() {
		// Deactivating the back object stops its Update, so Escape does nothing while the lose
		// panel is shown. moveToScene turns it back on.
		back.bk.gameObject.SetActive (false); 
		PauseBtn.GetComponent<Button> ().interactable = false;
		HintBtn.SetActive (false);
		yield return new WaitForSeconds(1.5f);
		LosePanel.SetActive (true);
		aBox.SendMessage ("playSoundEffect", 3);
		StopCoroutine (LoseGame ());
	}

	public void pressCounted() 
	{ // add one to press
		pressCount++;

		// With gameOverNo 10, three presses make the text read 7 Step left. The hint button
		// appears once the press count reaches hintNo.
		pressCountTxt.text = (Singleton<GameManager>.Instance.gameOverNo - pressCount).ToString () + " Step left";
		if (pressCount >= Singleton<GameManager>.Instance.hintNo) {
			HintBtn.SetActive (true);	
		}

	}

	public bool overPress() {
		// True as soon as the count reaches the limit, so with gameOverNo 10 the tenth press
		// already counts as over.
		if(pressCount >= Singleton<GameManager>.Instance.gameOverNo) {
			return true;
		} else {
			return false;}
	}

    void RecordSceneFinish()
    {
        int CurrStage = Singleton<GameManager>.Instance.callCurrentStage();
        // Keys are padded to two digits: stage 3 writes game03finished and stage 12 writes
        // game12finished, the same keys StageSelect reads.
        if (CurrStage < 10)
            PlayerPrefs.SetString("game0" + CurrStage + "finished", "true");
        else
            PlayerPrefs.SetString("game" + CurrStage + "finished", "true");
    }
	public void LoseReturnHome() {
		AudioBox.audiobox.stopMusic ();
		Singleton<GameManager>.Instance.TransToAdsScene ();
	}

	public IEnumerator tutorialClass() {
		PauseBtn.GetComponent<Button> ().enabled = false;
		CanvasGroup TP = TutorialPanel.GetComponent<CanvasGroup> ();
		// The panel is shown half faded for one short wait, then made fully visible and able to
		// take input.
		TP.alpha = 0.5f;
		yield return new WaitForSeconds (0.01f);
		TP.alpha = 1;
		TP.interactable = true;
		TP.blocksRaycasts = true;

	}

	public void endTutorial() {
		PlayerPrefs.SetString ("FirstTimePlay", "true");
	}

    //ADS----------------------------------------------------------
    //go to menu or replay scene
    public void showNormalAds (string aims) {
        // Stored before the ready check and read by moveToScene after the video. The value replay
        // reloads the current scene, and any other value goes to the menu. If no video is ready,
        // nothing else happens.
        targetScene = aims;
        if (Advertisement.IsReady("video"))
        { // show video
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleNVShowResult;
            Advertisement.Show("video", options);
        }
    }
  

    void HandleNVShowResult(ShowResult result)
    {
        // Finished, skipped and failed videos all lead to the same scene change.
        if (result == ShowResult.Finished)
        { // when video is all watched
            Debug.Log("Normal Video completed");
            moveToScene();
        }
        else if (result == ShowResult.Skipped)
        { // if normal video skipped
            Debug.LogWarning("Normal Video was skipped");
            moveToScene();
        }
        else if (result == ShowResult.Failed)
        { // if normal video error or none
            Debug.LogError("Video failed to show");
            moveToScene();
        }
    }
    void moveToScene()
    {
        back.bk.gameObject.SetActive(true);
        if (targetScene == "replay")
        { //load the same stage
            AudioBox.audiobox.changeMusic("game");
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        { // return home menu
            AudioBox.audiobox.changeMusic("menu");
            back.bk.receiveSceneName("Start");
            SceneManager.LoadScene("Menu");
        }
    }
    string targetScene;
    //only for skipping stage
    public void showRewardedAds () { //show video ads
		// Music is stopped before the ready check, so it stays off if no rewarded video can be
		// shown.
		AudioBox.audiobox.stopMusic();
		if (Advertisement.IsReady("rewardedVideo")) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;
			Advertisement.Show ("rewardedVideo", options);
		}
	}
	
	void HandleShowResult (ShowResult result) { 
		
		// Only a fully watched video marks the stage as cleared, which lets StageSelect unlock the
		// next stage. Skipped or failed videos just return to the menu.
		if(result == ShowResult.Finished) 
		{ // when video is all watched
			Debug.Log ("Video completed - Offer a reward to the player");
            RecordSceneFinish();
			AudioBox.audiobox.changeMusic("menu");
			back.bk.receiveSceneName ("Start");
			SceneManager.LoadScene ("Menu"); 
		}
		else if(result == ShowResult.Skipped) { // if video skipped
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");
			AudioBox.audiobox.changeMusic("menu");
			back.bk.receiveSceneName ("Start");
			SceneManager.LoadScene ("Menu"); 
		}
		else if(result == ShowResult.Failed) { // if error and unable to show
			Debug.LogError ("Video failed to show");
			AudioBox.audiobox.changeMusic("menu");
			back.bk.receiveSceneName ("Start");
			SceneManager.LoadScene ("Menu"); 
		}
	}

    public void showBannerAds()
    {
    }

    public void hideBannerAds()
    {
    }

    //!ADS---------------------------------------------
    public void showStepLeft(int stepLeft)
    {
        pressCountTxt.text = stepLeft.ToString() + " Step left";
    }
}
