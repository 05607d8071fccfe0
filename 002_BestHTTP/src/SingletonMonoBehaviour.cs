/*
 * Gives lazy access to one MonoBehaviour of type T. Instance() returns the cached component;
 * failing that, it finds one in the scene; failing that, it adds one to an object named after the
 * type and keeps it across scene loads. OnDestroy clears the cache so the next call searches
 * again.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{//不能使用一般的new方式创建单例，所以使用以下代码创建

    protected static T instance;     //单例变量

    public static T Instance()      //单例返回函数
    {

        if (instance == null)   //单例为空时，创建单例
        {
            instance = FindObjectOfType(typeof(T)) as T;    //找unity的gameObject中的

            // With several T present, the one FindObjectOfType returned is kept. A component found
            // in the scene is never marked DontDestroyOnLoad.
            if (FindObjectsOfType(typeof(T)).Length > 1)
            {
                return instance;
            }

            if (instance == null)
            {
                string instanceName = typeof(T).Name;        //构造单例名,必须和类名一致，不然没法创建单例

                GameObject go = GameObject.Find(instanceName); //从场景游戏物体中已存在对象
                if(go == null)
                {
                    go = new GameObject(instanceName);
                }
                instance = go.AddComponent<T>();    //给gameObject添加Component
                DontDestroyOnLoad(go);               //加载新场景时不销毁该对象

            }
        }
        return instance;
    }

    protected virtual void OnDestroy()      //删除时，必须移除单例引用,防止单例未重新创建
    {
        instance = null;
    }
}
