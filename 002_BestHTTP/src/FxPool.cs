/*
 * Creates pooled effects by loading the prefab at "Prefabs/Fx/" plus the requested name and
 * instantiating it. It returns the FxBase renamed to that name, or null if loading fails or the
 * instance has no FxBase.
 */
using UnityEngine;

public class FxPool : PoolBase
{
    private GameObject _resObj;
    private static int m_InstanceID = 0;

    public override void Init(object objVal) {
    }

    protected override IPoolObject _CreateNew(string name) {
        string path = "Prefabs/Fx/" + name;
        GameObject resObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(path, true, false);
        if (resObj == null) {
            return null;
        }

        var ret = GameObject.Instantiate(resObj).GetComponent<FxBase>();
        if (ret == null) {
            return null;
        }

        ret.gameObject.name = name;
        return ret;
    }
}
