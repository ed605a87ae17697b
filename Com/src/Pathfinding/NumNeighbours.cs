/*
 * Choice of neighbour count: Four is 0 and Eight is 1.
 */
using Pathfinding.Serialization;
using UnityEngine;

namespace Pathfinding {
	public enum NumNeighbours {
		Four,
		Eight
	}
}
