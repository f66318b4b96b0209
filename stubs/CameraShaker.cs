// Stand-in for the camera-shake asset's CameraShaker (EZCameraShake, outside code of which src/
// holds only CameraUtilities): a small working replacement written from its one caller. Not the
// asset.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>
    /// Moves the camera it sits on off its rest position while shakes last, then puts it back.
    /// </summary>
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        readonly List<Shake> shakes = new List<Shake>();
        Vector3 restPosition;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// One shake of up to magnitude / 10 units: it grows over fadeInTime, sways roughness times a
        /// second, and dies away over fadeOutTime.
        /// </summary>
        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (shakes.Count == 0)
            {
                restPosition = transform.position;
            }
            shakes.Add(new Shake { magnitude = magnitude, roughness = roughness, fadeIn = fadeInTime, fadeOut = fadeOutTime });
        }

        void Update()
        {
            if (shakes.Count == 0)
            {
                return;
            }
            Vector3 offset = Vector3.zero;
            foreach (Shake s in shakes.ToArray())
            {
                s.age += Time.deltaTime;
                if (s.age >= s.fadeIn + s.fadeOut)
                {
                    shakes.Remove(s);
                    continue;
                }
                float strength = s.age < s.fadeIn ? s.age / s.fadeIn : 1f - (s.age - s.fadeIn) / s.fadeOut;
                float phase = s.age * s.roughness * 2f * MathF.PI;
                offset += new Vector3(MathF.Sin(phase), MathF.Sin(phase * 1.3f + 1f), MathF.Sin(phase * 0.7f + 2f)) * (s.magnitude * strength * 0.1f);
            }
            transform.position = restPosition + offset;
        }

        class Shake
        {
            public float magnitude, roughness, fadeIn, fadeOut, age;
        }
    }
}
