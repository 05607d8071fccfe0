/*
 * Lazily builds and caches a non-saved material from the assigned shader for camera post-effects.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class PostEffectBase : MonoBehaviour {

    public  Shader shader;
    private Material _material;

    public Material _Material
    {
        get
        {
            // If creation fails, the field stays null and creation is retried on every access.
            if(_material==null)
            {
                _material = GenerateMaterial(shader);
            }

            return _material;
        }
    }
    protected Material GenerateMaterial(Shader shader)   //检测 shader不能为空 实例化材质
    {
        if (shader == null)
        {
            return null;
        }
        if (!shader.isSupported)
        {
            return null;
        }
        Material material = new Material(shader);
        // DontSave keeps the generated material from being written into the scene, which matters
        // because these effects run in edit mode.
        material.hideFlags = HideFlags.DontSave;   //不保存
        if (material)
        {
            return material;
        }
        return null;
    }

}
