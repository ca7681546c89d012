/// <summary>
/// In the order of CheckinTab.currencyString, whose entries are also the names' text keys.
/// </summary>
public enum InGameCurrency
{
    coin,
    credit,
    gem,
    tickC,
    tickR,
    tickG,
    TransCrystal,
    Peeling
}
