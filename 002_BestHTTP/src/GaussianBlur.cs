/*
 * A camera post-effect that blurs the frame. It downsamples the source, then runs a vertical pass
 * and a horizontal pass per iteration through the base class's material, ping-ponging between two
 * temporary textures. The result goes to the screen and, optionally, to OutputTexture.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GaussianBlur : PostEffectBase
{
    public RenderTexture OutputTexture;
    public float BlurRadius = 1.0f;
    public int downSample = 2;
    public int iteration = 1;

    void OnRenderImage(RenderTexture source, RenderTexture destination)  //后期处理 函数
    {

        // The material is null when the shader is missing or unsupported; the effect then does
        // nothing.
        if (_Material)
        {
            // Each shift halves the size; with downSample 2 a 1920x1080 source blurs at 480x270.
            RenderTexture rt = RenderTexture.GetTemporary(source.width >> downSample, source.height >> downSample, 0, source.format);
            RenderTexture rt2 = RenderTexture.GetTemporary(source.width >> downSample, source.height >> downSample, 0, source.format);


            Graphics.Blit(source, rt);

            for (int i = 0; i < iteration; i++)
            {
                _Material.SetVector("_offsets", new Vector4(0, BlurRadius, 0, 0));
                Graphics.Blit(rt, rt2, _Material);
                _Material.SetVector("_offsets", new Vector4(BlurRadius, 0, 0, 0));
                Graphics.Blit(rt2, rt, _Material);
            }


            // The result is written back to the screen even when OutputTexture is also set.
            Graphics.Blit(rt, destination);



            if (OutputTexture != null)
            {
                OutputTexture.Release();
                Graphics.Blit(rt, OutputTexture);
            }
            // Temporaries are released every frame.
            RenderTexture.ReleaseTemporary(rt);
            RenderTexture.ReleaseTemporary(rt2);
        }
    }
}
