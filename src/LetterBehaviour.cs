/*
 * Keeps a master letter's physics in line with the flags the hero sets: each FixedUpdate switches
 * all its colliders on or off and applies a pending push once. The other methods put the letter
 * back in its wrapper, test for a wall beside it, and freeze or destroy it. Awake caches the
 * Rigidbody2D and OriginalValues, so both must already be on the object when this component is
 * added.
 */
using UnityEngine;

/// <summary>
/// A master letter as the hero handles it: pushed, gripped, lifted, thrown, pushed over an edge.
/// </summary>
public class LetterBehaviour : MonoBehaviour {

	public Letter				letterScript;
	public Transform			thisTransform;
	public Rigidbody2D			thisRigisbody2D;
	public OriginalValues		originalValues;
	// wrapper the letter is carried in
	public Transform			originalParent;
	public Vector3				halfscale;

	public bool					enableColliders		= true;
	public bool					letterLifted;
	public bool					letterGripped;
	public bool					letterThrownNoColliders;
	public bool					letterIsPartOfGoo;
	public bool					absoluteFixed;
	public bool					forceKinematic;

	//throw
	public float				physcisLerpIndex;
	public float				rotationLerpIndex;
	public float				startRotation;
	public int					throwDirection;

	//push over an edge
	public bool					push;
	public int					pushDirection;
	public float				pushForce;
	public float				overEdgePushForce;

	void Awake() {
		thisTransform				= transform;
		thisRigisbody2D				= GetComponent<Rigidbody2D>();
		originalValues				= GetComponent<OriginalValues>();
	}

	void FixedUpdate() {
		// the flags the hero sets: a lifted or just thrown letter has its colliders off
		foreach (Collider2D letterCollider in GetComponents<Collider2D>()) {
			// A collider is on only when all three flags allow it. For example, enableColliders
			// true with letterLifted true turns every collider off.
			letterCollider.enabled	= enableColliders && !letterLifted && !letterThrownNoColliders;
		}
		// push is cleared in the same step, so one request adds force for a single physics step:
		// pushForce 5 with pushDirection -1 gives a force of -5 in x.
		if (push && thisRigisbody2D) {
			thisRigisbody2D.AddForce(new Vector2(pushForce * pushDirection, 0.0f));
			push					= false;
		}
	}

	public void ParentToOriginalParent(bool keepWorldPosition) {
		thisTransform.parent		= originalParent;
		if (!keepWorldPosition) {
			thisTransform.localPosition	= Vector3.zero;
		}
	}

	/// <summary>
	/// Keeps the world position, so a letter riding the moving ground stays where it is when it
	/// leaves that parent.
	/// </summary>
	public void ResetMovingGroundParenting() {
		if (thisTransform.parent && thisTransform.parent.tag == "moving_ground") {
			ParentToOriginalParent(true);
		}
	}

	/// <summary>
	/// Any direction other than "left" counts as right. The ray reaches halfscale.x + 0.05, 0.55
	/// for a 1-wide letter, and only hits ground and main layers, so other letters never count as
	/// walls.
	/// </summary>
	public bool WallHit(string direction) {
		Vector3 position			= thisTransform.position;
		Vector3 target				= position + new Vector3(direction == "left" ? -1.0f : 1.0f, 0.0f, 0.0f);
		return myClasses.Rays.RayHit(position, target, halfscale.x + 0.05f, World.staticJustGround, false) != null;
	}

	public void DestroyLetter(float delay, string effect, Object destroyer) {
		Destroy(gameObject, delay);
	}

	public void SwitchToFixedground() {
		if (thisRigisbody2D) {
			thisRigisbody2D.velocity	= Vector2.zero;
			thisRigisbody2D.isKinematic	= true;
		}
	}

	public void GoToLeapOfFaithIdLe() {
		GetComponent<Animator>().SetTrigger("lof_idle");
	}
}
