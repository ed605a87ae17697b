// Stand-in for the A* Pathfinding Project types that are not in the tree (the tree keeps its own
// interfaces and enums in Com/src/Pathfinding). There is no navmesh: a path is the straight
// line from start to end, handed to the caller's callback on the Seeker's next Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	void Awake() { active = this; }

	void OnDestroy() { if (active == this) active = null; }

	/// <summary>There are no graphs to scan.</summary>
	public void Scan() { }
}

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public List<Vector3> vectorPath = new List<Vector3>();
		public bool error;
		internal OnPathDelegate callback;
		readonly List<object> claimers = new List<object>();

		/// <summary>Marks the path failed; a pending request is then not handed back.</summary>
		public void Error() { error = true; }

		public void Claim(object owner) { if (!claimers.Contains(owner)) claimers.Add(owner); }

		public void Release(object owner) { claimers.Remove(owner); }
	}

	public class ABPath : Path
	{
		public Vector3 originalStartPoint;
		public Vector3 originalEndPoint;
	}

	public class Seeker : MonoBehaviour
	{
		public StartEndModifier startEndModifier = new StartEndModifier();
		Path current;
		bool pending;

		/// <summary>Asks for a path; a request still waiting is dropped.</summary>
		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback = null)
		{
			if (pending && current != null) current.Error();
			var p = new ABPath { originalStartPoint = start, originalEndPoint = end, callback = callback };
			p.vectorPath.Add(start);
			p.vectorPath.Add(end);
			current = p;
			pending = true;
			return p;
		}

		public Path GetCurrentPath() { return current; }

		public bool IsDone() { return !pending; }

		void Update()
		{
			if (!pending) return;
			pending = false;
			if (current.error || current.callback == null) return;
			current.callback(current);
		}
	}

	[Serializable]
	public class StartEndModifier
	{
		public enum Exactness { SnapToNode, Original, Interpolate }
		public Exactness exactEndPoint = Exactness.Original;
	}

	/// <summary>A straight line needs no funnel: present so the game can add it.</summary>
	public class FunnelModifier : MonoBehaviour { }

	/// <summary>A straight line stays straight when smoothed: the settings are kept only.</summary>
	public class SimpleSmoothModifier : MonoBehaviour
	{
		public enum SmoothType { Simple, OffsetSimple }
		public SmoothType smoothType;
		public int iterations = 2;
		public float offset = 0.2f;
		public float strength = 0.5f;
		public float maxSegmentLength = 2f;
	}

	public static class AstarMath
	{
		public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }

		/// <summary>Where the point projects on the line, as a factor: 0 at lineStart, 1 at lineEnd.</summary>
		public static float NearestPointFactor(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
		{
			float dx = lineEnd.x - lineStart.x, dy = lineEnd.y - lineStart.y, dz = lineEnd.z - lineStart.z;
			float len2 = dx * dx + dy * dy + dz * dz;
			if (len2 <= 0) return 0;
			return ((point.x - lineStart.x) * dx + (point.y - lineStart.y) * dy + (point.z - lineStart.z) * dz) / len2;
		}
	}

	// Types the tree's own A* interfaces name (IFunnelGraph, IRaycastableGraph, IUpdatableGraph,
	// INavmesh, VoxelMesh); nothing makes them here.
	public class GraphNode { }

	public class GraphUpdateObject { }

	public enum GraphUpdateThreading { UnityThread, SeparateThread, SeparateAndUnityInit }

	public struct GraphHitInfo
	{
		public Vector3 point;
		public GraphNode node;
	}

	public struct Int3
	{
		public int x, y, z;
	}
}
