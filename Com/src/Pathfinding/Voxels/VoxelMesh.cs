using UnityEngine;

namespace Pathfinding.Voxels {
	/// <summary> Stores a mesh cut to polygons as a set of vertices and triangles. </summary>
	public struct VoxelMesh {
		/// <summary>
		/// Default instances leave both arrays null.
		/// </summary>
		public Int3[] verts;
		public int[] tris;
	}
}
