/*
 * Serializable pair of 2D vectors holding minimum and maximum corner values.
 */
using UnityEngine;

[System.Serializable]
public class Boundary {
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
