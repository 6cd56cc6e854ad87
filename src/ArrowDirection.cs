using UnityEngine;

/// <summary>
/// Arrow that turns every frame to face the level's parking spot.
/// </summary>
public class ArrowDirection : MonoBehaviour {
	private GameObject park;

	public void currentPark(GameObject obj){
		park = obj;
	}

	void Update () {
		if (park != null) {
			transform.LookAt(park.transform);
		}
	}
}
