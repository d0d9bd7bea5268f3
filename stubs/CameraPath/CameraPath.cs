// Stand-in for the Camera Path package's CameraPath: a polyline of world control points, each with a field of view, measured by length.
using System.Collections.Generic;
using UnityEngine;

public class CameraPath : MonoBehaviour {
	List<Vector3> points = new List<Vector3>();
	List<float> fieldsOfView = new List<float>();

	public void AddPoint(Vector3 point, float fieldOfView) {
		points.Add(point);
		fieldsOfView.Add(fieldOfView);
	}

	float length {
		get {
			float sum = 0;
			for (int i = 1; i < points.Count; i++) sum += Vector3.Distance(points[i - 1], points[i]);
			return sum;
		}
	}

	/// The segment at percent along the length, and how far along that segment.
	void locate(float percent, out int segment, out float along) {
		float left = Mathf.Clamp01(percent) * length;
		for (segment = 1; segment < points.Count - 1; segment++) {
			float d = Vector3.Distance(points[segment - 1], points[segment]);
			if (left <= d) break;
			left -= d;
		}
		float size = Vector3.Distance(points[segment - 1], points[segment]);
		along = size > 0 ? left / size : 0;
	}

	public Vector3 GetPathPosition(float percent, bool ignoreNormalise = false) {
		if (points.Count < 2) return points[0];
		locate(percent, out int segment, out float along);
		return Vector3.Lerp(points[segment - 1], points[segment], along);
	}

	public float GetPathFOV(float percent) {
		if (points.Count < 2) return fieldsOfView[0];
		locate(percent, out int segment, out float along);
		return fieldsOfView[segment - 1] + (fieldsOfView[segment] - fieldsOfView[segment - 1]) * along;
	}

	/// The percent of the path's point nearest to point.
	public float GetNearestPoint(Vector3 point, bool ignoreNormalise, int accuracy) {
		float best = float.MaxValue, bestPercent = 0, walked = 0, total = length;
		for (int i = 1; i < points.Count; i++) {
			Vector3 a = points[i - 1], way = points[i] - a;
			float size = way.magnitude;
			float t = size > 0 ? Mathf.Clamp01(Vector3.Dot(point - a, way) / (size * size)) : 0;
			float d = Vector3.Distance(point, a + way * t);
			if (d < best) {
				best = d;
				bestPercent = total > 0 ? (walked + t * size) / total : 0;
			}
			walked += size;
		}
		return bestPercent;
	}
}
