// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenRotation, TweenScale): enabling one plays
// it from `from` to `to` over `duration` in local space; at the end it sets `to`, disables itself and
// invokes onFinished (the scene's wiring, set by the host).
using UnityEngine;
using UnityEngine.Events;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public UnityEvent onFinished = new UnityEvent();
    float elapsed;

    void OnEnable()
    {
        elapsed = 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float factor = duration > 0f ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
        Sample(factor);
        if (factor >= 1f)
        {
            enabled = false;
            onFinished.Invoke();
        }
    }

    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) => transform.localEulerAngles = Vector3.Lerp(from, to, factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void Sample(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
}
