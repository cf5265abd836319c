/*
 * Drives the stage selection screen. It finds the stage buttons by name and makes sure every stage
 * has a saved finished flag. It then locks each button whose previous stage is not cleared.
 * getStageNo records the chosen stage and updates the prompt, and the start methods pass that
 * stage to GameManager before loading the normal or hard game scene. Two helpers wipe or fill the
 * saved flags and then rebuild the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageSelect : MonoBehaviour {

	[SerializeField] private int stageSelected; //stage number for select stage scene
	[SerializeField] private Text stagePromt; //prompt text on bottom
	[SerializeField] private Sprite lockSprite;
	[SerializeField] private Button[] stagesBtn;

    void Start () {
		findSceneItems ();
	}
	
	public void getStageNo(int stageNo) {
		stageSelected = stageNo; 
		stagePromt.text = "Play Stage "+stageNo+"?"; 
	}

	public void startStage() { 
		AudioBox.audiobox.changeMusic ("game");
		Singleton<GameManager>.Instance.ChangeStage (stageSelected);
		back.bk.receiveSceneName ("Menu");
		SceneManager.LoadScene("game01");
	}

    //for hard game---------------------
	public void startHardStage() { 
		AudioBox.audiobox.changeMusic ("game");
		Singleton<GameManager>.Instance.ChangeStage (stageSelected);
		back.bk.receiveSceneName ("Menu");
		SceneManager.LoadScene("game02");
	}
    //---------------

    public void findSceneItems () {
		for (int i = 0; i < stagesBtn.Length; i++) {
			// Button i is the object named S(i+1)Btn, so index 0 is S1Btn.
			stagesBtn [i] = GameObject.Find ("S"+(i+1)+"Btn").GetComponent<Button> ();
		}
        for (int i = 0; i < stagesBtn.Length; i++)
        {
            // Key names pad indexes below 10 with a zero: index 9 uses game09finished and index 10
            // uses game10finished.
            if (i + 1 < 11)
            {
                if (!PlayerPrefs.HasKey("game0" + i + "finished"))
                {
                    // Only missing flags are written, so stages already cleared keep their true
                    // value.
                    PlayerPrefs.SetString("game0" + i + "finished", "false");
                }
            }
            else
            {
                stagesBtn[i] = GameObject.Find("S" + (i + 1) + "Btn").GetComponent<Button>();
                if (!PlayerPrefs.HasKey("game" + i + "finished"))
                {
                    PlayerPrefs.SetString("game" + i + "finished", "false");
                }
            }
        }
        for (int i = 0; i < stagesBtn.Length; i++) {
            //normal level unlock
			if (i + 1 < 11) {
				// Clearing stage i unlocks button i+1; otherwise button i+1 is locked and gets the
				// lock sprite. Button 0 is never changed here, so the first stage stays playable.
				if (PlayerPrefs.GetString ("game0" + i + "finished") == "true") {
					if (i < stagesBtn.Length - 1) {
						stagesBtn [i + 1].interactable = true;
					}
				} else {
					if (i != stagesBtn.Length - 1) {
						stagesBtn [i + 1].interactable = false;
						stagesBtn [i + 1].GetComponent<Image> ().sprite = lockSprite;
					}
				}
			}
            //Hard level unlock
            else {
				if (PlayerPrefs.GetString ("game" + i + "finished") == "true") {
					if (i < stagesBtn.Length - 1) {
						stagesBtn [i + 1].interactable = true;
					}
				} else {
					if (i != stagesBtn.Length - 1) {
						stagesBtn [i + 1].interactable = false;
						stagesBtn [i + 1].GetComponent<Image> ().sprite = lockSprite;
					}
				}
			}
		}
	}

	//for development use. use to clear the record to resume the game process from the start
	public void resetStages() {
		// Deletes every PlayerPrefs key, including FirstTimePlay and all finished flags, before
		// the buttons are rebuilt.
		PlayerPrefs.DeleteAll ();
		findSceneItems ();
	}

	//for development use. unlock all the level
	public void allopen() {
		for (int i = 0; i < stagesBtn.Length; i++) {
            if (i < 10)
            {
                PlayerPrefs.SetString("game0" + i + "finished", "true");
            }
            else
            {
                PlayerPrefs.SetString("game" + i + "finished", "true");
            }
		}
		findSceneItems ();
	}
}
