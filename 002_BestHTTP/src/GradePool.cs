/*
 * Pool of UI item prefabs for rank icons, loaded by name from Prefabs/UI/Item/. Each new instance
 * is renamed to that name, which lets GradeController match pooled icons by name.
 */
using UnityEngine;
using DG.Tweening;

public class GradePool : PoolBase
{
    public override void Init(object objVal)
    {

    }

    private static int m_InstanceID = 3;

    protected override IPoolObject _CreateNew(string name)
    {
        string strUrl = "Prefabs/UI/Item/" + name;
        var grade = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(strUrl); //加载特效必须安装那位置来放到不容地方
        var _gradeGameObj = GameObject.Instantiate(grade);
        // Renaming drops Unity's "(Clone)" suffix, so the IPoolObject name matches the requested
        // name exactly.
        _gradeGameObj.gameObject.name = name;
        return _gradeGameObj.GetComponent<IPoolObject>();
    }
}
