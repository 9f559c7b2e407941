using UnityEngine;

/// <summary>
/// The letter's rigidbody values as the level made them, so they can be restored.
/// </summary>
public class OriginalValues : MonoBehaviour {

	public float				letterMass;
	public float				letterLinearDrag;
	public float				letterGravityScale;
	public float				letterAngularDrag;
	public bool					fixedAngle;

	void Awake() {
		Rigidbody2D body			= GetComponent<Rigidbody2D>();
		if (body) {
			letterMass				= body.mass;
			letterLinearDrag		= body.drag;
			letterGravityScale		= body.gravityScale;
			letterAngularDrag		= body.angularDrag;
			fixedAngle				= body.fixedAngle;
		}
	}
}
