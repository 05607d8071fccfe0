/*
 * Pools character instances. New ones are loaded from a prefab path built from the requested name
 * and instantiated, and DestroyAll tears down both the active and inactive sets.
 */
using UnityEngine;

public class CharacterPool : PoolBase
{

    public override void Init(object objVal)
    {
    }

    protected override IPoolObject _CreateNew(string name)
    {
        // For name X the prefab path is Prefabs/Character/X. The instance is renamed to the bare
        // name, so it does not carry Unity's clone suffix.
        string did = "Prefabs/Character/" + name;
        GameObject go = null;
        go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(did, true, false);
        CharacterBase cb = GameObject.Instantiate(go).GetComponent<CharacterBase>();
        cb.name = name;
        return cb;
    }

    /// <summary> 销毁所有池中对象 </summary>
    public override void DestroyAll()
    {
        base.DestroyAll();
        // Active characters get OnUnSpawn and are not destroyed here; only inactive ones have
        // their GameObjects destroyed.
        foreach (var item in m_ActiveDic)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                if (item.Value[i] != null)
                {
                    item.Value[i].OnUnSpawn();
                }
            }
        }

        foreach (var item in M_InActiveDic)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                if (item.Value[i] != null)
                {
                    GameObject.Destroy((item.Value[i] as CharacterBase).gameObject);
                }
            }
        }

        // Both maps are emptied last, so no entries outlive the destroyed objects.
        ClearPoolDic(m_ActiveDic);
        ClearPoolDic(m_InActiveDic);
    }
}
