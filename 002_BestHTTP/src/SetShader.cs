/*
 * On Awake, replaces the shader of this object's MeshRenderer material, or its SkinnedMeshRenderer
 * material if there is no MeshRenderer. It loads the shader by name from the shaders folder in
 * Resources, then from unity_builtin_extra.
 */
using UnityEngine;

public class SetShader : MonoBehaviour
{
    public string ShaderName = "Unlit-Ground";
    private Material _material;
    public bool Gettt = true;

    void Awake()
    {

        Init();
    }



    void Init()
    {
        if (_material == null)
        {

            Renderer renderer = GetComponent<MeshRenderer>();

            if (renderer == null)
            {
                renderer = GetComponent<SkinnedMeshRenderer>();
            }
            if (renderer != null)
            {
                // Renderer.material gives this renderer its own material instance, so the shader
                // swap does not reach other objects sharing the asset.
                _material = renderer.material;
            }
        }

        if (_material != null)
        {
            Shader shader = Resources.Load(ResourceType.Shaders + "/" + ShaderName, typeof(Shader)) as Shader;
            if (shader == null)
            {
                shader = Resources.Load("unity_builtin_extra/" + ShaderName, typeof(Shader)) as Shader;
            }
            if (shader == null)
            {
                // A shader found in neither place is only logged, and the material keeps its
                // shader.
                RENMERIODebuger.LogError("shader == null : " + ShaderName);
            }
            else
            {
                _material.shader = shader;
            }
        }
    }

    void Update()
    {
    }
}
