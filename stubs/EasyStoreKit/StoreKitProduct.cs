// Stand-in for EasyStoreKit's product: what the store lists for an identifier. With no store to
// ask, the title is the identifier and there is no price.
public class StoreKitProduct
{
    public string identifier;
    public string localizedTitle;
    public string localizedDescription;
    public string priceSymbol;
    public string localPrice;

    public StoreKitProduct(string identifier)
    {
        this.identifier = identifier;
        localizedTitle = identifier;
        localizedDescription = "Listed from its identifier; no store was asked";
        priceSymbol = string.Empty;
        localPrice = "no price";
    }

    public override string ToString()
    {
        return identifier + " (" + priceSymbol + localPrice + ")";
    }
}
