// A stand-in for the Unity engine: rigid bodies under gravity over the ground at y = 0, sphere
// contacts and rays, which also meet that ground.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public class Rigidbody : Component {
        public Vector3 velocity;
        public bool useGravity = true;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        /// <summary>
        /// In this stub the position is set at once; Unity's MovePosition moves the body during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { this.position = position; }
        public void MoveRotation(Quaternion rotation) { this.rotation = rotation; }

        // A force over one physics step on a mass of 1.
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public struct Bounds {
        public Vector3 extents;
    }

    public class SphereCollider : Component {
        public float radius = 0.5f;
        /// <summary>
        /// This stub gives only extents equal to the radius and ignores the transform's scale,
        /// unlike Unity, whose bounds are a world-space box.
        /// </summary>
        public Bounds bounds => new Bounds { extents = new Vector3(radius, radius, radius) };
    }

    public class Collision {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit {
        public Vector3 point, normal;
    }

    public struct LayerMask {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics {
        static HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();

        internal static void Step() {
            float step = Time.fixedDeltaTime;
            foreach (var body in Object.FindObjectsOfType<Rigidbody>()) {
                if (body.useGravity) body.velocity.y -= 9.81f * step;
                var position = body.position + body.velocity * step;
                if (position.y < 0) {
                    position.y = 0;
                    body.velocity.y = Math.Max(body.velocity.y, 0);
                }
                body.position = position;
            }
            // Each side of a new contact gets OnCollisionEnter once.
            var spheres = Object.FindObjectsOfType<SphereCollider>();
            var touching = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < spheres.Length; i++) {
                for (int j = i + 1; j < spheres.Length; j++) {
                    var (a, b) = (spheres[i], spheres[j]);
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
            contacts = touching;
        }

        // The nearest sphere on the ray within reach whose layer is in the mask, or the ground on
        // the default layer; spheres that hold the origin are skipped.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = default;
            bool found = false;
            direction = direction.normalized;
            if ((layerMask & 1) != 0 && direction.y < 0 && origin.y >= 0 && origin.y / -direction.y <= maxDistance) {
                maxDistance = origin.y / -direction.y;
                found = true;
                hitInfo.point = origin + direction * maxDistance;
                hitInfo.normal = Vector3.up;
            }
            foreach (var sphere in Object.FindObjectsOfType<SphereCollider>().Where(s => (layerMask & (1 << s.gameObject.layer)) != 0)) {
                var centre = sphere.transform.position;
                var toCentre = centre - origin;
                float along = Vector3.Dot(toCentre, direction), r2 = sphere.radius * sphere.radius;
                float miss2 = toCentre.sqrMagnitude - along * along;
                if (toCentre.sqrMagnitude <= r2 || along < 0 || miss2 > r2) continue;
                float distance = along - (float)Math.Sqrt(r2 - miss2);
                if (distance > maxDistance) continue;
                maxDistance = distance;
                found = true;
                hitInfo.point = origin + direction * distance;
                hitInfo.normal = (hitInfo.point - centre).normalized;
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(origin, direction, out _, maxDistance, ~0);
    }
}
