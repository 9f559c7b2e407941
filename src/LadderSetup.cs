using UnityEngine;

public class LadderSetup : MonoBehaviour {

	// side of the ladder the hero holds on to: -1 left, 1 right
	public int					grippSide;
}
