// Stand-in for NGUI's UISlider: a value kept within 0..1.
using System;
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float value;

    public float sliderValue
    {
        get { return value; }
        set { this.value = Math.Clamp(value, 0, 1); }
    }
}
