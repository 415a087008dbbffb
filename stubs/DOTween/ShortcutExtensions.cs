// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on engine types that the game calls, plus DOKill/DOPause/DOPlay by target.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOKill also takes a complete flag that sends tweens to their end first; this
        /// stub has no such flag and only kills them.
        /// </summary>
        public static int DOKill(this Component target) { return DOTween.ForTarget(target, t => t.killed = true); }
        public static int DOPause(this Component target) { return DOTween.ForTarget(target, t => t.playing = false); }
        public static int DOPlay(this Component target) { return DOTween.ForTarget(target, t => t.playing = true); }

        /// <summary>
        /// Unlike DOTween's DOMove, this stub takes no snapping argument, so positions are never
        /// rounded.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            return DOTween.To(t, duration, () => { Vector3 s = t.position; return p => t.position = Lerp(s, end, p); });
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return DOTween.To(t, duration, () => { Vector3 s = t.localScale; return p => t.localScale = Lerp(s, end, p); });
        }

        public static Tweener DOScale(this Transform t, float end, float duration) { return t.DOScale(new Vector3(end, end, end), duration); }

        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(t, duration, () => { Vector3 s = t.eulerAngles, d = Turn(s, end, mode); return p => t.eulerAngles = Lerp(s, s + d, p); });
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(t, duration, () => { Vector3 s = t.localEulerAngles, d = Turn(s, end, mode); return p => t.localEulerAngles = Lerp(s, s + d, p); });
        }

        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato = 10, float randomness = 90)
        {
            return Shake(t, t, duration, strength, vibrato, randomness);
        }

        public static Tweener DOShakePosition(this Camera c, float duration, float strength, int vibrato = 10, float randomness = 90)
        {
            return Shake(c, c.transform, duration, strength, vibrato, randomness);
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float end, float duration, bool snapping = false)
        {
            return DOTween.To(t, duration, () =>
            {
                float s = t.anchoredPosition.x;
                return p => { Vector2 v = t.anchoredPosition; v.x = Snap(s + (end - s) * p, snapping); t.anchoredPosition = v; };
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float end, float duration, bool snapping = false)
        {
            return DOTween.To(t, duration, () =>
            {
                float s = t.anchoredPosition.y;
                return p => { Vector2 v = t.anchoredPosition; v.y = Snap(s + (end - s) * p, snapping); t.anchoredPosition = v; };
            });
        }

        public static Tweener DOColor(this Graphic g, Color end, float duration)
        {
            return DOTween.To(g, duration, () => { Color s = g.color; return p => g.color = Lerp(s, end, p); });
        }

        public static Tweener DOFade(this Graphic g, float end, float duration)
        {
            return DOTween.To(g, duration, () => { float s = g.color.a; return p => { Color c = g.color; c.a = s + (end - s) * p; g.color = c; }; });
        }

        public static Tweener DOFillAmount(this Image i, float end, float duration)
        {
            return DOTween.To(i, duration, () => { float s = i.fillAmount; return p => i.fillAmount = s + (end - s) * p; });
        }

        public static Tweener DOValue(this Slider sl, float end, float duration)
        {
            return DOTween.To(sl, duration, () => { float s = sl.value; return p => sl.value = s + (end - s) * p; });
        }

        // Shakes localPosition through vibrato*duration random points of falling strength, ending where it began.
        static Tweener Shake(object target, Transform t, float duration, float strength, int vibrato, float randomness)
        {
            Tweener tw = DOTween.To(target, duration, () =>
            {
                Vector3 o = t.localPosition;
                int n = Math.Max(2, (int)(vibrato * duration));
                Vector3[] w = new Vector3[n + 2];
                w[0] = w[n + 1] = o;
                float angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 1; i <= n; i++)
                {
                    float r = strength * (1 - (i - 1f) / n), a = angle * (float)Math.PI / 180;
                    w[i] = new Vector3(o.x + r * (float)Math.Cos(a), o.y + r * (float)Math.Sin(a), o.z);
                    angle += 180 + UnityEngine.Random.Range(-randomness, randomness);
                }
                return p =>
                {
                    float x = Math.Clamp(p, 0, 1) * (n + 1);
                    int k = Math.Min((int)x, n);
                    t.localPosition = Lerp(w[k], w[k + 1], x - k);
                };
            });
            tw.ease = Ease.Linear;
            return tw;
        }

        /// <summary>
        /// Every mode but FastBeyond360 treats end as an absolute angle here, whereas DOTween's
        /// WorldAxisAdd and LocalAxisAdd add end to the current rotation.
        /// </summary>
        static Vector3 Turn(Vector3 s, Vector3 e, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360) return new Vector3(e.x - s.x, e.y - s.y, e.z - s.z);
            return new Vector3(Wrap(e.x - s.x), Wrap(e.y - s.y), Wrap(e.z - s.z));
        }

        static float Wrap(float d) { d %= 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }
        static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p); }
        static Color Lerp(Color a, Color b, float p) { return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p); }
    }
}
