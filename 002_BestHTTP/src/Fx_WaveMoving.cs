/*
 * Drives a flow-map water material, in edit mode too. A running offset feeds two phase-shifted
 * flow offsets, and the wave and foam textures scroll with elapsed time.
 */
using UnityEngine;
using NorlaLix;

[ExecuteInEditMode, RequireComponent(typeof(MeshRenderer))]
public class Fx_WaveMoving : MonoBehaviour {
    private float m_flowMapOffset0;
    public Vector2 m_waveSpeed = new Vector2(0.0015f, 0.0015f);
    public Vector2 m_foamSpeed = new Vector2(-0.02f, -0.02f);
    private MeshRenderer m_renderer;

    [Range(0.01f, 5f)]
    public float m_flowCycleTime = 1f;//每个周期所用时间
    [Range(0.01f, 1f)]
    public float m_flowSpeed = 0.05f;//动画速度，地面一样按照这个速度走

    private void Awake() {
        m_renderer = GetComponent<MeshRenderer>();
    }

    void Start () {
        // Speeds are limited to ±0.5 UV per second, once at Start.
        m_waveSpeed.x = Mathf.Clamp(m_waveSpeed.x, -0.5f, 0.5f);
        m_waveSpeed.y = Mathf.Clamp(m_waveSpeed.y, -0.5f, 0.5f);
        m_foamSpeed.x = Mathf.Clamp(m_foamSpeed.x, -0.5f, 0.5f);
        m_foamSpeed.y = Mathf.Clamp(m_foamSpeed.y, -0.5f, 0.5f);
    }
	
	// Update is called once per frame
	void Update () {
        m_flowMapOffset0 += m_flowSpeed * Time.deltaTime;
        if (m_renderer && m_renderer.material) {
            var mat = m_renderer.material;
            mat.SetFloat("_HalfCycle", m_flowCycleTime * 0.5f);
            // The two offsets stay half a cycle apart. With a cycle of 1 and an offset of 0.3 they
            // are 0.3 and 0.8.
            mat.SetFloat("_FlowMapOffset0", Mathf.Repeat(m_flowMapOffset0, m_flowCycleTime));
            mat.SetFloat("_FlowMapOffset1", Mathf.Repeat(m_flowMapOffset0 + m_flowCycleTime * 0.5f, m_flowCycleTime));
            // Offsets come from absolute Time.time, so at 0.0015 per second the texture sits 0.15
            // along after 100 s.
            mat.SetTextureOffset("_WaveTex", m_waveSpeed * Time.time);
            mat.SetTextureOffset("_FoamTex", m_foamSpeed * Time.time);
        }
    }
}
