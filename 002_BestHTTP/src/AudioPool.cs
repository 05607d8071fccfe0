/*
 * A pool whose new instances come from the prefab at "Prefabs/Audio/" plus the key, instantiated
 * and renamed to that key; Init does nothing.
 */
using UnityEngine;

public class AudioPool : PoolBase
{
    public override void Init(System.Object objVal) { }

    protected override IPoolObject _CreateNew(string name)
    {
        string path = "Prefabs/Audio/" + name;
        GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(path);
        AudioObject ao = GameObject.Instantiate(obj).GetComponent<AudioObject>() as AudioObject;
        ao.gameObject.name = name;
        return ao;
    } 
}
