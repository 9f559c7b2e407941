using UnityEngine;

/// <summary>
/// A trap; it records that it has killed the hero.
/// </summary>
public class Strap : MonoBehaviour {

	public bool					heroKilled;

	public void HeroDied() {
		heroKilled					= true;
	}
}
