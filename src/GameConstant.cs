/// <summary>
/// State shared across the scenes: the level being played, the gear direction (1 forward, -1
/// reverse), the wheels inside the parking spot, and how the level finished (2 won, 3 timed out).
/// </summary>
public class GameConstant {
	public static int levelNo = 1;
	public static int moveDic = 1;
	public static bool winner;
	public static bool wl1;
	public static bool wl2;
	public static bool wl3;
	public static bool wl4;
	public static bool gameFinish;
	public static int finishType;
}
