/*
 * Tints every listed material logic through its _TintColor property: one fixed colour when the
 * owner shares the local player's camp, another otherwise. For a character, its GroupId is
 * compared with the local camp id. For a scene grid, the camp is that of the player who owns its
 * summon-point buff. A null argument, or a grid without such a buff, leaves the colours unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using MSG;

public class FxSpawnPoint : FxScript {
    [SerializeField]
    [Header("可召唤点亮起特效")]
    public List<SetMaterialValueLogic> Fxs;

    public override void UpdateDisplay(CharacterBase character) {
        base.UpdateDisplay(character);
        if (character == null) {
            return;
        }

        for (int i = 0; i < Fxs.Count; i++) {
            Fxs[i].SetMaterialColorValue("_TintColor",
                character.CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id
                    ? new Color(0.43529412f, 0.9490196f, 0.8784314f, 1f) : new Color(0.98039216f, 0.12156863f, 0.4627451f, 1f));
        }
    }

    public override void UpdateDisplay(SceneGrid sceneGrid) {
        base.UpdateDisplay(sceneGrid);
        if (sceneGrid == null) {
            return;
        }

        // The loop stops at the first BET_TrunCallPoint buff, so if several are present, only the
        // first one met in the dictionary's order counts.
        foreach (var kv in sceneGrid.BuffCtrl.Buffs) {
            if (kv.Value.BuffType == BUFF_EFFECT_TYPE.BET_TrunCallPoint) {
                BuffSummonPoint buffSummonPoint = kv.Value as BuffSummonPoint;
                PlayerBattleData playerBattleData = Singleton<ProxyRoom>.Instance.GetPlayerData((uint)buffSummonPoint.playerId);
                for (int i = 0; i < Fxs.Count; i++) {
                    Fxs[i].SetMaterialColorValue("_TintColor",
                        playerBattleData.camp_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id
                            ? new Color(0.43529412f, 0.9490196f, 0.8784314f, 1f) : new Color(0.98039216f, 0.12156863f, 0.4627451f, 1f));
                }

                break;
            }
        }
    }
}
