// Stand-in for the path-finding library that AI.cs uses: a path is the straight line from start
// to end, handed to the callback on the next frame.
using UnityEngine;

namespace Pathfinding
{
	public class Path
	{
		public Vector3[] vectorPath;
		public bool error;
	}

	public delegate void OnPathDelegate(Path p);

	public static class Mathfx
	{
		/// <summary>The distance from a point to the segment from a to b.</summary>
		public static float DistancePointSegmentStrict(Vector3 a, Vector3 b, Vector3 point)
		{
			Vector3 ab = b - a;
			float len = ab.sqrMagnitude;
			float t = len < 1e-10f ? 0f : Mathf.Clamp01(Vector3.Dot(point - a, ab) / len);
			return Vector3.Distance(point, a + ab * t);
		}
	}
}

/// <summary>Finds paths for the object it is on; the answer comes on the next frame.</summary>
public class Seeker : MonoBehaviour
{
	Pathfinding.Path next;
	Pathfinding.OnPathDelegate callback;

	public void StartPath(Vector3 start, Vector3 end, Pathfinding.OnPathDelegate callback)
	{
		next = new Pathfinding.Path { vectorPath = new Vector3[] { start, end } };
		this.callback = callback;
	}

	void Update()
	{
		if (next == null) return;
		Pathfinding.Path p = next;
		next = null;
		callback(p);
	}
}
