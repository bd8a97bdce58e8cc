// Stand-in for NGUI's tweens: a small working replacement written from the game's calls.
using UnityEngine;
using AnimationOrTween;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;

    float factor;
    Direction direction = Direction.Forward;

    public void PlayForward() { Play(Direction.Forward); }
    public void PlayReverse() { Play(Direction.Reverse); }
    public void ResetToBeginning() { factor = direction == Direction.Forward ? 0f : 1f; Sample(); }

    void Play(Direction dir)
    {
        direction = dir;
        enabled = true;
    }

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor += (int)direction * step;
        if (style == Style.Loop)
        {
            if (factor > 1f) factor -= 1f;
            else if (factor < 0f) factor += 1f;
        }
        else if (style == Style.PingPong)
        {
            if (factor > 1f) { factor = 2f - factor; direction = Direction.Reverse; }
            else if (factor < 0f) { factor = -factor; direction = Direction.Forward; }
        }
        else if (factor >= 1f || factor <= 0f)
        {
            factor = factor >= 1f ? 1f : 0f;
            enabled = false;
        }
        Sample();
    }

    void Sample()
    {
        float t = factor;
        if (method == Method.EaseIn) t = t * t;
        else if (method == Method.EaseOut) t = 1f - (1f - t) * (1f - t);
        else if (method == Method.EaseInOut) t = t * t * (3f - 2f * t);
        OnUpdate(t);
    }

    protected abstract void OnUpdate(float t);

    /// <summary>
    /// NGUI's Begin also resets style to Once and clears the finish callbacks, but this one keeps
    /// whatever style and method the component already had.
    /// </summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
            comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.factor = 0f;
        comp.PlayForward();
        return comp;
    }
}
