/*
 * Builds and runs one grid puzzle stage from the board held by the GameManager singleton. Start
 * registers the stage, resets the board, makes one tile per cell under this transform, scales the
 * stage by row count and paints every tile's sprites. Clicks go through onMouseClick: it skips
 * rocks, reports the press to the SceneManager object, lets the board change the nearby cells, and
 * plays an effect and a sound on each in-range neighbour. It then repaints and checks for a win or
 * a loss. isMouseClickEnable gates all input and is switched by the tutorial, by pausing and by
 * the end of the game.
 */
using UnityEngine;
using System.Collections;

public class game_stage_01 : MonoBehaviour {
	private System.Random rnd;
    /// <summary>
    /// Cleared when a tutorial starts, on a win or a loss, and flipped by paused; endTutorial sets
    /// it again.
    /// </summary>
    private bool isMouseClickEnable = true;


    /// <summary>
    /// Keeps every tile made by CreateBoardInst so that ClearAllBoardInst can destroy them all.
    /// </summary>
    private System.Collections.Generic.List<GameObject>	m_goList_BoardInst = new System.Collections.Generic.List<GameObject>();


    /// <summary>
    /// Finds the object by its scene path and quietly does nothing if the object or its
    /// SpriteRenderer is missing; the sprite is loaded from Resources on each call.
    /// </summary>
    void changeImageToHuman(string targetName) {
		GameObject image = GameObject.Find (targetName);
		if (image == null) {
			return;
		}
		SpriteRenderer sr = image.GetComponent<SpriteRenderer> ();
		if (sr == null) {
			return;
		}		
		sr.sprite = Resources.Load <Sprite> ("Texture/hvz-human");
	}

	void changeImageToZombie(string targetName) {
		GameObject image = GameObject.Find (targetName);
		if (image == null) {
			return;
		}
		SpriteRenderer sr = image.GetComponent<SpriteRenderer> ();
		if (sr == null) {
			return;
		}
		sr.sprite = Resources.Load <Sprite> ("Texture/hvz-zombie");
	}

    void changeImageToRock(string targetName) {
        GameObject image = GameObject.Find(targetName);
        if (image == null) {
            return;
        }
        SpriteRenderer sr = image.GetComponent<SpriteRenderer>();
        if (sr == null) {
            return;
        }
        sr.sprite = Resources.Load<Sprite>("Texture/rock");
    }


	/// <summary>
	/// The format pads type with a leading 0, so type 4 loads the sprite ending "-04"; only
	/// single-digit types give two digits.
	/// </summary>
	void changeImageToBackBoard(string targetName, int type) {
		GameObject image = GameObject.Find (targetName);
		if (image == null) {
			return;
		}
		SpriteRenderer sr = image.GetComponent<SpriteRenderer> ();
		if (sr == null) {
			return;
		}
		string path = string.Format ("Texture/bg/棋盤-0{0}", type);
		sr.sprite = Resources.Load <Sprite> (path);
	}

	IEnumerator showEffect(string targetName, float est) {
		// The tiles are this object's children; Transform.Find also sees the effect while it is off.
		GameObject effect = transform.Find (targetName).gameObject;
		// The effect is hidden after est seconds; if two runs overlap on one target, the first to
		// finish hides it.
		effect.SetActive(true);
		yield return new WaitForSeconds(est);	//est seconds!
		effect.SetActive(false);
	}

