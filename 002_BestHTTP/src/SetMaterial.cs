/*
 * Loads a named material through the resource loader once and gives the MeshRenderer its own copy.
 * It tries in Awake and again in LateUpdate.
 */
using UnityEngine;

public class SetMaterial : MonoBehaviour
{
    public string MaterialName = "zhujiemian_Material";
    public MeshRenderer MeshRenderer;
    bool _init = false;

    void Awake()
    {
        Init();
    }

    void LateUpdate()
    {
        Init();
    }

    void Init()
    {
        if (_init) return;
        // The flag is set before the checks, so a missing renderer or material is not retried on
        // later frames.
        _init = true;
        if (MeshRenderer == null)
            return;

        Material material = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadMaterial(ResourceType.Materials.ToString() + "/" + MaterialName, true, false);
        if (material == null)
            return;
        var newMaterial = new Material(material);
        MeshRenderer.material = newMaterial;

    }
}
