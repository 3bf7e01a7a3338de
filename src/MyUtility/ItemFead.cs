/*
 * FadeOut and FadeIn both go through StartFade, which stores the colour, duration and callback,
 * restarts the clock and applies rate 0 at once; image must be set first. Update moves the rate to
 * 1 and SetRate turns it into alpha, rising for FadeOut and falling for FadeIn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MyUtility
{
    /// <summary>
    /// Fades the Image in image between clear and a colour over a time, then runs onEnd. A fade
    /// started inside onEnd takes over.
    /// </summary>
    public class ItemFead : MonoBehaviour
    {
        public Image image;

        private Color color;
        private float time;
        private float elapsed;
        private bool isOut;
        private bool isFade;
        private Action onEnd;

        //透明からcolorへ
        public void FadeOut(float time, Color color, Action onEnd)
        {
            StartFade(time, color, onEnd, true);
        }

        //colorから透明へ
        public void FadeIn(float time, Color color, Action onEnd)
        {
            StartFade(time, color, onEnd, false);
        }

        private void StartFade(float time, Color color, Action onEnd, bool isOut)
        {
            this.time = time;
            this.color = color;
            this.onEnd = onEnd;
            this.isOut = isOut;
            elapsed = 0;
            isFade = true;
            SetRate(0);
        }

        void Update()
        {
            if (!isFade)
            {
                return;
            }
            elapsed += Time.deltaTime;
            // At 60 frames a second, time 0.5 reaches rate 1 after 30 frames. Time 0 divides to
            // infinity, which clamps to 1, so the fade ends on its first Update.
            float rate = Mathf.Clamp01(elapsed / time);
            SetRate(rate);
            if (rate < 1)
            {
                return;
            }
            isFade = false;
            Action end = onEnd;
            // The callback is cleared before it runs, so a fade it starts keeps its own callback.
            onEnd = null;
            if (end != null)
            {
                end();
            }
        }

        private void SetRate(float rate)
        {
            Color c = color;
            c.a = color.a * (isOut ? rate : 1 - rate);
            image.color = c;
        }
    }
}
