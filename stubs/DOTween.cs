// Stand-in for DOTween (DG.Tweening), not the real package: the position shake that the player's
// dash starts on the camera.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public enum ShakeRandomnessMode
    {
        Harmonic
    }

    public static class ShortcutExtensions
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// Ignores vibrato, randomness, snapping, fadeOut and randomnessMode and returns nothing,
        /// unlike DOTween, which uses them and returns a Tweener.
        /// </summary>
        public static void DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut, ShakeRandomnessMode randomnessMode) =>
            Engine.StartCoroutine(Shake(target, duration, strength));

        private static IEnumerator Shake(Transform target, float duration, float strength)
        {
            Vector3 last = Vector3.zero;
            for (float elapsed = 0; elapsed < duration; elapsed += Time.deltaTime)
            {
                Vector3 offset = new Vector3(Offset(strength), Offset(strength), 0);
                target.position = target.position - last + offset;
                last = offset;
                yield return null;
            }
            target.position -= last;
        }

        private static float Offset(float strength) => (float)(random.NextDouble() * 2 - 1) * strength;
    }
}
