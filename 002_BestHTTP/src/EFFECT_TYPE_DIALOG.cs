/// <summary>
/// Plays the plot whose id is e_value through PoltManager and ends when playback calls back; an id
/// of 0 or less ends the effect at once.
/// </summary>
public class EFFECT_TYPE_DIALOG : EFFECT_BASE
{
    private int _poltId;

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);
        RENMERIODebuger.LogALNOZO("EFFECT_TYPE_DIALOG 初始化,剧情id：" + data.e_value);
        _poltId = data.e_value;
    }

    public override void Excute()
    {
        base.Excute();
        RENMERIODebuger.LogALNOZO("EFFECT_TYPE_DIALOG 剧情播放, id：" + _poltId);
        if (_poltId > 0)
        {
            Singleton<PoltManager>.Instance.Play(_poltId, End);
        }
        else
        {
            End();
        }
    }
}
