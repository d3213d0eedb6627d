// A plain stand-in for the Unity engine: the 2D bodies, colliders and queries that src/ calls, written from those callers.
using System.Linq;

namespace UnityEngine {
	// No gravity: only the forces added since the last step move the body.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
		public float drag;

		private Vector2 mForce;

		public void AddForce (Vector2 force) {
			mForce += force;
		}

		internal void Step (float deltaTime) {
			velocity = (velocity + mForce/mass*deltaTime)/(1 + drag*deltaTime);
			mForce = Vector2.zero;
			transform.position += (Vector3)(velocity*deltaTime);
		}
	}

	public abstract class Collider2D : Component {
		internal abstract bool OverlapsArea (Vector2 min, Vector2 max);
		// Zero for a point inside the collider.
		internal abstract float DistanceTo (Vector2 point);
	}

	// A box of size world units, centred on its object.
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal override bool OverlapsArea (Vector2 min, Vector2 max) {
			Vector2 centre = transform.position;
			return Mathf.Abs(centre.x - (min.x + max.x)/2) <= (size.x + max.x - min.x)/2
				&& Mathf.Abs(centre.y - (min.y + max.y)/2) <= (size.y + max.y - min.y)/2;
		}

		internal override float DistanceTo (Vector2 point) {
			Vector2 centre = transform.position;
			return new Vector2(Mathf.Max(Mathf.Abs(point.x - centre.x) - size.x/2, 0),
				Mathf.Max(Mathf.Abs(point.y - centre.y) - size.y/2, 0)).magnitude;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		public static Collider2D[] OverlapAreaAll (Vector2 pointA, Vector2 pointB) {
			Vector2 min = new Vector2(Mathf.Min(pointA.x, pointB.x), Mathf.Min(pointA.y, pointB.y));
			Vector2 max = new Vector2(Mathf.Max(pointA.x, pointB.x), Mathf.Max(pointA.y, pointB.y));
			return Engine.Components<Collider2D>().Where(collider => collider.OverlapsArea(min, max)).ToArray();
		}

		public static Collider2D[] OverlapCircleAll (Vector2 point, float radius) {
			return Engine.Components<Collider2D>().Where(collider => collider.DistanceTo(point) <= radius).ToArray();
		}

		// Cast with the zero direction that GameManager passes: the hit is the first collider under the point.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			return new RaycastHit2D { collider = Engine.Components<Collider2D>().FirstOrDefault(collider => collider.DistanceTo(origin) == 0) };
		}
	}
}
