/*
 * Graph area-update contract that takes a GraphUpdateObject for the init step, the update itself
 * and the threading query.
 */
using Pathfinding.Serialization;
using UnityEngine;
namespace Pathfinding {
	public interface IUpdatableGraph {
		void UpdateArea (GraphUpdateObject o);

		void UpdateAreaInit (GraphUpdateObject o);
		
		GraphUpdateThreading CanUpdateAsync (GraphUpdateObject o);
	}
}
