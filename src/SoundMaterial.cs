using UnityEngine;

/// <summary>
/// The material a ground sounds like; ground without one is stone.
/// </summary>
public class SoundMaterial : MonoBehaviour {

	public enum SoundMaterials {
		stone,
		wood,
		metal
	}

	public SoundMaterials		thisMaterial;
}
