
/// <summary>
/// Two IClick interfaces share this name and differ only by generic arity.
/// </summary>
public interface IClick<T>
{
    /// <summary>
    /// 点击事件
    /// </summary>
    void OnClick(T model);
}

public interface IClick<T,U>
{
    /// <summary>
    /// 点击事件
    /// </summary>
    void OnClick(T model1,U model2);
}
