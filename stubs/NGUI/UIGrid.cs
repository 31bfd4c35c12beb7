// Stand-in for NGUI's UIGrid: lays its active children out in a column.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200;

    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(0, -cellHeight * row++, 0);
        }
    }
}
