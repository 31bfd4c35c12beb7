// Stand-in for NGUI's TweenAlpha: fades the label on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;

    protected override void Sample(float at)
    {
        GetComponent<UILabel>().alpha = from + (to - from) * at;
    }
}