	/// <summary>
	/// Repaints both layers of every cell from the board array, which is indexed [x, y] to match
	/// the "board_x_y" tile names.
	/// </summary>
	void resetImages() {
		Debug.Log ("game_stage_01> resetImages");
		GameManager gameManager = Singleton<GameManager> .Instance;
		GameStageBoard board = gameManager.board;
        int[,] b = board.GetBoard();
        int W = board.GetBoardWidth();
        int H = board.GetBoardHeight();
        for (int y = 0; y < H; y++) {
            for (int x = 0; x < W; x++) {           
				string targetName = string.Format ("board_{0}_{1}/front_image", x, y);
				string targetName_back = string.Format ("board_{0}_{1}/back_image", x, y);
				Debug.Log(targetName);
				Debug.Log(targetName_back);
                int u = b[x, y];
				// Cell codes: 1 paints a human, 0 a zombie, and any other value a rock.
				if (u == 1) {
					//human
					changeImageToHuman (targetName);
				} else if (u == 0) {
					//zombie
					changeImageToZombie (targetName);
				} else {
					//rock
					changeImageToRock (targetName);
				}
				//Go for BackBoard
				 
				int typeOfBackBoard = 4;
				// Corners are tested before edges, so a corner never takes an edge frame. Example:
				// on a 3x3 board, (2,0) gets 2, (1,2) gets 7 and (1,1) keeps the interior 4. On a
				// one-column board the top cell matches x==0 first and gets 9.
				if (x == 0 && y == 0) {
					typeOfBackBoard = 9; 
				} else if (x == W-1 && y == 0) { 
					typeOfBackBoard = 2; 
				} else if (y == 0) {
					typeOfBackBoard = 1; 
				} else if (x == 0 && y == H-1) {
					typeOfBackBoard = 6; 
				} else if (x == W-1 && y == H-1) {
					typeOfBackBoard = 8; 
				} else if (y == H-1) {
					typeOfBackBoard = 7; 
				} else if (x == 0) {
					typeOfBackBoard = 3; 
				} else if (x == W-1) {
					typeOfBackBoard = 5; 
				}
				changeImageToBackBoard (targetName_back, typeOfBackBoard);
            }         
        }
	}

	/// <summary>
	/// The board must be reset before CreateMapInst reads its size. Images are set after the tiles
	/// exist because resetImages finds them by the names that CreateBoardInst gives.
	/// </summary>
	void Start () {
		GameManager gameManager = Singleton<GameManager>.Instance;
        gameManager.stage_now = this;
        gameManager.ResetBoard();
        CreateMapInst();

        resetScale();
		resetImages ();

        // The tutorial runs only in tutorial mode when no "FirstTimePlay" key is stored; clicks
        // stay off until endTutorial.
        if (gameManager.isTutorial && PlayerPrefs.HasKey("FirstTimePlay") == false) {
            isMouseClickEnable = false;
            GameObject.Find("SceneManager").SendMessage("tutorialClass");
        }
	}

    public void endTutorial() {
        isMouseClickEnable = true;
    }

	public void onMouseClick(int x, int y) {
        if (isMouseClickEnable == false) {
            Debug.Log("mouse click disabled!");
            return;
        }
		GameManager gameManager = Singleton<GameManager> .Instance;
		Debug.Log ("cliecked!");
		GameStageBoard board = gameManager.board;
        // A click on a rock is ignored and is not counted as a press.
        if (board.IsRock(x, y) == true) {
            return;
        }
        GameObject.Find("SceneManager").SendMessage("pressCounted");
        board.changePointsNearBy(x, y, 1);
		// checkPoint drops neighbours outside the board. Each effect reads the cell after the
		// change, so it shows the new state.
		addEffectOnPoint (x+1, y, board);
		addEffectOnPoint (x, y+1, board);
		addEffectOnPoint (x-1, y, board);
		addEffectOnPoint (x, y-1, board);
      
		resetImages ();

		//check end
		bool stageScore = gameManager.CheckStageClear ();
		if (stageScore == true) {
			//win
			isMouseClickEnable = false;
			GameObject.Find("SceneManager").SendMessage("WinGame");
		}

		// The loss check runs even after a win, but it needs stageScore to be false, so a click
		// cannot both win and lose.
		if (GameObject.Find("SceneManager").GetComponent<Scenemanager>().overPress() && stageScore == false) {
			//play again
			isMouseClickEnable = false;
			GameObject.Find("SceneManager").GetComponent<Scenemanager>().SendMessage("LoseGame");
		}
	}

    /// <summary>
    /// Each call flips input between accepted and ignored.
    /// </summary>
    public void paused() {
        if (isMouseClickEnable == true) {
            isMouseClickEnable = false;
        } else {
            isMouseClickEnable = true;
        }
    }

	/// <summary>
	/// Any value other than 1 takes the second branch. The component needs at least two
	/// AudioSources: index 1 plays for humans and index 0 otherwise.
	/// </summary>
	void addEffectOnPoint(int x, int y, GameStageBoard board) {
		if (board.checkPoint(x,y) == false) {
			return;
		}
		int[,] b = board.GetBoard();
		int u = b [x, y];
		if (u == 1) {
			//human
			string targetName = string.Format ("board_{0}_{1}/effect_A/Hearts", x, y);
			StartCoroutine(showEffect(targetName,1.0f));
			GetComponents<AudioSource> () [1].Play ();
		} else {
			//zombie
			string targetName = string.Format ("board_{0}_{1}/effect_B/Lights", x, y);
			StartCoroutine(showEffect(targetName,1.0f));
			GetComponents<AudioSource> () [0].Play ();
		}
	}

