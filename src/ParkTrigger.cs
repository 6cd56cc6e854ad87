using UnityEngine;

/// <summary>
/// On each level's park object: keeps which of the vehicle's wheel colliders, named wl1 to wl4,
/// are inside the spot, and wins the level once all four are while the game is not finished.
/// </summary>
public class ParkTrigger : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		markWheel(other.name, true);
	}

	void OnTriggerExit(Collider other){
		markWheel(other.name, false);
	}

	private void markWheel(string wheel, bool inside){
		switch (wheel) {
		case "wl1":
			GameConstant.wl1 = inside;
			break;
		case "wl2":
			GameConstant.wl2 = inside;
			break;
		case "wl3":
			GameConstant.wl3 = inside;
			break;
		case "wl4":
			GameConstant.wl4 = inside;
			break;
		}
		if (GameConstant.wl1 && GameConstant.wl2 && GameConstant.wl3 && GameConstant.wl4 && !GameConstant.gameFinish) {
			GameConstant.winner = true;
		}
	}
}
