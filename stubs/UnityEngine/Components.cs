// Stand-in for the Unity engine's assets, renderers, audio and 2D physics components (not the
// engine). Nothing is drawn; audio prints one line a call.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A blank placeholder: no art ships.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
		public bool emit = true;
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
	}

	public class AudioSource : Behaviour
	{
		public void Play() { Console.WriteLine("[audio] play " + name); }
		public void Stop() { Console.WriteLine("[audio] stop " + name); }
		public void Pause() { Console.WriteLine("[audio] pause " + name); }
	}

	public class Rigidbody2D : Component
	{
		public bool fixedAngle;
		public Vector2 velocity;
		public void AddForce(Vector2 force) { velocity += force * EnginePlayer.FrameTime; }
	}

	/// <summary>Shapes are scaled by the transform and never rotated.</summary>
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal abstract Physics2D.Shape Shape();
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Physics2D.Shape Shape()
		{
			Vector3 s = transform.lossyScale;
			return new Physics2D.Shape { center = transform.position, half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2) };
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Physics2D.Shape Shape()
		{
			Vector3 s = transform.lossyScale;
			return new Physics2D.Shape { center = transform.position, radius = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) };
		}
	}

	public class Collision2D
	{
		public Collision2D(Collider2D other) { collider = other; }
		public Collider2D collider { get; }
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics2D
	{
		/// <summary>A circle when radius is above 0, else a box of half extents half.</summary>
		internal struct Shape
		{
			public Vector2 center, half;
			public float radius;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			var circle = new Shape { center = point, radius = radius };
			return EnginePlayer.ActiveColliders().Where(c => Overlap(circle, c.Shape())).ToArray();
		}

		internal static bool Overlap(Shape a, Shape b)
		{
			if (a.radius <= 0 && b.radius <= 0) {
				return Math.Abs(a.center.x - b.center.x) < a.half.x + b.half.x && Math.Abs(a.center.y - b.center.y) < a.half.y + b.half.y;
			}
			if (a.radius <= 0) {
				return Overlap(b, a);
			}
			// The nearest point of b to a's centre: b's centre for a circle, the clamped point for a box.
			float nx = Math.Max(b.center.x - b.half.x, Math.Min(a.center.x, b.center.x + b.half.x));
			float ny = Math.Max(b.center.y - b.half.y, Math.Min(a.center.y, b.center.y + b.half.y));
			float dx = a.center.x - nx, dy = a.center.y - ny, reach = a.radius + b.radius;
			return dx * dx + dy * dy < reach * reach;
		}
	}
}
