using UnityEngine;

/// <summary>
/// On the parts of a letter: points to the master letter.
/// </summary>
public class LetterChilds : MonoBehaviour {

	public Transform			masterLetter;
}
