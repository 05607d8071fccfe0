using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


[Serializable]
public class FeiData
{
    [SerializeField, Header("费点位置")]
    public Vector2Int FeiIndex;

    [SerializeField, Header("费点的战场根节点")]
    public Transform FeiBattleTrans;
}

[Serializable]
public class SpawnPointData
{
    // 随机范围[0, 10000)，在Init时重置
    public int Seed;

    /// <summary>
    /// 召唤点实际格子坐标
    /// </summary>
    [SerializeField, Header("自身格子坐标")]
    public Vector2Int Index;

    /// <summary>
    /// 召唤点激活特效持有者数组
    /// </summary>
    [SerializeField, Header("可召唤点亮起特效")]
    public List<GameObject> Fxs;

    /// <summary>
    /// 目标召唤格子坐标
    /// </summary>
    [SerializeField, Header("特效对应的目标格子")]
    public List<Vector2Int> TriggerIndex;

    public List<bool> Push;

    /// <summary>
    /// 召唤点的组ID
    /// </summary>
    public List<uint> GroupIds = new List<uint>();

    private SceneGridExternSpawn _sceneGridExternSpawn;
    private bool _canSpawn;

    public void Init(SceneGridExternSpawn sceneGridExternSpawn)
    {
        // A random tag in the range 0 to 9999 used only in the log line, so each point can be told
        // apart.
        Seed = Random.Range(0, 10000);
        _sceneGridExternSpawn = sceneGridExternSpawn;
        Push = new List<bool>();
        GroupIds.Clear();
        for (int i = 0; i < TriggerIndex.Count; i++)
        {
            Push.Add(false);
            // Every target gets the local player's camp as its group.
            GroupIds.Add(Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id);
        }

        // The flag starts false and is set false here, so the setter does nothing; no display
        // update is sent at init.
        CanSpawn = false;
    }

    public bool CanSpawn
    {
        get => _canSpawn;
        set
        {
            if (_canSpawn != value)
            {
                RENMERIODebuger.LogError("Seed : " + Seed + " 通知格子更新格子特效 value : " + value);
                // Only the first group ID and the parent of the first effect are reported, so Fxs
                // and GroupIds must not be empty.
                _sceneGridExternSpawn.OnUpdateMaybeSpawnPointDisplay(GroupIds[0], value, Fxs[0].transform.parent);
                _canSpawn = value;
            }
        }
    }
}
