/*
 * Object pool keyed by name, holding one list of idle objects and one list of in-use objects per
 * name. Spawn takes the first idle object of that name or asks _CreateNew for one, calls OnSpawn
 * and files it as active. UnSpawn moves an active object back to idle and calls OnUnSpawn. Clear
 * returns everything, calls OnClear on each object and empties both maps.
 */
using System.Collections.Generic;

public abstract class PoolBase : IPool
{
    protected abstract IPoolObject _CreateNew( string name );

    public abstract void Init( object objVal );

    public Dictionary<string, List<IPoolObject>> M_InActiveDic
    {
        get
        {
            return m_InActiveDic;
        }
    }

    public Dictionary<string, List<IPoolObject>> M_ActiveDic
    {
        get
        {
            return m_ActiveDic;
        }
    }

    //未激活
    protected Dictionary<string, List<IPoolObject>> m_InActiveDic = new Dictionary<string, List<IPoolObject>>();

    //已激活
    protected Dictionary<string, List<IPoolObject>> m_ActiveDic = new Dictionary<string, List<IPoolObject>>();

    //生成
    public IPoolObject Spawn( string name )
    {
        IPoolObject spawnObject = GetObjectFromPool( name );
        AddObjectToActivePool( spawnObject );
        return spawnObject;
    }

    //在未激活池中找到name类型的对象-> 改变未激活名单 -> 调用激活生命周期事件 
    protected IPoolObject GetObjectFromPool( string name )
    {
        List<IPoolObject> poolObjectList = null;
        IPoolObject poolObject;
        // The oldest idle object, at index 0, is reused first.
        if ( m_InActiveDic.TryGetValue( name, out poolObjectList ) && poolObjectList.Count != 0 )
        {
            poolObject = poolObjectList[ 0 ];
            poolObjectList.RemoveAt( 0 );
            poolObject.OnSpawn();
            return poolObject;
        }
        else
        {
            // When _CreateNew gives null, Spawn returns null and records nothing.
            poolObject = this._CreateNew( name );
            if ( poolObject != null )
            {
                poolObject.OnSpawn();
            }

            return poolObject;
        }
    }

    //在已激活池中添加对象
    protected void AddObjectToActivePool( IPoolObject poolObject )
    {
        if ( poolObject == null )
        {
            return;
        }
        // The object is filed under its own name, not the name given to Spawn.
        string name = poolObject.name;
        List<IPoolObject> poolObjectList = null;
        if ( m_ActiveDic.TryGetValue( name, out poolObjectList ) )
        {
            poolObjectList.Add( poolObject );
        }
        else
        {
            poolObjectList = new List<IPoolObject>();
            poolObjectList.Add( poolObject );
            m_ActiveDic.Add( name, poolObjectList );
        }
    }

    //回收
    public void UnSpawn( IPoolObject poolObject )
    {
        if ( poolObject == null )
        {
            return;
        }
        string name = poolObject.name;
        // Objects not listed as active are ignored, so a second UnSpawn neither duplicates the
        // idle entry nor calls OnUnSpawn again.
        if ( !m_ActiveDic.ContainsKey( name ) || !m_ActiveDic[ name ].Contains( poolObject ) )
        {
            return;
        }
        m_ActiveDic[ name ].Remove( poolObject );
        if ( !m_InActiveDic.ContainsKey( name ) )
        {
            m_InActiveDic.Add( name, new List<IPoolObject>() );
        }
        m_InActiveDic[ name ].Add( poolObject );
        poolObject.OnUnSpawn();
    }

    /// <summary>
    /// 全部回收，从激活列表中取
    /// </summary>
    public void Clear()
    {
        // DestroyAll runs first, so each active object gets OnUnSpawn before every object, now
        // idle, gets OnClear.
        DestroyAll();
        ClearPoolDic( m_ActiveDic );
        ClearPoolDic( m_InActiveDic );
    }

    /// <summary>
    /// 将激活中的全部回收
    /// </summary>
    public virtual void DestroyAll()
    {
        foreach ( List<IPoolObject> poolObjectList in m_ActiveDic.Values )
        {
            // UnSpawn removes from this same list, so the loop runs backwards to keep indices
            // valid; UnSpawn only adds idle entries, so the dictionary being enumerated does not
            // change.
            for ( int i = poolObjectList.Count - 1; i >= 0; i-- )
            {
                UnSpawn( poolObjectList[ i ] );
            }
        }
    }

    /// <summary>
    /// 清空一个类型中的对象列表
    /// </summary>
    protected void ClearPoolDic( Dictionary<string, List<IPoolObject>> poolDic )
    {
        foreach ( KeyValuePair<string, List<IPoolObject>> kv in poolDic )
        {
            List<IPoolObject> poolObjectList = kv.Value;
            for ( int i = 0, iMax = poolObjectList.Count; i < iMax; i++ )
            {
                poolObjectList[ i ].OnClear();
            }
            poolObjectList.Clear();
        }
        // With the keys gone, the next Spawn of a name creates fresh lists.
        poolDic.Clear();
    }
}
