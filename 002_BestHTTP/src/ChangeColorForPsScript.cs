/*
 * Shows the child object that matches a card color state, and maps each state to a frame color and
 * a frame sprite. A repeated state is ignored, and unknown states fall back to white or null.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;

public class ChangeColorForPsScript : MonoBehaviour {
    public List<SetFlowTexMaterial> PsS;
    public List<GameObject> Objs;

    private Color _color;
    private BattleCardColorState _type;

    public void ChangeColor(BattleCardColorState type) {
        // _type starts at the enum's default value, so a first call with that value changes
        // nothing.
        if (_type == type) {
            return;
        }
        // All objects are hidden first, so at most one stays active. A state without a mapping
        // leaves them all hidden.
        for (var i = 0; i < Objs.Count; i++) {
            Objs[i].gameObject.SetActive(false);
        }
        if (type == BattleCardColorState.Green) {
            Objs[0].gameObject.SetActive(true);
        }
        else if (type == BattleCardColorState.Yellow) {
            // Yellow uses index 2 and Blue index 1, so Objs needs at least three entries.
            Objs[2].gameObject.SetActive(true);
        }
        else if (type == BattleCardColorState.Blue) {
            Objs[1].gameObject.SetActive(true);
        }
        _type = type;
    }

    public BattleCardColorState GetColorType() {
        return _type;
    }


    public Color GetColor(BattleCardColorState type) {
        if (type == BattleCardColorState.Green) {
            return FxUtil.FxCardKuangColorGreen;
        }
        else if (type == BattleCardColorState.Yellow) {
            return FxUtil.FxCardKuangColorYellow;
        }
        else if (type == BattleCardColorState.Blue) {
            return FxUtil.FxCardKuangColorBlue;
        }
        // States other than Green, Yellow and Blue get white.
        return Color.white;
    }

    public Sprite GetSprite(BattleCardColorState type) {
        if (type == BattleCardColorState.Green) {
            return UIPathDefines.GetSpriteByPath("Atlas_BattleCardItem", "bgkuang_01");
        }
        else if (type == BattleCardColorState.Yellow) {
            return UIPathDefines.GetSpriteByPath("Atlas_BattleCardItem", "bgkuang_03");
        }
        else if (type == BattleCardColorState.Blue) {
            // The sprite suffixes follow the same order as Objs: 01 for Green, 02 for Blue, 03 for
            // Yellow.
            return UIPathDefines.GetSpriteByPath("Atlas_BattleCardItem", "bgkuang_02");
        }
        return null;
    }

}
