/*
 * Runs the two-sided card birth sequence on its own camera. PlayBorn swaps away from the main
 * camera and starts the left PlayOneBornContrl with the local player's summoner; each controller
 * reports back through PlayOver when its clip ends. The left finishing starts the opponent's
 * summoner and the right controller; the right finishing plays its return clip and broadcasts the
 * over message, and that clip's end calls End, which restores the main camera and fires the stored
 * callback. Init must run first, since the controllers need the camera it hands them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 卡牌出生表现管理器
/// </summary>
public class PlayBornManager : MonoBehaviour
{
    private static PlayBornManager _instance;
    /// <summary>
    /// Loads and instantiates the prefab on first access and keeps it across scene loads; the
    /// prefab must carry this component.
    /// </summary>
    public static PlayBornManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject instance = ResourcesManager.Instance.ResourceLoader.LoadGameObject("Prefabs/Camera/PlayBornManager", true);
                GameObject obj = GameObject.Instantiate(instance);
                PlayBornManager ptm = obj.GetComponent<PlayBornManager>();
                DontDestroyOnLoad(ptm.gameObject);
                ptm.gameObject.name = "PlayBornManager";
                _instance = ptm;
            }
            return _instance;
        }
    }

    public Camera Camera;
    /// <summary>
    /// 左方出生效果控制器
    /// </summary>
    public PlayOneBornContrl PlayOneBornCtrl_Left;
    /// <summary>
    /// 右方出生效果控制器
    /// </summary>
    public PlayOneBornContrl PlayOneBornCtrl_Right;

    private Action _callback;

    public void Init(float fieldOfView)
    {
        Camera.fieldOfView = fieldOfView;
        PlayOneBornCtrl_Left.Init(Camera);
        PlayOneBornCtrl_Right.Init(Camera);
    }

    /// <summary>
    /// 播放卡牌出生效果
    /// </summary>
    public void PlayBorn(System.Action callback)
    {
        // Parenting under the main camera with a zeroed local transform starts this rig from the
        // main camera's pose while the main camera stops rendering.
        CameraMono.Instance.MainCamera.enabled = false;
        Camera.gameObject.SetActive(true);
        transform.SetParent(CameraMono.Instance.MainCamera.transform);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        // A second PlayBorn before End replaces the stored callback, so only the latest one runs.
        _callback = callback;
        PlayOneBornCtrl_Left.PlayBorn();
        List<CharacterBase> list = BattleManager.Instance.SceneCharacterControl.GetCharacterByCharacterType(CharacterType.Summoner);
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Only the first summoner owned by the local player is animated; if none matches,
                // no birth UI message goes out for this side, but the left controller still plays.
                if (list[i].CharacterUtilData.PlayerId == ProxyRoom.Instance.GetMyPlayerData().player_id)
                {
                    list[i].BanAppearSound = true;
                    list[i].ChangeState(CharacterStateType.Idle, true);
                    list[i].ChangeState(CharacterStateType.Appear, true);
                    list[i].PlayBornTest();
                    list[i].Animator.Play("born", 0, 0);
                    Messenger.Broadcast<uint>(MSG_UI.MSG_UI_PLAY_BORN_UI.ToString(), list[i].CharacterUtilData.PlayerId);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 播放结束
    /// </summary>
    /// <param name="ctrl"></param>
    public void PlayOver(PlayOneBornContrl ctrl)
    {
        // Matches against the two controller fields; a controller in neither slot is ignored.
        if (ctrl.Equals(PlayOneBornCtrl_Left))
        {
            List<CharacterBase> list = BattleManager.Instance.SceneCharacterControl.GetCharacterByCharacterType(CharacterType.Summoner);
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].CharacterUtilData.PlayerId == ProxyRoom.Instance.OppoPlayerId)
                    {
                        list[i].ChangeState(CharacterStateType.Idle, true);
                        list[i].ChangeState(CharacterStateType.Appear, true);
                        list[i].Animator.Play("born", 0, 0); 
                        list[i].PlayBornTest();
                        Messenger.Broadcast<uint>(MSG_UI.MSG_UI_PLAY_BORN_UI.ToString(), list[i].CharacterUtilData.PlayerId);
                        break;
                    }
                }
            }
            PlayOneBornCtrl_Right.PlayBorn();
        }
        else if (ctrl.Equals(PlayOneBornCtrl_Right))
        {
            // PlayBorn2 marks a return play, whose end calls End rather than PlayOver.
            PlayOneBornCtrl_Right.PlayBorn2();
            Messenger.Broadcast(MSG_UI.MSG_UI_PLAY_BORN_UI_OVER.ToString());
        }
    }

    public void End()
    {
        CameraMono.Instance.MainCamera.enabled = true;
        Camera.gameObject.SetActive(false);
        // Clearing after invoking stops a later End from firing the same callback twice.
        if (_callback != null)
        {
            _callback();
            _callback = null;
        }
    }
}
