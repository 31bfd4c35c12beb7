// Stand-in for NGUI's UILabel: a text and how opaque it is.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
    public float alpha = 1;
}
