// Stand-in for NGUI's TweenPosition: slides its object's local position.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    /// <summary>
    /// Slides from where the object is now; a duration of 0 lands at once.
    /// </summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>() ?? (TweenPosition)go.AddComponent(typeof(TweenPosition));
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.factor = 0;
        tween.Play(true);
        if (duration <= 0)
        {
            tween.Sample(1);
            tween.enabled = false;
        }
        return tween;
    }

    protected override void Sample(float at)
    {
        transform.localPosition = Vector3.Lerp(from, to, at);
    }
}
