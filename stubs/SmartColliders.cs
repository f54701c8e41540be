// Stand-in for the CreativeSpore SmartColliders asset package: the collider members the game's
// scripts read, whose contacts the host's collision part sets. The player controller,
// SmartPlatformController, is the game's own (src/). Own code.
using System.Collections.Generic;
using UnityEngine;

namespace CreativeSpore.SmartColliders
{
    public class SmartRectCollider2D : MonoBehaviour
    {
        /// <summary>A contact normal whose dot product with a side's axis is above this counts as that side.</summary>
        public const float k_OneSideSlopeNormThreshold = 0.7f;
        /// <summary>One flag per skin ray: true while that ray touches something.</summary>
        public List<bool> SkinRightRayContacts = new List<bool> { false, false, false };
        public List<bool> SkinBottomRayContacts = new List<bool> { false, false, false };
    }

    public class SmartPlatformCollider : SmartRectCollider2D
    {
        public bool EnableCollision2D = true;
        public Vector2 Size;
        public Vector3 Center;
        public float SkinTopWidth, SkinBottomWidth, SkinLeftWidth, SkinRightWidth;
        public void TeleportTo(Vector3 position) => transform.position = position;
    }

    public class SmartCollision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    /// <summary>While enabled, moves its object back and forth between its path points.</summary>
    public class PatrolBehaviour : MonoBehaviour
    {
        public bool isControllInCameraMove = true;
        public List<Vector3> Path = new List<Vector3>();
        public float Speed = 1f;
        int next, step = 1;

        void Update()
        {
            if (Path.Count < 2) return;
            transform.position = Vector3.MoveTowards(transform.position, Path[next], Speed * Time.deltaTime);
            if (transform.position != Path[next]) return;
            if (next + step < 0 || next + step >= Path.Count) step = -step;
            next += step;
        }
    }
}
