using UnityEngine;

/// <summary>
/// One power's row on the upgrades screen: its stars, texts and buy button.
/// </summary>
public class UpgradeGridItem : MonoBehaviour
{
    public GameObject[] stars;
    public UILabel titleLabel;
    public UILabel costLabel;
    public UILabel descriptionLabel;
    public GameObject buyButtonObject;

    /// <summary>
    /// Shows the first numberOfStars stars and hides the rest.
    /// </summary>
    public void ActivateStars(int numberOfStars)
    {
        for(var i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < numberOfStars);
        }
    }

    public void SetTitleText(string text)
    {
        titleLabel.text = text;
    }

    public void SetCostText(string text)
    {
        costLabel.text = text;
    }

    public void SetDescriptionText(string text)
    {
        descriptionLabel.text = text;
    }

    public void DisplayBuyButton(bool display)
    {
        buyButtonObject.SetActive(display);
    }
}
