/// <summary>
/// A stage's board as int[x, y]: 1 is human, 0 is zombie and any other value is a rock.
/// </summary>
public class GameStageBoard {
	private int[,] board;

	// Each row is a string of digits, the top row first.
	public GameStageBoard(string[] rows) {
		board = new int[rows[0].Length, rows.Length];
		for (int y = 0; y < rows.Length; y++) {
			for (int x = 0; x < rows[y].Length; x++) {
				board[x, y] = rows[y][x] - '0';
			}
		}
	}

	public int[,] GetBoard() {
		return board;
	}

	public int GetBoardWidth() {
		return board.GetLength(0);
	}

	public int GetBoardHeight() {
		return board.GetLength(1);
	}

	public bool checkPoint(int x, int y) {
		return x >= 0 && y >= 0 && x < GetBoardWidth() && y < GetBoardHeight();
	}

	public bool IsRock(int x, int y) {
		return board[x, y] != 0 && board[x, y] != 1;
	}

	// Flips human and zombie on the four tiles range away; the tapped tile, rocks and tiles off the
	// board stay.
	public void changePointsNearBy(int x, int y, int range) {
		flip (x + range, y);
		flip (x - range, y);
		flip (x, y + range);
		flip (x, y - range);
	}

	void flip(int x, int y) {
		if (checkPoint(x, y) && !IsRock(x, y)) {
			board[x, y] = 1 - board[x, y];
		}
	}
}
