/*
 * Shows one page of a set of CanvasGroups at a time and hides the rest. It starts at the page
 * matching the furthest progress saved in PlayerPrefs. rightClick and leftClick move between pages
 * 0 and 3, and Update applies the choice every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class slide : MonoBehaviour {
	private int count;
	[SerializeField] private CanvasGroup[] pages;
	// Use this for initialization
	void Start () {
		// Checked from the highest milestone down, so a player who cleared game44 starts on page 3
		// even when the earlier flags are also true.
		if (PlayerPrefs.GetString ("game44finished") == "true") {
			count = 3;
		} else if (PlayerPrefs.GetString ("game29finished") == "true") {
			count = 2;
		} else if (PlayerPrefs.GetString ("game14finished") == "true") {
			count = 1;
		} else {
			count = 0;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < pages.Length; i++) {		
			if (i != count) {
				pages[i].alpha = 0;
				pages[i].interactable = false;
				pages[i].blocksRaycasts = false;
			} else {
				pages[i].alpha = 1;
				pages[i].interactable = true;
				pages[i].blocksRaycasts = true;
			}
		}
	}

    public void rightClick()
    {
        count++;
        if (count > 3) //3 is the maximum
            count = 3;
    }

    public void leftClick()
    {
        count--;
        if (count < 0) //0 is the minimum
            count = 0;
    }
}
