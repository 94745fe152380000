/*
 * Static helpers that cast a single physics ray and report whether a given transform is the first
 * thing hit, or what lies directly along +x. With DebugRay set, they draw successful rays in
 * RaycastColor.
 */
using UnityEngine;

namespace Assets.Scripts.Core.RayCaster
{
    public static class RaycastHelper
    {
        public static Color RaycastColor = Color.yellow;
        public static bool DebugRay = false;

        /// <summary>
        /// Casts toward the target's position with unlimited range. It returns true only if the
        /// first collider hit on layerMask belongs to that same transform, so anything nearer on
        /// the mask blocks it, and the target needs a collider on the mask.
        /// </summary>
        public static bool RaycastPingObject(Vector3 fromPosition, Transform toObj, int layerMask)
        {
            if (toObj == null) return false;

            RaycastHit hit = new RaycastHit();

            Vector3 heading = toObj.transform.position - fromPosition;
            Ray ray = new Ray(fromPosition, heading);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
            {
                if (hit.transform != null && toObj.transform != null)
                {
                    if (DebugRay && hit.transform.GetInstanceID() == toObj.transform.GetInstanceID()) Debug.DrawRay(fromPosition, heading, RaycastColor, 1f);

                    return hit.transform.GetInstanceID() == toObj.transform.GetInstanceID();
                }
            }

            return false;
        }


        /// <summary>
        /// Same test, but the ray aims at an arbitrary point and the hit is compared against a
        /// separate transform. The debug ray lingers 4 seconds instead of 1.
        /// </summary>
        public static bool RaycastPingOneObject(Vector3 fromPosition, Vector3 toVec, Transform targetComapre, int layerMask)
        {
            RaycastHit hit = new RaycastHit();

            Vector3 heading = toVec - fromPosition;
            Ray ray = new Ray(fromPosition, heading);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
            {
                if (hit.transform != null && targetComapre != null)
                {
                    if (DebugRay && hit.transform.GetInstanceID() == targetComapre.transform.GetInstanceID()) Debug.DrawRay(fromPosition, heading, RaycastColor, 4);

                    return hit.transform.GetInstanceID() == targetComapre.transform.GetInstanceID();
                }
            }

            return false;
        }

        /// <summary>
        /// Always casts along world +x, whatever the object's orientation, limited to dist. On a
        /// miss the returned hit is the default value with no collider, which is how callers tell a
        /// miss.
        /// </summary>
        public static RaycastHit RaycastPingForward(Vector3 fromPosition, float dist, int layerMask)
        {
            RaycastHit hit = new RaycastHit();
        
            Ray ray = new Ray(fromPosition, Vector3.right);

            if (Physics.Raycast(ray, out hit, dist, layerMask))
            {
                if (hit.transform != null)
                {
                    if (DebugRay) Debug.DrawRay(fromPosition, Vector3.right * dist, RaycastColor, 1f);

                    return hit;
                }
            }

            return hit;
        }


    }

}
