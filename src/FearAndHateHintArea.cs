using UnityEngine;

/// <summary>
/// The area of the fear and hate fight; it records which of the two the hero has absorbed.
/// </summary>
public class FearAndHateHintArea : MonoBehaviour {

	public bool					fearAbsorbed;
	public bool					hateAbsorbed;

	public void ResetAbsorbationBools() {
		fearAbsorbed				= false;
		hateAbsorbed				= false;
	}
}
