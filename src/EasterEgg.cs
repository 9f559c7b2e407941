using UnityEngine;

/// <summary>
/// A letter's easter egg.
/// </summary>
public class EasterEgg : MonoBehaviour {

	public bool					active;

	public void ResetActiveEasterEgg() {
		active						= false;
	}
}
