/*
 * Collider shapes with fixed values: Sphere is 0, Capsule is 1 and Ray is 2.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Pathfinding
{
	public enum ColliderType
	{
		Sphere = 0,
		Capsule = 1,
		Ray = 2,
	}
}
