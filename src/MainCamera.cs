using UnityEngine;

/// <summary>
/// The main camera's effects: the blur behind the scrambler and the sting effect of intoxication.
/// </summary>
public class MainCamera : MonoBehaviour {

	public bool					blurred;
	public bool					stingEffect;

	// 1 blurs in, -1 blurs out
	public void ToggleBlurMainCamera(int direction) {
		blurred						= direction > 0;
	}

	public void EndStingEffect() {
		stingEffect					= false;
	}
}
