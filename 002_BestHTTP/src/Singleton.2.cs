/// <summary>
/// Lazily creates one shared T using double-checked locking, and gives subclasses empty virtual
/// Init and Remove hooks to override.
/// </summary>
public class Singleton<T> where T : new()
{
	private static T instance;
	private static readonly object key = new object();

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				lock (key)
				{
					if (instance == null)
					{
						instance = new T();
					}
				}
			}
			return instance;
		}
	}

	public virtual void Init()
	{
	}

	public virtual void Remove()
	{
	}
}
