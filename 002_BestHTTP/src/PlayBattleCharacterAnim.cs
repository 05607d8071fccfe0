/*
 * Plays a named animator state once, at Start, on each battle character standing on the cell given
 * by Index. It does nothing when the name is empty or the battle character control is absent.
 */
using UnityEngine;

/// <summary>
/// 播放战斗场景角色动作
/// </summary>
public class PlayBattleCharacterAnim : MonoBehaviour
{
    [SerializeField]
    [Header("位置")]
    public Vector2Int Index;

    [SerializeField]
    [Header("动作")]
    public string AnimName;

    // Start is called before the first frame update
    void Start()
    {
        if(string.IsNullOrEmpty(AnimName))
        {
            return;
        }

        if(Singleton<BattleManager>.Instance == null)
        {
            return;
        }

        if(Singleton<BattleManager>.Instance.SceneCharacterControl == null)
        {
            return;
        }

        for(int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            var character = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            // Every match plays the animation, so several characters reporting the same cell all
            // play it.
            if(character != null && character.CharacterMoveBase != null && Index.Equals(character.CharacterMoveBase.CurIndex))
            {
                character.Animator.Play(AnimName);
            }
        }
    }
}
