/*
 * Captures baked lightmap textures, per-renderer lightmap indices and scale-offsets, light probes,
 * lightmap mode, and ambient and fog render settings, then writes them back into Unity's global
 * lighting state. ApplyLightmaps merges the TexturePair entries into LightmapSettings.lightmaps
 * and points each cached MeshRenderer at the merged index of its pair. RenderSettingsCache copies
 * ambient and fog values out of RenderSettings with Cache and back with Apply. While playing, each
 * cacher applies itself once when its scene becomes active. A static list records applied cachers,
 * so the latest remaining one reapplies when another is disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
//------------------------------------------

[System.Serializable]
public class LightmapCacheList
{
    /// <summary>
    /// Holds a color and a directional lightmap texture. Equals also accepts a LightmapData, so
    /// lists of either type can be searched with the same pair.
    /// </summary>
    [System.Serializable]
    public class TexturePair
    {
        public Texture2D lightTex, dirTex;

        /// <summary>
        /// Hashes on the color texture only. Pairs that share a color texture but differ in dirTex
        /// get the same hash yet stay unequal under Equals.
        /// </summary>
        public override int GetHashCode ()
        {
            if(lightTex)
                return lightTex.GetInstanceID();
            else
                return base.GetHashCode();
        }

        /// <summary>
        /// Both textures must match by Unity object equality. Any other object type falls back to
        /// the default equality.
        /// </summary>
        public override bool Equals (object obj)
        {
            if (obj is LightmapData)
            {
                var lmdata = obj as LightmapData;
                return lmdata.lightmapColor == lightTex && lmdata.lightmapDir == dirTex;
            }
            else if (obj is TexturePair)
            {
                var tp = obj as TexturePair;
                return tp.lightTex == lightTex && tp.dirTex == dirTex;
            }
            else
                return base.Equals(obj);
        }

        /// <summary>
        /// Builds a new LightmapData on each call, so the result is never reference-equal to an
        /// entry already in LightmapSettings.lightmaps.
        /// </summary>
        public LightmapData ToLightmapData ()
        {
            var lightdata = new LightmapData();
            lightdata.lightmapColor = lightTex;
            lightdata.lightmapDir = dirTex;
            return lightdata;
        }
    }

    public List<TexturePair> lightMaps;
	
    /// <summary>
    /// Returns null both when the list is unset and when no pair matches both textures of data.
    /// </summary>
    public TexturePair FindTexturePair (LightmapData data)
    {
        if (lightMaps == null)
            return null;
        else
            return lightMaps.Find(pair => pair.Equals(data));
    }
}

[System.Serializable]
public class LightmapBakedInfoList
{
    [System.Serializable]
    public class BakedInfo
    {
        /// <summary>
        /// The renderer whose lightmapIndex and lightmapScaleOffset ApplyLightmaps rewrites.
        /// </summary>
        public MeshRenderer target;
        public LightmapCacheList.TexturePair pair;
        /// <summary>
        /// Copied as-is into lightmapScaleOffset when the pair is found among the applied
        /// lightmaps.
        /// </summary>
        public Vector4 scaleOffset;
    }
    public List<BakedInfo> bakedInfos;
}
[System.Serializable]
public class RenderSettingsCache
{
    [System.Serializable]
    public class Ambient
    {
        public AmbientMode ambientMode;
        public Color ambientLight;
        public Color ambientSkyColor, ambientEquatorColor, ambientGroundColor; public float ambientIntensity;
        public SphericalHarmonicsL2 ambientProbe;
        public Material skyBox;
    }
    [System.Serializable]
    public class Fog
    {
        public bool fogEnabled;
        public FogMode fogMode;
        public Color fogColor = Color.black;
        public float fogDensity;
        public float fogStartDistance;
        public float fogEndDistance;
    }


    /// <summary>
    /// The apply flags default to false, so Apply writes nothing until they are set. The cache
    /// flags default to true, so Cache records both groups.
    /// </summary>
    public bool applyAmbientSettings;
    public bool applyFogSettings;

    public bool cacheAmbientSettings = true;
    public Ambient ambientSettings = new Ambient();

    public bool cacheFogSettings = true;
    public Fog fogSettings = new Fog();

    /// <summary>
    /// Copies field by field into fresh Ambient and Fog objects, so later edits to the clone leave
    /// this instance alone. The skybox Material is shared by reference.
    /// </summary>
    public RenderSettingsCache Clone ()
    {
        var clone = new RenderSettingsCache();
        clone.applyAmbientSettings = applyAmbientSettings;
        clone.cacheAmbientSettings = cacheAmbientSettings;
        clone.ambientSettings.ambientMode = ambientSettings.ambientMode;
        clone.ambientSettings.ambientLight = ambientSettings.ambientLight;
        clone.ambientSettings.ambientSkyColor = ambientSettings.ambientSkyColor;
        clone.ambientSettings.ambientEquatorColor = ambientSettings.ambientEquatorColor;
        clone.ambientSettings.ambientGroundColor = ambientSettings.ambientGroundColor;
        clone.ambientSettings.ambientIntensity = ambientSettings.ambientIntensity;
        clone.ambientSettings.ambientProbe = ambientSettings.ambientProbe;
        clone.ambientSettings.skyBox = ambientSettings.skyBox;

        clone.applyFogSettings = applyFogSettings;
        clone.cacheFogSettings = cacheFogSettings;
        clone.fogSettings.fogEnabled = fogSettings.fogEnabled;
        clone.fogSettings.fogMode = fogSettings.fogMode;
        clone.fogSettings.fogColor = fogSettings.fogColor;
        clone.fogSettings.fogDensity = fogSettings.fogDensity;
        clone.fogSettings.fogStartDistance = fogSettings.fogStartDistance;
        clone.fogSettings.fogEndDistance = fogSettings.fogEndDistance;
        return clone;
    }

    /// <summary>
    /// Snapshots the current global RenderSettings into this object. Each group is read only when
    /// its cache flag is set; otherwise its stored values stay as they were.
    /// </summary>
    public void Cache ()
    {
        if(cacheAmbientSettings)
        {
            ambientSettings.ambientMode = RenderSettings.ambientMode;
            ambientSettings.ambientLight = RenderSettings.ambientLight;
            ambientSettings.ambientSkyColor = RenderSettings.ambientSkyColor;
            ambientSettings.ambientEquatorColor = RenderSettings.ambientEquatorColor;
            ambientSettings.ambientGroundColor = RenderSettings.ambientGroundColor;
            ambientSettings.ambientIntensity = RenderSettings.ambientIntensity;
            ambientSettings.ambientProbe = RenderSettings.ambientProbe;
            ambientSettings.skyBox = RenderSettings.skybox;
        }

        if(cacheFogSettings)
        {
            fogSettings.fogEnabled = RenderSettings.fog;
            fogSettings.fogMode = RenderSettings.fogMode;
            fogSettings.fogColor = RenderSettings.fogColor;
            fogSettings.fogDensity = RenderSettings.fogDensity;
            fogSettings.fogStartDistance = RenderSettings.fogStartDistance;
            fogSettings.fogEndDistance = RenderSettings.fogEndDistance;
        }
    }

    /// <summary>
    /// The inverse of Cache: writes the stored values into the global RenderSettings. It is gated
    /// by the apply flags, not the cache flags.
    /// </summary>
    public void Apply ()
    {
        if(applyAmbientSettings)
        {
            RenderSettings.ambientMode = ambientSettings.ambientMode;
            RenderSettings.ambientLight = ambientSettings.ambientLight;
            RenderSettings.ambientSkyColor = ambientSettings.ambientSkyColor;
            RenderSettings.ambientEquatorColor = ambientSettings.ambientEquatorColor;
            RenderSettings.ambientGroundColor = ambientSettings.ambientGroundColor;
            RenderSettings.ambientIntensity = ambientSettings.ambientIntensity;
            RenderSettings.ambientProbe = ambientSettings.ambientProbe;
            RenderSettings.skybox = ambientSettings.skyBox;
        }
        if(applyFogSettings)
        {
            RenderSettings.fog = fogSettings.fogEnabled;
            RenderSettings.fogMode = fogSettings.fogMode;
            RenderSettings.fogColor = fogSettings.fogColor;
            RenderSettings.fogDensity = fogSettings.fogDensity;
            RenderSettings.fogStartDistance = fogSettings.fogStartDistance;
            RenderSettings.fogEndDistance = fogSettings.fogEndDistance;
        }
    }
}

public class LightmapCacheListAttribute : PropertyAttribute { }

// for caching and using lightmaps
[ExecuteInEditMode]
public class U_LightmappingCacher : MonoBehaviour
{
    /// <summary>
    /// When true, the cacher applies itself once after its scene becomes the active scene or after
    /// it is enabled inside the active scene.
    /// </summary>
    public bool m_autoApplyOnLoad = false;
    #region Lightmap Caching
    public LightmapCacheList m_lightMaps = new LightmapCacheList();

    [SerializeField] LightmapBakedInfoList m_bakedInfos = new LightmapBakedInfoList();
    /// <summary>
    /// A value of -1 means no mode is stored, and ApplyLightmaps then leaves
    /// LightmapSettings.lightmapsMode unchanged.
    /// </summary>
    [SerializeField] int m_lightmapsMode = -1;
    /// <summary>
    /// When null, LightmapSettings.lightProbes are left as they are during an apply.
    /// </summary>
    [SerializeField] LightProbes m_lightProbes;
    [SerializeField] RenderSettingsCache m_renderSettings = new RenderSettingsCache();

    public RenderSettingsCache cachedRenderSettings { get { return m_renderSettings; } }

    /// <summary>
    /// Only marks the apply as pending. The work happens in the next Update or LateUpdate.
    /// </summary>
    void UnitySceneManager_activeSceneChanged(Scene lastScene, Scene currentScene)
    {
        if (gameObject.scene == currentScene)
        {
            m_isApplyRequired = m_autoApplyOnLoad;
        }
    }
    /// <summary>
    /// Subscribes only while playing. Removing the handler before adding it keeps a repeated Awake
    /// from registering it twice.
    /// </summary>
    private void Awake()
    {
        m_isApplyRequired = false;
        if (Application.isPlaying)
        {
            SceneManager.activeSceneChanged -= UnitySceneManager_activeSceneChanged;
            SceneManager.activeSceneChanged += UnitySceneManager_activeSceneChanged;
        }
    }
    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= UnitySceneManager_activeSceneChanged;
    }
    bool m_isApplyRequired = false;
    /// <summary>
    /// Runs a pending apply once and clears the flag. LateUpdate calls this too, so the apply
    /// happens in whichever of the two runs first in that frame.
    /// </summary>
    private void Update()
    {
        if (m_isApplyRequired)
        {
            ApplyLightmaps();
            m_isApplyRequired = false;
        }
    }
    private void LateUpdate()
    {
        Update();
    }
    private void OnEnable()
    {
        if(SceneManager.GetActiveScene() == gameObject.scene)
        {
            m_isApplyRequired = m_autoApplyOnLoad;
        }
    }
    /// <summary>
    /// If this cacher was on the stack and others remain, the most recently applied remaining
    /// cacher reapplies so its lightmaps take over.
    /// </summary>
    private void OnDisable()
    {
        if (s_globalCacherStack.Remove(this) && s_globalCacherStack.Count > 0)
        {
            var top_cacher = s_globalCacherStack[s_globalCacherStack.Count-1];
            if (top_cacher)
                top_cacher.ApplyLightmaps();
        }
    }

    /// <summary>
    /// Sets enabled on every cached target renderer that still exists, skipping destroyed or
    /// unassigned ones.
    /// </summary>
    public void EnableRenderersWithBakedInfo(bool enabled, bool onlyTestStaticBatchingRenderer = true)
    {
        if (m_bakedInfos.bakedInfos == null)
            return;
        foreach (var baked_info in m_bakedInfos.bakedInfos)
        {
            if (baked_info.target)
            {
                baked_info.target.enabled = enabled;
            }
        }
    }
    /// <summary>
    /// Empties the cached data without touching the current LightmapSettings. The -1 mode and null
    /// probes make a later ApplyLightmaps skip those two settings.
    /// </summary>
    public void ClearLightmaps()
    {
        if (m_lightMaps.lightMaps != null)
            m_lightMaps.lightMaps.Clear();
        if (m_bakedInfos.bakedInfos != null)
            m_bakedInfos.bakedInfos.Clear();
        m_lightmapsMode = -1;
        m_lightProbes = null;
    }

    /// <summary>
    /// Merges the cached pairs into the current lightmap array instead of replacing it, so
    /// already-loaded lightmaps keep their indices. For example, current [A, B] and cached [B, C]
    /// give [A, B, C], and a renderer baked with C gets lightmapIndex 2.
    /// </summary>
    public void ApplyLightmaps(bool recordInGlobalCacherStack = true)
    {
        // apply lightmaps
        var oriLightMaps = LightmapSettings.lightmaps;
        var curLightMaps = new List<LightmapData>();
        if (oriLightMaps != null)
            curLightMaps.AddRange(oriLightMaps);

        if (m_lightMaps.lightMaps != null)
        {
            foreach (var lightmap_pair in m_lightMaps.lightMaps)
            {
                // Matches on both textures via TexturePair.Equals, so a pair that is already
                // present is not added again.
                var found_data = curLightMaps.Find(
                    delegate (LightmapData lightmap_data) {
                        return lightmap_pair.Equals(lightmap_data);
                    }
                );
                if (found_data != null)
                    continue;
                curLightMaps.Add(lightmap_pair.ToLightmapData());
            }
        }
        LightmapSettings.lightmaps = curLightMaps.ToArray();

        // apply lightmap parameters
        if (m_bakedInfos.bakedInfos != null)
        {
            foreach (var baked_info in m_bakedInfos.bakedInfos)
            {
                if (!baked_info.target)
                    continue;

                if (baked_info.pair == null)
                    continue;

                var index = 65535;
                index = curLightMaps.FindIndex(delegate (LightmapData ligthmap_data) {
                    return baked_info.pair.Equals(ligthmap_data);
                });
                // A pair missing from the merged array leaves the renderer at index 65535 with the
                // identity scale-offset (1, 1, 0, 0).
                if (index > -1)
                {
                    var renderer = baked_info.target;
                    renderer.lightmapIndex = index;
                    renderer.lightmapScaleOffset = baked_info.scaleOffset;
                }
                else
                {
                    baked_info.target.lightmapIndex = 65535;
                    baked_info.target.lightmapScaleOffset = new Vector4(1, 1, 0, 0);
                    continue;
                }
            }
        }
        if (m_lightProbes)
        {
            LightmapSettings.lightProbes = m_lightProbes;
        }

        int lightmaps_mode = m_lightmapsMode;
        if(lightmaps_mode >= 0)
        {
            LightmapSettings.lightmapsMode = (LightmapsMode)lightmaps_mode;
        }

        // Render settings are written after the lightmap data, following the apply flags of the
        // stored RenderSettingsCache.
        m_renderSettings.Apply();

        // Removing before adding moves this cacher to the end, so the list's last element is
        // always the most recently applied cacher.
        if (Application.isPlaying && recordInGlobalCacherStack)
        {
            s_globalCacherStack.Remove(this);
            s_globalCacherStack.Add(this);
        }
    }

    /// <summary>
    /// Static list shared by all cachers and used as a stack. It is filled only during play and
    /// read by OnDisable.
    /// </summary>
    static List<U_LightmappingCacher> s_globalCacherStack = new List<U_LightmappingCacher>();
    #endregion //Lightmap Caching

}
