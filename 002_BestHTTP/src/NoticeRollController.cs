/*
 * Queues announcement entries and hands them one at a time to NoticePanel. A server
 * MSG_LIGHTS_LIST_RES is deserialized and looked up in LightsConfig, then formatted according to
 * its type and queued in a list capped at 10. DisseminationData is then broadcast, so an idle
 * panel answers with START_PLAY. Play then broadcasts the head entry as PLAY_ROLL and removes it.
 * Type 1 entries go to the front and trigger STOP_PLAY, which cuts off the current scroll so they
 * play next.
 */
using System.Collections.Generic;
using MSG;
using UnityEngine;

public class NoticeRollController : Singleton<NoticeRollController>, IProxy
{
    List<RollLamp> rollLampList = new List<RollLamp>();

    public override void Init() {
        base.Init();
        AddListener();
    }

    public override void Remove() {
        base.Remove();
        ReleaseListener();
    }

    public void AddListener() {
        // Server messages come through MessageCenter, while the panel's requests come through
        // Messenger; both are registered in Init and released in Remove.
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_LIGHTS_LIST_RES, MSG_LIGHTS_LIST_RES);
        Messenger.AddListener(MSG_LIGHTS.START_PLAY.ToString(), Play);
    }

    public void ReleaseListener() {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_LIGHTS_LIST_RES, MSG_LIGHTS_LIST_RES);
        Messenger.RemoveListener(MSG_LIGHTS.START_PLAY.ToString(), Play);
    }

    /// <summary>
    /// 收到消息
    /// </summary>
    void MSG_LIGHTS_LIST_RES(byte[] msgdatas) {
        MSG.msg_Lights_RES msg_lights_res = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_Lights_RES>(msgdatas);
        if (msg_lights_res != null) {
            DeallightRes(msg_lights_res);
        }
    }

    /// <summary>
    /// 处理消息
    /// </summary>
    private void DeallightRes(MSG.msg_Lights_RES msgRes) {
        LightsConfig.lights light = LightsConfig.FindlightsById(msgRes.lights_id);
        if (light != null) {
            //跑马灯与广播区分 1 全服消息
            switch (light.iType) {
                // Type 1 uses the server text directly. Placing it first and broadcasting
                // STOP_PLAY makes the panel abandon the current scroll and request this entry
                // straight away.
                case 1:
                    AddRoll(msgRes.server_des, light.min_show, light.iType, true);
                    StopPlay();
                    break;
                case 2:
                    int num = 0;
                    // When other entries are already waiting, this one repeats only once;
                    // otherwise it repeats min_show times.
                    num = rollLampList.Count > 0 ? 1 : light.min_show;
                    // The format receives the player name and the localized name of the card from
                    // parameter_list[0], so the list needs at least one element here.
                    AddRoll(string.Format(LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.LightsConfig, light.id)),
                            msgRes.player_name,
                            LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, msgRes.parameter_list[0]))),
                            num, light.iType);
                    break;
                case 3:
                    int num1 = 0;
                    num1 = rollLampList.Count > 0 ? 1 : light.min_show;
                    // Type 3 also passes parameter_list[1] as a third format argument, so the list
                    // needs at least two elements.
                    AddRoll(string.Format(LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.LightsConfig, light.id)),
                            msgRes.player_name, LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, msgRes.parameter_list[0])),
                            msgRes.parameter_list[1]), num1, light.iType);
                    break;
                default:
                    RENMERIODebuger.LogError("找不到该类型: " + light.iType);
                    break;
            }
        }
        // Broadcast even when the lights id is not found, so an idle panel still polls the queue.
        DisseminationData();
    }

    /// <summary>
    /// 添加数据 是否第一个添加
    /// </summary>
    public void AddRoll(string content, int num, int type, bool isFirst = false) {
        RollLamp rollLamp = new RollLamp(content, num, (Define.LightsType)type);
        // At the cap of 10, the head entry is dropped first. For example, with 10 queued, a new
        // front entry replaces the old head and the count stays at 10.
        if (rollLampList.Count >= 10) {
            rollLampList.RemoveAt(0);
        }
        if (isFirst) {
            rollLampList.Insert(0, rollLamp);
        }
        else {
            rollLampList.Add(rollLamp);
        }
    }

    /// <summary>
    /// 删除跑马灯
    /// </summary>
    public void DelRoll() {
        if (rollLampList.Count > 0) {
            rollLampList.RemoveAt(0);
        }
    }

    /// <summary>
    /// 开始播放
    /// </summary>
    public void Play() {
        if (rollLampList.Count > 0) {
            // Only the head entry is sent each time, and it is removed right after, so each entry
            // plays once per request.
            Messenger.Broadcast<RollLamp>(MSG_LIGHTS.PLAY_ROLL.ToString(), rollLampList[0]);
            DelRoll();
        }
    }

    /// <summary>
    /// 是否播放
    /// </summary>
    public bool IsEmpty() {
        // Returns true when at least one entry is queued.
        return rollLampList.Count > 0;
    }

    public List<RollLamp> GetCurDatas() {
        // Returns the live list itself, so changes made by the caller affect the queue.
        return rollLampList;
    }

    /// <summary>
    /// 停止跑马灯 去解决播放广播
    /// </summary>
    public void StopPlay() {
        Messenger.Broadcast(MSG_LIGHTS.STOP_PLAY.ToString());
    }

    /// <summary>
    /// 广播数据 正在跑马灯播放 广播数据进去改变当前的播放的状态
    /// </summary>
    public void DisseminationData() {
        Messenger.Broadcast(MSG_LIGHTS.DISSEMINATION_DATA.ToString());
    }
}

/// <summary>
/// Holds one announcement: the display text, how many times the panel scrolls it, and its lights
/// type.
/// </summary>
public class RollLamp
{
    // 文本内容
    private string content;
    // 次数
    private int num;
    // 广播种类
    private Define.LightsType lightsType;

    public RollLamp(string content, int num, Define.LightsType type) {
        this.content = content;
        this.num = num;
        lightsType = type;
    }

    public string Content {
        get { return content; }
        set { content = value; }
    }

    public int Num {
        get { return num; }
        set { num = value; }
    }

    public Define.LightsType LightType {
        get { return lightsType; }
        // The setter is empty, so the type is fixed by the constructor and assignments to it are
        // ignored.
        private set { }
    }
}
