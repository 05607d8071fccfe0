/// <summary>
/// 常用单例的快捷入口
/// </summary>
public static class Ins
{
    /// <summary>
    /// Each property looks up its singleton on every call instead of caching it, so it always
    /// returns what Singleton&lt;T&gt;.Instance gives at that moment.
    /// </summary>
    public static BattleManager BattleManager { get { return Singleton<BattleManager>.Instance; } }
    public static ProxyRoom ProxyRoom { get { return Singleton<ProxyRoom>.Instance; } }
    public static UIManager UIManager { get { return Singleton<UIManager>.Instance; } }
    public static GuideManager GuideManager { get { return Singleton<GuideManager>.Instance; } }
    public static ProxyBattle ProxyBattle { get { return Singleton<ProxyBattle>.Instance; } }
    public static AudioManager AudioManager { get { return Singleton<AudioManager>.Instance; } }
}
