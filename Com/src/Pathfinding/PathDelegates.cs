/*
 * Per-node callbacks: the cancelable form returns bool, and the other returns nothing.
 */
using UnityEngine;

namespace Pathfinding {
    public delegate void GraphNodeDelegate(GraphNode node);

	public delegate bool GraphNodeDelegateCancelable (GraphNode node);
}
