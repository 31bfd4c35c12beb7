/*
 * Tests that spending exactly the balance succeeds while overspending changes neither balance, and
 * that saved balances survive a restart simulated through TempData without being reset by Load's
 * default arguments.
 */
using System;
using Xunit;

public class WalletTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own TempData, released in
    /// Dispose.
    /// </summary>
    readonly TempData data = new TempData();

    public void Dispose()
    {
        data.Dispose();
    }

    [Fact]
    public void SpendingTheWholeBalanceWorksAndSpendingPastItChangesNothing()
    {
        var wallet = new Wallet();
        wallet.Load(100, 3);

        Assert.Equal(TransactionStatus.Successful, wallet.SpendCoins(100));
        Assert.Equal(TransactionStatus.InsufficientBalance, wallet.SpendCoins(1));
        Assert.Equal(TransactionStatus.InsufficientBalance, wallet.SpendGems(4));
        Assert.Equal(0, wallet.GetCoins());
        Assert.Equal(3, wallet.GetGems());
    }

    [Fact]
    public void BalancesSurviveARestartAndDefaultsApplyOnlyToTheFirstLaunch()
    {
        var wallet = new Wallet();
        wallet.Load(500, 5);
        wallet.SpendCoins(120);
        // This leaves 380 coins (500 - 120) and 7 gems (5 + 2), which the reload below must keep
        // instead of 500 and 5.
        wallet.AddGemsAndSave(2);

        data.Restart();
        var reloaded = new Wallet();
        reloaded.Load(500, 5);

        Assert.Equal(380, reloaded.GetCoins());
        Assert.Equal(7, reloaded.GetGems());
    }
}
