// A stand-in for the Unity engine, not the engine: plain 2D physics, without rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center()
        {
            Vector3 p = transform.position;
            return new Vector2(p.x + offset.x, p.y + offset.y);
        }

        /// <summary>Half the width and height of its bounds.</summary>
        internal abstract Vector2 Extent();

        /// <summary>Both enabled and live, and overlapping; edges that meet count.</summary>
        public bool IsTouching(Collider2D other)
        {
            if (!enabled || !other.enabled || !Engine.Live(this) || !Engine.Live(other)) return false;
            const float edge = 1e-4f;
            Vector2 d = other.Center() - Center();
            CircleCollider2D circle = this as CircleCollider2D ?? other as CircleCollider2D;
            Collider2D rest = circle == this ? other : this;
            if (circle == null)
                return Math.Abs(d.x) <= Extent().x + other.Extent().x + edge && Math.Abs(d.y) <= Extent().y + other.Extent().y + edge;
            if (rest is CircleCollider2D)
                return d.magnitude <= Extent().x + other.Extent().x + edge;
            // The box's nearest point to the circle's centre.
            Vector2 box = rest.Extent(), toCircle = circle.Center() - rest.Center();
            Vector2 nearest = new Vector2(Math.Clamp(toCircle.x, -box.x, box.x), Math.Clamp(toCircle.y, -box.y, box.y));
            return (toCircle - nearest).magnitude <= circle.radius + edge;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extent() { return new Vector2(size.x / 2, size.y / 2); }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Extent() { return new Vector2(radius, radius); }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, drag, gravityScale = 1;

        /// <summary>Adds force / mass times the frame time to the velocity.</summary>
        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * (Time.deltaTime / mass);
        }

        /// <summary>Gravity, drag and a move by the velocity; the object's box comes to rest on top of a
        /// non-trigger collider without a Rigidbody2D that it falls onto.</summary>
        internal void Step(List<Collider2D> colliders)
        {
            float dt = Time.deltaTime;
            velocity.y -= 9.81f * gravityScale * dt;
            velocity = velocity * (1 / (1 + drag * dt));
            BoxCollider2D box = GetComponent<BoxCollider2D>();
            float bottom = box == null ? 0 : box.Center().y - box.Extent().y;
            transform.position = transform.position + new Vector3(velocity.x * dt, velocity.y * dt, 0);
            if (box == null || !box.enabled || box.isTrigger || velocity.y > 0) return;
            foreach (Collider2D ground in colliders)
            {
                float top = ground.Center().y + ground.Extent().y;
                if (ground.isTrigger || ground.GetComponent<Rigidbody2D>() != null || bottom < top - 0.01f || !box.IsTouching(ground)) continue;
                transform.position = transform.position + new Vector3(0, top - (box.Center().y - box.Extent().y), 0);
                velocity.y = 0;
            }
        }
    }

    public class CharacterController : Component
    {
        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
        }
    }
}
