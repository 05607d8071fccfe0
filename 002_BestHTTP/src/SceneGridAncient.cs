/*
 * A grid for an ancient. It reads its camp from the static parameters and keeps ancient characters
 * in their own slot, apart from Character. It tells the ancient when other characters arrive or
 * leave, when the grid state changes, and when a matching card-field message comes in.
 */
using UnityEngine;
using static BattleGridConfig;
using static BattleSceneConfig;

public class SceneGridAncient : SceneGrid
{
    public CharacterBase Ancient;

    public override void Init(battlegrid data, battlescene sceneData)
    {
        base.Init(data, sceneData);
        Ancient = null;
        // When parsing fails, TryParse sets _group to 0.
        int.TryParse(_data.pram_list, out _group);
    }

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener<int, Vector2Int>(MSG_BATTLE.BATTLE_CARD_FIELD.ToString(), OnBattleCardField);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener<int, Vector2Int>(MSG_BATTLE.BATTLE_CARD_FIELD.ToString(), OnBattleCardField);
    }

    /// <summary>
    /// Rebuilds the model that base Init destroyed.
    /// </summary>
    public override void SetData()
    {
        base.SetData();
        CreateOtherObj();
    }
    public override CharacterBase GetAncient()
    {
        return Ancient;
    }
    /// <summary>
    /// An ancient-type character fills only the Ancient slot. Any other attach or pop goes through
    /// the base method and then notifies the ancient.
    /// </summary>
    public override void OnAttachCharacter(CharacterBase character)
    {
        if (character != null && character.CharacterUtilData.CharacterType == CharacterType.Ancient)
        {
            Ancient = character;
        }
        else
        {
            base.OnAttachCharacter(character);

            if (character != null)
            {
                if (GetAncient() != null)
                {
                    GetAncient().OnAssignCharacterNoAncient();
                }
            }
            else
            {
                if (GetAncient() != null)
                {
                    GetAncient().OnPopCharacterNoAncient();
                }
            }
        }
    }
    public override void ChangeGridState(GridStateType stateType, uint playerId, bool forceExcute = false, int param1 = 0, bool dontRender = false)
    {
        // Repeats the change check so that an unchanged, unforced call does not notify the
        // ancient; the ancient is told only after the base has applied the state.
        if (!NeedChangeGridState(stateType, playerId) && !forceExcute)
        {
            return;
        }

        base.ChangeGridState(stateType, playerId, forceExcute, param1, dontRender);

        if (GetAncient() != null)
        {
            GetAncient().OnChangeGridState(stateType);
        }
    }
    private void OnBattleCardField(int playerId, Vector2Int index)
    {
        // Only reacts when the message names this grid's index and the player who owns the
        // ancient.
        if (GetAncient() != null && Ancient.CharacterUtilData.PlayerId == playerId && GridIndex == index)
        {
            GetAncient().OnAssignCharacterNoAncient();
        }
    }
}
