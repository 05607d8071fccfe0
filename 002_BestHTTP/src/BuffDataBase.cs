/*
 * Places a buff effect relative to the target in its FxUtilData: a character, a scene grid, the
 * character's head, or the screen. FxBase calls OnInit after setting its own parent, scale and
 * rotation, so the placement chosen here is what remains. OnRemoveBuff spawns a follow-up effect
 * with the same FxUtilData. It copies this component's type, position mode, layer and offset onto
 * that effect and runs OnInit on it, so the removal effect appears where the buff was.
 */
using UnityEngine;
using DG.Tweening;
using Facebook.Unity;

public class BuffDataBase : MonoBehaviour
{
    public string 注释;
    
    [EnumLabelAttribute("buff类型")]
    public BUFF_EFFECT_TYPE_CHINESE BuffType = BUFF_EFFECT_TYPE_CHINESE.BET_Add_Attack;

    [EnumLabelAttribute("buff位置类型")]
    public BUFF_TARGET_POS BuffTargetPosType = BUFF_TARGET_POS.Character;
    
    [EnumLabelAttribute("buff特效层级")]
    public BUFF_LAYER BuffLayer = BUFF_LAYER.Character;

    [SerializeField]
    [Header("特效位置偏移值")]
    public Vector2 Offset;
    
    [SerializeField]
    [Header("消失特效")]
    public string RemoveBuffFxName;
    
    private FxBase _fx;
    private float _scale;
    private float _tempA;

    /// <summary>
    /// _paramX and _paramY hold two points of a line that maps the character root's X scale to
    /// extra head height. Root scale 1 gives 0.2 and root scale 0.15 gives 1.
    /// </summary>
    private Vector2 _paramY = new Vector2(0.2f, 1f);
    private Vector2 _paramX = new Vector2(1f, 0.15f);

    public void OnInit(FxBase fx)
    {
        _fx = fx;
        // With neither a character nor a grid, the method returns before the offset and rotation
        // reset at the end, so the transform stays as FxBase left it.
        if (_fx.FxUtilData.Character == null && _fx.FxUtilData.SceneGrid == null)
        {
            return;
        }

        _scale = 1;
        if (_fx.FxUtilData.Character != null)
        {
            _scale = _fx.FxUtilData.Character.CharacterUtilData.FxScale;
        }
        else if (_fx.FxUtilData.SceneGrid != null)
        {
            _scale = 1;
        }
        if (BuffTargetPosType == BUFF_TARGET_POS.Screen)
        {
            // Screen mode only resets the local transform under the parent FxBase already
            // assigned.
            _fx.transform.localPosition = Vector3.zero;
            _fx.transform.localScale = Vector3.one;
        }
        else if (BuffTargetPosType == BUFF_TARGET_POS.Character) 
        {
            // Assigning transform.parent keeps the world transform, so each local scale set while
            // unparented becomes a world scale that carries over to the next parent.
            _fx.transform.parent = null;
            _fx.transform.localScale = new Vector3(_scale, _scale, _scale);
            if (_fx.FxUtilData.Character != null)
            {
                // Setting local scale to one under Character.transform gives the effect that
                // object's world scale, which is then kept when it moves under RootTrans.
                _fx.transform.parent = _fx.FxUtilData.Character.transform;
                _fx.transform.localScale = Vector3.one;
                _fx.transform.parent = _fx.FxUtilData.Character.RootTrans;
            }
            else if (_fx.FxUtilData.SceneGrid != null)
            {
                _fx.transform.parent = _fx.FxUtilData.SceneGrid.transform;
                _fx.transform.localScale = Vector3.one;
            }
            _fx.transform.localPosition = Vector3.zero;
        }
        else if (BuffTargetPosType == BUFF_TARGET_POS.Grid)
        {
            _fx.transform.parent = null;
            _fx.transform.localScale = new Vector3(_scale, _scale, _scale);
            if (_fx.FxUtilData.SceneGrid != null)
            {
                _fx.transform.parent = _fx.FxUtilData.SceneGrid.transform;
            }
            else if (_fx.FxUtilData.Character != null)
            {
                _fx.transform.parent = _fx.FxUtilData.Character.GetGrid().transform;
            }
            _fx.transform.localPosition = Vector3.zero;
            // The local scale ends at one under the grid, so the effect takes the grid's world
            // scale.
            _fx.transform.localScale = Vector3.one;
        }
        else if (BuffTargetPosType == BUFF_TARGET_POS.Head)
        {
            if (_fx.FxUtilData.Character == null)
            {
                RENMERIODebuger.LogError("出错 buff不包含character，无法放在头顶");
                return;
            }
            _fx.transform.parent = null;
            _fx.transform.localScale = new Vector3(_scale, _scale, _scale);
            // Reparenting under the Animator keeps the world scale _scale set just above.
            _fx.transform.parent = _fx.FxUtilData.Character.Animator.transform;

            float newY = 0;
            // The slope is (0.2 - 1) / (1 - 0.15) ≈ -0.941. For a root scale of 1, newY = -0.941 +
            // 1.141 = 0.2, which puts the effect slightly above HeadPos.
            _tempA = (_paramY.x - _paramY.y) / (_paramX.x - _paramX.y);
            newY = _tempA * _fx.FxUtilData.Character.RootTrans.localScale.x + (_paramY.y - _paramX.y * _tempA);
            _fx.transform.localPosition = _fx.FxUtilData.Character.CharacterUtilData.HeadPos + new Vector3(0, newY, 0);
        }

        // 设置偏移值X, Y
        _fx.transform.localPosition = new Vector3(_fx.transform.localPosition.x + Offset.x,
            _fx.transform.localPosition.y + Offset.y, _fx.transform.localPosition.z);
        // Rotation is cleared in every placed case, after the offset is applied.
        _fx.transform.localEulerAngles = Vector3.zero;
    }

    public void OnSpawn()
    {
        
    }

    public void OnUnSpawn()
    {
        
    }

    public void OnRemoveBuff()
    {
        if (!string.IsNullOrEmpty(RemoveBuffFxName))
        {
            FxUtilData fxUtilData = _fx.FxUtilData;
            // Passing the same FxUtilData makes the removal effect target the same character or
            // grid.
            FxBase fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(RemoveBuffFxName, fxUtilData) as FxBase;
            if (fx == null)
            {
                RENMERIODebuger.LogError("移除特效填写错误 : " + RemoveBuffFxName);
                return;
            }

            // A prefab without BuffDataBase gets one added so the placement can be copied.
            // RemoveBuffFxName is not copied across.
            if (fx.BuffDataBase == null)
            {
                fx.BuffDataBase = fx.gameObject.AddComponent<BuffDataBase>();
            }
            fx.BuffDataBase.BuffType = BuffType;
            fx.BuffDataBase.BuffTargetPosType = BuffTargetPosType;
            fx.BuffDataBase.BuffLayer = BuffLayer;
            fx.BuffDataBase.Offset = Offset;
            fx.BuffDataBase.OnInit(fx);
        }
    }

}
