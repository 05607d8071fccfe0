/// <summary>
/// 普通单例基类，构造时调用Init
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> where T:new()
{
    /// <summary>
    /// Built once for each closed type T, when the static field is first needed.
    /// </summary>
    private static T m_Instance = new T();
    protected Singleton()
    {
        // Init is virtual, so a subclass override runs here, after that subclass's field
        // initializers but before its constructor body.
        Init();
    }
    public static T Instance
    {
        get
        {
            return m_Instance;
        }
    }

    public virtual void Init()
    {

    }

    public virtual void Update()
    {

    }
    public virtual void LateUpdate()
    {

    }

    public virtual void Remove()
    {

    }
    public virtual void None()   //占位符 用于在该函数对应处实例化对象
    {

    }
}
