using UnityEngine;

/// <summary>
/// The machine a display drives; its timer counts the time toward its next object.
/// </summary>
public class UseMachine : MonoBehaviour {

	public float				instantiationTimer;

	void Update() {
		instantiationTimer			+= Time.deltaTime;
	}

	public void ResetInstantiationTimer() {
		instantiationTimer			= 0.0f;
	}
}
