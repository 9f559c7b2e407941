/*
 * Holds the level's words and light areas as shared static state, and answers whether a collider
 * or point lies in any area of a list, comparing x and y only so depth never matters.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's words and light areas: the level fills the lists.
/// </summary>
public static class WordCraft {

	public static bool					usingScrambler;
	// letters of each horizontal word, left to right
	public static List<List<Letter>>	horizontalWordsLetters	= new List<List<Letter>>();
	public static List<Bounds>			whiteBubbles			= new List<Bounds>();
	public static List<Bounds>			goldenLights			= new List<Bounds>();
	public static List<Bounds>			otherGoldenLights		= new List<Bounds>();

	public static bool WhiteBubblesIntersectWithCollider(Collider2D collider) {
		return Intersects(whiteBubbles, collider.bounds);
	}

	public static bool GoldenLightIntersectsWithCollider(Collider2D collider) {
		return Intersects(goldenLights, collider.bounds);
	}

	public static bool OtherGoldenLightIntersects(Vector3 point) {
		// A zero-size bounds makes this a point-in-area test; a point exactly on an edge counts,
		// since the comparisons include equality.
		return Intersects(otherGoldenLights, new Bounds(point, Vector3.zero));
	}

	/// <summary>
	/// Stops at the first overlapping area; an empty list gives false.
	/// </summary>
	static bool Intersects(List<Bounds> areas, Bounds bounds) {
		foreach (Bounds area in areas) {
			if (MyObjectManager.MyIntersections.ZindependentIntersection(area, bounds)) {
				return true;
			}
		}
		return false;
	}
}
