using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level state shared by the game's scripts. The level sets the body form, layers, masks,
/// brightness and bounds before the hero wakes.
/// </summary>
public static class World {

	public enum LayerNames {
		main
	}

	//saved body form
	public static bool							debugHeroConfig;
	public static bool							bodyAndHead;
	public static bool							headBodyAndFeet;
	public static bool							completeHero;

	public static Dictionary<LayerNames, int>	layerIndexes		= new Dictionary<LayerNames, int>();
	public static LayerMask						staticGroundLayer;
	public static LayerMask						staticJustGround;

	public static AudioSource[]					audioSources;

	public static Transform						letterBeingTouched;
	public static Transform						letterLifted;
	public static bool							heroIsIntoxicated;

	//brightness
	public static float							mainBrightness;
	public static SpriteRenderer[]				worldRenderers;
	public static float							renderBrightness	= 1.0f;

	/// <summary>
	/// Tints every world renderer with color and keeps the brightness for renderers that
	/// read it.
	/// </summary>
	public static void ChangeRenderColor(Color color, float brightness) {
		renderBrightness						= brightness;
		if (worldRenderers != null) {
			foreach (SpriteRenderer worldRenderer in worldRenderers) {
				worldRenderer.color				= color;
			}
		}
	}

	/// <summary>
	/// The level's rectangle; without bounds set, nothing is outside.
	/// </summary>
	public static class Boundaries {
		public static float						minX				= float.NegativeInfinity;
		public static float						maxX				= float.PositiveInfinity;
		public static float						minY				= float.NegativeInfinity;
		public static float						maxY				= float.PositiveInfinity;

		public static bool IsOutside(HeroController hero) {
			Vector3 position					= hero.transform.position;
			return position.x < minX || position.x > maxX || position.y < minY || position.y > maxY;
		}
	}
}
