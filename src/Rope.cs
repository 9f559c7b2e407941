using UnityEngine;

public class Rope : MonoBehaviour {

	// top [0] to bottom; the bottom joint has a Rigidbody2D
	public Transform[]				ropeJoints;
	public float					ropeLength;
	public string					ropeID;
	// a letter hanging on the rope, or none
	public LetterRopeConnection		ropeLetter;

	// where the hero hangs: the bottom joint
	public Vector3 ropeEndPosition {
		get {
			return ropeJoints[ropeJoints.Length - 1].position;
		}
	}
}
