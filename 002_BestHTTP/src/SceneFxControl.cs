/// <summary>
/// Hands out pooled visual effects: CreateFx spawns an effect by name from an FxPool, initialises
/// it with its data and that pool, and returns it; the pool is created lazily or by OnEnterBattle
/// and cleared on OnRemoveBattle.
/// </summary>
public class SceneFxControl : IBattleControl
{
    public SceneFxControl()
    {
    }

    private FxPool _pool;

    public FxPool Pool
    {
        get { return _pool ?? (_pool = new FxPool()); }
    }

    public void OnEnterBattle()
    {
        _pool = new FxPool();
    }

    public void OnRemoveBattle()
    {
        _pool.Clear();
    }

    /// <summary>
    /// 创建Fx特效
    /// </summary>
    /// <param name="name">特效名</param>
    /// <param name="data">初始化特效需要的数据</param>
    public IPoolObject CreateFx(string name, FxUtilData data)
    {
        if (_pool == null)
        {
            _pool = new FxPool();
        }

        IPoolObject fx = _pool.Spawn(name);
        // A null spawn returns null before initialisation, so callers must check the result.
        if (fx == null)
        {
            return null;
        }

        (fx as FxBase).OnInit(data, _pool);

        return fx;
    }
}
