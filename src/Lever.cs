using UnityEngine;

public class Lever : MonoBehaviour {

	public bool					pulled;

	// a lever is pulled once
	public void PullLeverIfPossible() {
		if (!pulled) {
			pulled					= true;
		}
	}
}
