/// <summary>
/// Effect type that adds nothing beyond what EFFECT_BASE provides.
/// </summary>
public class EFFECT_TYPE_HPMAX : EFFECT_BASE
{
    public EFFECT_TYPE_HPMAX() { }
}
