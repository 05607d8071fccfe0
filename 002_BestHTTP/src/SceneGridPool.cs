/*
 * Pool that creates grid tiles by loading and instantiating the named prefab from the scene grid
 * folder. Teardown unspawns active tiles, destroys the GameObjects of inactive ones and then
 * clears the pool dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneGridPool : PoolBase
{
    public SceneGridPool()
    {

    }

    static int m_InstanceID = 0;

    public override void Init(object objVal)
    {

    }

    protected override IPoolObject _CreateNew(string name)
    {
        string path = "Prefabs/" + ResourceType.Scene.ToString() + "/Grid/" + name;
        GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(path);
        GameObject lifeObj = GameObject.Instantiate(obj);
        // Returns whatever SceneGrid component sits on the prefab root, or null if there is none.
        SceneGrid card = lifeObj.GetComponent<SceneGrid>();
        return card;
    }
    public override void DestroyAll()
    {
        base.DestroyAll();

        // Active tiles are not destroyed here; they only get OnUnSpawn so they can release their
        // own effects and items.
        foreach (KeyValuePair<string, List<IPoolObject>> kvp in m_ActiveDic)
        {
            for (int i = 0; i < kvp.Value.Count; i++)
            {
                if (kvp.Value[i] != null)
                {
                    kvp.Value[i].OnUnSpawn();
                }
            }
        }

        foreach (KeyValuePair<string, List<IPoolObject>> kvp in M_InActiveDic)
        {
            for (int i = 0; i < kvp.Value.Count; i++)
            {
                if (kvp.Value[i] != null)
                {
                    // The cast assumes every pooled object is a SceneGrid, which _CreateNew is the
                    // only creator of here.
                    UnityEngine.MonoBehaviour.Destroy((kvp.Value[i] as SceneGrid).gameObject);
                }
            }
        }

        ClearPoolDic(m_ActiveDic);
        ClearPoolDic(m_InActiveDic);
    }
}
