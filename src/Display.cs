using UnityEngine;
using System.Collections;

/// <summary>
/// A display the hero can use; it drives a machine.
/// </summary>
public class Display : MonoBehaviour {

	public UseMachine			useMachine;
	public bool					displayActive;
	public string				displayText			= string.Empty;

	public void ActivateDisplay(bool condition, string text) {
		displayActive				= condition;
		displayText					= text;
	}

	/// <summary>
	/// Switches the display off and gives the hero back his controls in the next frame.
	/// </summary>
	public IEnumerator CancelDisplayUse() {
		ActivateDisplay(false, string.Empty);
		yield return null;
		HeroController.heroIsUsingDisplay	= false;
	}
}
