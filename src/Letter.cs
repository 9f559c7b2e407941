using UnityEngine;

/// <summary>
/// A letter's data: its character, its word and its word-craft triggers.
/// </summary>
public class Letter : MonoBehaviour {

	public string				thisLetter;
	public EasterEgg			myEasterEgg;
	public LetterBehaviour		letterBehaviour;
	public Transform			masterTransform;
	public Transform			thisTransform;
	// "no_lift", "kinematik_rope_letter" or empty
	public string				specialDescription	= string.Empty;
	public bool					inTrigger;
	public bool					fixedLetter;
	// index into WordCraft.horizontalWordsLetters, -1 none
	public int					horizontalListIndex	= -1;
	public int					horizontalWCIndex	= -1;
	public Collider2D[]			wcTriggers			= new Collider2D[0];
	public float				triggerNewSizeIncrement;

	void Awake() {
		thisTransform				= transform;
	}

	public void WcTriggerEnabled(bool condition) {
		foreach (Collider2D wcTrigger in wcTriggers) {
			wcTrigger.enabled		= condition;
		}
	}

	// x of the trigger's edge on side "left" or "right"
	public float TriggerBound(int index, string side) {
		Bounds bounds				= wcTriggers[index].bounds;
		return side == "left" ? bounds.min.x : bounds.max.x;
	}
}
