using Pathfinding.Util;
using Debug = UnityEngine.Debug;

namespace Pathfinding.RVO {
	/// <summary> Line type for the Obstacle Vertices.
	/// http://en.wikipedia.org/wiki/Line_%28mathematics%29#Parametric_form
	/// \astarpro
	/// </summary>
	public struct Line {
		/// <summary>
		/// Parametric form: points on the line are point + t * dir.
		/// </summary>
		public UnityEngine.Vector2 point, dir;
	}
}
