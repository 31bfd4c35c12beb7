// Stand-in for NGUI's UITweener: moves a value from 'from' to 'to' over duration seconds of real
// time, so a paused game's menus still move. At the end it sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public GameObject eventReceiver;
    public string callWhenFinished;
    protected float factor;
    protected float direction = 1;

    public void Play(bool forward)
    {
        direction = forward ? 1 : -1;
        enabled = true;
    }

    public void Reset()
    {
        factor = direction > 0 ? 0 : 1;
        Sample(factor);
    }

    public void Update()
    {
        factor = duration > 0 ? factor + direction * Time.realDelta / duration : (direction > 0 ? 1 : 0);
        if (factor > 0 && factor < 1)
        {
            Sample(factor);
            return;
        }
        factor = factor >= 1 ? 1 : 0;
        Sample(factor);
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished);
    }

    protected abstract void Sample(float at);
}
