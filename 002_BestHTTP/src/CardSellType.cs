/// <summary>
/// The five sell groups of the card shop; each is the card colour ProxyCard.GetCardsBySell takes.
/// </summary>
public enum CardSellType
{
    Once = 1,
    Level2 = 2,
    Level3 = 3,
    Scenes = 4,
    Other = 5,
}
