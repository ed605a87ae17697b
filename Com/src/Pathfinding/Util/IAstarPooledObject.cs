using Pathfinding;
namespace Pathfinding.Util {
	/// <summary> Implements a callback to clean it's internal data before pooling itself. </summary>
	public interface IAstarPooledObject { void OnEnterPool (); }
}
