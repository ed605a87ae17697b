/*
 * Funnel-graph contract: both methods take caller-owned left and right Vector3 lists, one for a
 * span of path indices and one for a single node pair.
 */
using System.Collections.Generic;
using Pathfinding.Serialization;
using UnityEngine;

namespace Pathfinding
{
	public interface IFunnelGraph
	{
		void BuildFunnelCorridor(List<GraphNode> path,int sIndex,int eIndex,List<Vector3> left, List<Vector3> right);
		void AddPortal(GraphNode n1, GraphNode n2, List<Vector3> left, List<Vector3> right);
	}
}
