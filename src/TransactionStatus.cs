/// <summary>
/// The outcome of spending from the wallet.
/// </summary>
public enum TransactionStatus
{
    Successful,
    InsufficientBalance
}
