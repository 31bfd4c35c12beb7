using UnityEngine;

/// <summary>
/// One entry of the store's grid, filled in by StoreManager.ProductsLoaded.
/// </summary>
public class StoreGridItem : MonoBehaviour
{
    public UILabel costLabel;
    public UILabel titleLabel;
    public UILabel descriptionLabel;
    public string productIdentifier;

    /// <summary>
    /// NGUI sends OnClick to a tapped item. The Restore entry is the one without an identifier.
    /// </summary>
    public void OnClick()
    {
        var storeManager = (StoreManager) FindObjectOfType(typeof(StoreManager));
        if(productIdentifier == null)
        {
            storeManager.UserRestoreProducts();
        }
        else
        {
            storeManager.UserBuyProduct(productIdentifier);
        }
    }
}
