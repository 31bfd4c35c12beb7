// Stand-in for NGUI's UICheckbox. With a radioButtonRoot, checking one unchecks the other
// checkboxes under the same root.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public Transform radioButtonRoot;
    bool isCheckedValue;

    public bool isChecked
    {
        get { return isCheckedValue; }
        set
        {
            isCheckedValue = value;
            if (value && radioButtonRoot != null)
                UncheckOthersUnder(radioButtonRoot);
        }
    }

    void UncheckOthersUnder(Transform root)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            UICheckbox other = root.GetChild(i).GetComponent<UICheckbox>();
            if (other != null && other != this && other.radioButtonRoot == radioButtonRoot)
                other.isCheckedValue = false;
            UncheckOthersUnder(root.GetChild(i));
        }
    }
}
