using UnityEngine.SceneManagement;

/// <summary>
/// Game state kept across scenes: the stage table, the stage being played and its board, and the
/// next ad.
/// </summary>
public class GameManager {
	// Each name, after "Ads_", is the name of an ad prefab.
	public enum AdsType { ClickGame, Pcitrue, Video }

	public AdsType m_AdsType;
	public GameStageBoard board;
	public game_stage_01 stage_now;
	public int gameOverNo; // step limit
	public int hintNo; // presses before the hint button shows
	public bool isTutorial;
	private int stage; // zero-based; S1Btn is stage 0

	// One stage a line: step limit, hint count, then the rows, top first (1 human, 0 zombie, 2 rock).
	// Four menu pages of 15 stages.
	private static readonly string[] stages = {
		"3 2 101 010 101",
		"5 3 100 100 110",
		"5 3 101 111 101",
		"5 3 010 100 101",
		"6 4 110 100 100",
		"6 4 001 011 110",
		"6 4 101 110 111",
		"6 4 100 010 001",
		"7 5 111 011 101",
		"7 5 111 001 000",
		"7 5 000 100 111",
		"7 5 011 010 110",
		"8 6 010 100 101",
		"8 6 010 111 010",
		"8 6 011 111 110",
		"6 4 1211 0010 0011 0010",
		"6 4 1110 1001 0101 1021",
		"6 4 1000 1100 1021 0101",
		"6 4 1011 2011 0100 1001",
		"7 5 0110 1100 1110 1020",
		"7 5 2110 1101 0110 1011",
		"7 5 0011 0112 1111 1110",
		"7 5 1010 0011 1020 1111",
		"8 6 1100 1111 0001 2000",
		"8 6 2011 0110 0101 1010",
		"8 6 1101 1011 1110 1120",
		"8 6 0101 0111 0100 1021",
		"9 7 1001 0120 0000 0110",
		"9 7 1200 1010 0110 0110",
		"9 7 0100 0101 1102 1101",
		"7 5 00111 02111 00110 01001 10110",
		"7 5 12111 11101 01211 11111 11010",
		"7 5 01011 10112 11111 00101 00210",
		"7 5 11010 11001 00101 10122 00101",
		"8 6 10110 21011 01111 20011 10111",
		"8 6 21101 10010 00110 11100 21100",
		"8 6 02110 10111 01011 10001 20001",
		"8 6 10001 11011 10022 00001 10011",
		"9 7 11011 20001 10201 10100 10011",
		"9 7 10110 11100 12000 10000 20011",
		"9 7 10011 10001 12101 00001 11011",
		"9 7 10111 12121 10100 01010 01101",
		"10 8 10100 10112 00001 10210 00111",
		"10 8 11111 11221 10110 11001 00000",
		"10 8 20010 00010 10000 12110 01011",
		"8 6 010102 121000 111100 111112 110011 100001",
		"8 6 101111 001021 010111 111110 121101 112110",
		"8 6 112111 122111 001110 000100 001101 111100",
		"8 6 010001 200000 111001 111102 111011 112111",
		"9 7 110111 121110 011001 121101 201011 111101",
		"9 7 002111 010011 000111 101111 110121 111021",
		"9 7 201001 012100 001110 000111 011211 111111",
		"9 7 101111 010112 001211 001111 001020 010010",
		"10 8 111010 011201 101121 111001 010101 101001",
		"10 8 110110 100002 210110 210101 111111 010101",
		"10 8 111211 010002 010100 020001 110101 101010",
		"10 8 010112 101111 112011 120001 011011 001111",
		"11 9 100200 100000 110121 111101 112111 100001",
		"11 9 121101 111010 022001 011101 100001 101010",
		"11 9 102112 001110 010111 101011 001111 002110",
	};

	public void ChangeStage(int stageNo) {
		stage = stageNo;
	}

	public int callCurrentStage() {
		return stage;
	}

	public void ResetBoard() {
		string[] data = stages[stage].Split(' ');
		gameOverNo = int.Parse(data[0]);
		hintNo = int.Parse(data[1]);
		board = new GameStageBoard(data[2..]);
		isTutorial = stage == 0;
	}

	// Clear when every tile that is not a rock is human.
	public bool CheckStageClear() {
		int[,] b = board.GetBoard();
		for (int y = 0; y < board.GetBoardHeight(); y++) {
			for (int x = 0; x < board.GetBoardWidth(); x++) {
				if (!board.IsRock(x, y) && b[x, y] != 1) {
					return false;
				}
			}
		}
		return true;
	}

	public void onMouseClick(int x, int y) {
		stage_now.onMouseClick(x, y);
	}

	// Home as Scenemanager.moveToScene goes: Escape back on, menu music, Escape then leads to Start.
	public void TransToMenuScene() {
		back.bk.gameObject.SetActive(true);
		AudioBox.audiobox.changeMusic("menu");
		back.bk.receiveSceneName("Start");
		SceneManager.LoadScene("Menu");
	}

	// Each trip to the ad scene shows the next ad type in turn.
	public void TransToAdsScene() {
		m_AdsType = (AdsType)(((int)m_AdsType + 1) % 3);
		SceneManager.LoadScene("Ads");
	}
}
