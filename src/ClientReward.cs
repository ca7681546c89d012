using ZallaDexLogin;

/// <summary>
/// A reward as the game keeps it; collect grants a currency reward (rewardEnum is the currency).
/// </summary>
public struct ClientReward
{
    public RewardType type;
    public int rewardEnum;
    public string rewardString;
    public long amount;

    public void collect()
    {
        if (type == RewardType.currency)
        {
            PXSave.earnCurrency((InGameCurrency)rewardEnum, amount);
        }
    }
}