    public void ClearAllBoardInst() {
        if (m_goList_BoardInst == null) {
            return;
        }
        foreach (GameObject go in m_goList_BoardInst) {
            GameObject.Destroy(go);
        }
        m_goList_BoardInst.Clear();
    }


    /// <summary>
    /// The prefab is loaded on each call. Parenting to this transform lets resetScale shrink every
    /// tile. The tile's grid coordinates are copied onto its board_0_0 component.
    /// </summary>
    public void CreateBoardInst(Vector3 board_pos, string name, int x, int y) {
        Object prefabBoard = Resources.Load("Prefabs/board", typeof(GameObject));
        if (prefabBoard == null) {
            Debug.Log("CreateBoardInst> Resources Load Failed!");
            return;
        }
        GameObject go_Board = Instantiate(prefabBoard) as GameObject;
        if (go_Board != null) {
            go_Board.transform.parent = this.transform;
            go_Board.transform.localPosition = board_pos;
            go_Board.name = name;
            board_0_0 script = go_Board.transform.GetComponent<board_0_0>();
            script.pointX = x;
            script.pointY = y;
            m_goList_BoardInst.Add(go_Board);
            Debug.Log("CreateBoardInst> Add A New Board Inst!");
        } else {
            Debug.LogWarning("CreateBoardInst> Cannot Create Board!");
        }
    }


    /// <summary>
    /// Tiles are 2.56 apart, and rows go downward. For a width above 2, set_width works out to
    /// -1.28*(W-1): width 3 gives -2.56, so the columns sit at -2.56, 0 and 2.56. For a height
    /// above 2, set_height is 1.28*(H-2): height 3 puts the rows at 1.28, -1.28 and -3.84.
    /// </summary>
    public void CreateMapInst() {
        GameManager gameManager = Singleton<GameManager>.Instance;
        int [,] b = gameManager.board.GetBoard();
        int boardWidth = gameManager.board.GetBoardWidth();
        int boardHeight = gameManager.board.GetBoardHeight();
        float board_myScale = 2.56f;
        float board_rowStep = -board_myScale;
        float set_width = -1.28f;
        float set_height = 0.00f;
                
        if (boardWidth > 2) {
            set_width -= 1.28f + 1.28f * (boardWidth-3);
        }
    
        if (boardHeight > 2) {
            set_height += 1.28f + 1.28f * (boardHeight-3);
        }

        for (int y = 0; y < boardHeight; y++) {
            for (int x = 0; x < boardWidth; x++) {     
                int u = b[x, y];  
                string name = string.Format ("board_{0}_{1}", x, y);      
	          
                // Every cell gets a tile at the same position, whatever its value, rocks included.
                if (u == 1)
                {
                    //human
                    this.CreateBoardInst(
                        new Vector3( (x*board_myScale) + set_width , ( y*board_rowStep) + set_height , 0.0f), name, x, y);
                }
                else 
                {
                    //zombie
                    this.CreateBoardInst(
                        new Vector3( (x*board_myScale) + set_width , ( y*board_rowStep) + set_height , 0.0f), name, x, y);
                }                                                 
            }
        }
    }

    /// <summary>
    /// Only the row count is used: above 6 gives 0.5, 6 gives 0.6, 5 gives 0.7, 4 gives 0.8, and 3
    /// or fewer keep full size.
    /// </summary>
    void resetScale() {
        GameManager gameManager = Singleton<GameManager>.Instance;
        //Resize
        int boardHeight = gameManager.board.GetBoardHeight();
        if (boardHeight > 6) {
            this.transform.localScale = new Vector3(0.50f,0.50f,1.0f);
        } else if (boardHeight > 5 && boardHeight <= 6) {
            this.transform.localScale = new Vector3(0.60f,0.60f,1.0f);
        } else if (boardHeight > 4 && boardHeight <= 5) {
            this.transform.localScale = new Vector3(0.70f,0.70f,1.0f);
        } else if (boardHeight > 3 && boardHeight <= 4) {
            this.transform.localScale = new Vector3(0.80f,0.80f,1.0f);
        } else {
            this.transform.localScale = new Vector3(1.00f,1.00f,1.0f);
        }
    }
}
