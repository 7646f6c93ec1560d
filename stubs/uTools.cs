// Replacement of the uTools tween library (uTools): TweenPosition, TweenScale, TweenRotation and
// TweenColor. An enabled tween waits `delay`, then moves its factor toward 1 (forward) or 0
// (reverse) over `duration`, applying Lerp(from, to, factor); at the end it disables itself and
// invokes onFinished. Enabling a finished tween plays it again from its start.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace uTools
{
    public abstract class Tweener : MonoBehaviour
    {
        public float duration = 1f;
        public float delay;
        public UnityEvent onFinished = new UnityEvent();
        float factor;
        float waited;
        bool forward = true;

        public void PlayForward() { Play(true); }
        public void PlayReverse() { Play(false); }

        void Play(bool isForward)
        {
            forward = isForward;
            enabled = true;
        }

        void OnEnable()
        {
            waited = 0f;
            if (forward && factor >= 1f) factor = 0f;
            if (!forward && factor <= 0f) factor = 1f;
        }

        void Update()
        {
            waited += Time.deltaTime;
            if (waited <= delay) return;
            float step = duration > 0f ? Time.deltaTime / duration : 1f;
            factor = Mathf01(factor + (forward ? step : -step));
            Apply(factor);
            if (forward ? factor >= 1f : factor <= 0f)
            {
                enabled = false;
                onFinished.Invoke();
            }
        }

        static float Mathf01(float f) { return f < 0f ? 0f : f > 1f ? 1f : f; }

        protected abstract void Apply(float f);
    }

    public class TweenPosition : Tweener
    {
        public Vector3 from, to;
        protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
    }

    public class TweenScale : Tweener
    {
        public Vector3 from, to = new Vector3(1f, 1f, 1f);
        protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
    }

    public class TweenRotation : Tweener
    {
        public Vector3 from, to;
        protected override void Apply(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
    }

    public class TweenColor : Tweener
    {
        public Color from, to;
        protected override void Apply(float f) { GetComponent<Image>().color = Color.Lerp(from, to, f); }
    }
}
