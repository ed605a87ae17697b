/*
 * Contour record holding a vertex count, two vertex arrays, and region and area ints.
 */
using UnityEngine;

namespace Pathfinding.Voxels {
	public struct VoxelContour {
		public int nverts;
		public int[] verts;
		public int[] rverts;
		public int reg;
		public int area;
	}
}
