using UnityEngine;

/// <summary>
/// Scroller over upgrade levels; a level above boughtLevel shows its price and can be bought with
/// Wallet money.
/// </summary>
public class UpgradeScroller : Scroller
{
    public int boughtLevel;
    [SerializeField] private int[] prices;

    public void SetBought(int level)
    {
        boughtLevel = level;
    }

    public void Buy()
    {
        if (current > boughtLevel && Wallet.GetMoney() >= prices[current])
        {
            Wallet.Add(-prices[current]);
            boughtLevel = current;
        }
    }

    protected override void Update()
    {
        if (current > boughtLevel)
        {
            textObj.text = prices[current].ToString("N0");
        }
        else
        {
            base.Update();
        }
    }
}
