/// <summary>
/// The player's money, kept in a static like the other run-wide values.
/// </summary>
public class Wallet
{
    private static int money;

    public static int GetMoney()
    {
        return money;
    }

    public static void ResetMoney()
    {
        money = 0;
    }

    public static void Add(int amount)
    {
        money += amount;
    }
}
