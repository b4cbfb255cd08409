// Stand-in for the EZ Camera Shake asset (EZCameraShake): a small working replacement. The shaker sits on the camera
// and moves it by the sum of its shakes, each growing over its fade-in and dying over its fade-out.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        private readonly List<Shake> shakes = new List<Shake>();
        private Vector3 applied;

        private void Awake()
        {
            Instance = this;
        }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            shakes.Add(new Shake { magnitude = magnitude, roughness = roughness, fadeIn = fadeInTime, fadeOut = fadeOutTime });
        }

        /// <summary>Takes back last frame's offset, then applies this frame's; with no shake left the camera is where it was.</summary>
        private void Update()
        {
            Vector3 offset = Vector3.zero;
            foreach (Shake shake in shakes)
            {
                shake.age += Time.deltaTime;
                float strength = shake.age < shake.fadeIn ? shake.age / shake.fadeIn : 1 - (shake.age - shake.fadeIn) / shake.fadeOut;
                float phase = shake.age * shake.roughness * 6.2832f;
                offset += new Vector3((float)Math.Sin(phase), (float)Math.Cos(phase * 1.3f), 0) * (shake.magnitude * 0.1f * Mathf.Clamp01(strength));
            }
            shakes.RemoveAll(s => s.age >= s.fadeIn + s.fadeOut);
            transform.position = transform.position - applied + offset;
            applied = offset;
        }

        private sealed class Shake
        {
            public float magnitude, roughness, fadeIn, fadeOut, age;
        }
    }
}
