/// <summary>
/// TargetData.t_card_type: where the target card lies (1 the hand, as ProxyRoom sends).
/// </summary>
public enum TARGET_CARD_TYPE
{
    TARGET_HAND_CARD = 1,
    TARGET_GRAVE_CARD = 2,
    TARGET_LEFT_CARD = 3,
}
