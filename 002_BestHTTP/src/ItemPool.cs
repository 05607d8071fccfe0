/*
 * Pool that creates UI items by prefab name from Prefabs/UI/Item and names each instance after its
 * prefab. DestroyAll destroys the game objects of inactive entries, then empties both the active
 * and inactive maps.
 */
using UnityEngine;

public class ItemPool : PoolBase
{
    public override void Init(object objVal)
    {

    }

    protected override IPoolObject _CreateNew(string name)
    {
        string path = "Prefabs/UI/Item/" + name;
        GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(path);
        var go = GameObject.Instantiate(obj);
        go.gameObject.name = name;
        // Returns the IPoolObject component found on the instance root, or null if the prefab has
        // none.
        return go.GetComponent<IPoolObject>();
    }

    public override void DestroyAll()
    {
        base.DestroyAll();
        foreach (var dic in M_InActiveDic)
        {
            for (int i = 0; i < dic.Value.Count; i++)
            {
                // MonoBehaviour passed as bject does not work as a null reference
                if (dic.Value[i] != null)
                {
                    GameObject.Destroy(((dic.Value[i] as MonoBehaviour)).gameObject);
                }
            }
        }
        ClearPoolDic(m_ActiveDic);
        ClearPoolDic(m_InActiveDic);
    }

    private static int m_InstanceID = 0;
}
