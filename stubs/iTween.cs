// Stand-in for the three members of the iTween path and tween plug-in that the game calls; the
// plug-in is not served by NuGet. The path is a Catmull-Rom curve through the transforms' positions.
using UnityEngine;

public class iTween
{
	/// <summary>The point at percent (clamped to 0..1) along the curve: 0 at the first transform, 1 at the last.</summary>
	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		int last = path.Length - 1;
		float along = Mathf.Clamp01(percent) * last;
		int section = System.Math.Min((int)Mathf.Floor(along), last - 1);
		float u = along - section;
		Vector3 b = path[section].position;
		Vector3 c = path[section + 1].position;
		// The curve's ends are extended by mirroring the neighbour point.
		Vector3 a = section > 0 ? path[section - 1].position : b * 2 - c;
		Vector3 d = section + 2 <= last ? path[section + 2].position : c * 2 - b;
		return (b * 2 + (c - a) * u + (a * 2 - b * 5 + c * 4 - d) * (u * u) + (-a + b * 3 - c * 3 + d) * (u * u * u)) * 0.5f;
	}

	/// <summary>Draws the curve as straight lines, four to each section.</summary>
	public static void DrawPath(Transform[] path, Color color)
	{
		Gizmos.color = color;
		int steps = (path.Length - 1) * 4;
		Vector3 from = PointOnPath(path, 0);
		for (int i = 1; i <= steps; i++)
		{
			Vector3 to = PointOnPath(path, (float)i / steps);
			Gizmos.DrawLine(from, to);
			from = to;
		}
	}

	/// <summary>Moves the object part of the way to the target, deltaTime / time of what is left, so it arrives over about that time.</summary>
	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		Vector3 current = target.transform.position;
		target.transform.position = current + (position - current) * Mathf.Clamp01(Time.deltaTime / time);
	}
}
