using UnityEngine;

namespace EZCameraShake
{
    public class CameraUtilities
    {

        /// <summary>
        /// Works like Vector3.SmootDamp, but for euler angles.
        /// </summary>
        /// <param name="current">The current rotation.</param>
        /// <param name="target">The target rotation.</param>
        /// <param name="velocity">The current velocity, this value is modified over time and passed multiple times in.</param>
        /// <param name="smoothTime">Approximately the amount of time to move between the current position and the target.</param>
        public static Vector3 SmoothDampEuler(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            Vector3 vector;

            // SmoothDampAngle wraps at 360, so moving from 350 toward 10 covers 20 degrees through
            // 0, not 340 backwards.
            vector.x = Mathf.SmoothDampAngle(current.x, target.x, ref velocity.x, smoothTime);
            vector.y = Mathf.SmoothDampAngle(current.y, target.y, ref velocity.y, smoothTime);
            vector.z = Mathf.SmoothDampAngle(current.z, target.z, ref velocity.z, smoothTime);

            return vector;
        }


        /// <summary>
        /// Multiplies two vectors and returns the result.
        /// </summary>
        public static Vector3 MultiplyVectors(Vector3 v, Vector3 w)
        {
            // Component-wise product: (1,2,3) by (4,5,6) gives (4,10,18); v is a struct copy, so
            // the caller's vector is unchanged.
            v.x *= w.x;
            v.y *= w.y;
            v.z *= w.z;

            return v;
        }
    }
}
