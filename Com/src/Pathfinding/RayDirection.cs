/*
 * Choice of ray direction: Up is 0, Down is 1 and Both is 2.
 */
using Pathfinding.Serialization;
using UnityEngine;
namespace Pathfinding {
	public enum RayDirection {
		Up, 
		Down,
		Both
	}
}
