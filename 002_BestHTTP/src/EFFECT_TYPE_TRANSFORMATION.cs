/*
 * Replaces the hero on a target cell with a new hero built from the card id in e_value. Excute
 * takes the old character off the grid at once. After a 0.4 s TimerManager delay it spawns the new
 * hero with the old owner, indices, level, cooldown and round flags, and stores it as
 * ReSelectCharWhenMovedOrSpawn. It then unspawns the old hero and ends, so the effect chain waits
 * out the delay.
 */
using UnityEngine;

public class EFFECT_TYPE_TRANSFORMATION : EFFECT_BASE
{
    private int _cardId;

    public EFFECT_TYPE_TRANSFORMATION() { }

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);

        _cardId = _data.e_value;
    }

    public override void Excute()
    {
        base.Excute();

        Vector2Int pos = BattleUtil.GetLocalGridIndex(new Vector2Int((int)_data.target.pos.column, (int)_data.target.pos.row));

        var sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(pos);
        if (sceneGrid == null || sceneGrid.GetDefaultCharacter() == null)
        {
            RENMERIODebuger.LogError("没有找到TargetData的格子或者英雄" +
                " : " + "没有找到(server数据)" + " : " + "列:" + _data.target.pos.column + "\t 行:" + _data.target.pos.row);
            End();
            return;
        }

        var character = sceneGrid.GetDefaultCharacter();

        // Player and group ids are copied now, while the old character is still on the grid. The
        // remaining fields are filled inside the timer callback.
        CharacterUtilData characterUtilData = new CharacterUtilData();

        characterUtilData.PlayerId = character.CharacterUtilData.PlayerId;
        characterUtilData.GroupId = character.CharacterUtilData.GroupId;

        sceneGrid.OnPopCharacter(character, true);

        // The same cell is checked again after the pop, and any default character still reported
        // there is popped too, with false as the second argument.
        var toGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(pos);
        if (toGrid != null && toGrid.GetDefaultCharacter() != null)
        {
            toGrid.OnPopCharacter(toGrid.GetDefaultCharacter(), false);
        }

        RENMERIODebuger.LogError("变身准备");

        TimerManager.Instance.Excute(0.4f, () =>
        {
            RENMERIODebuger.LogError("变身");
            // The old model is hidden while the new one spawns, then turned back on just before
            // the old character is unspawned.
            character.Animator.gameObject.SetActive(false);

            characterUtilData.CharacterType = CharacterType.Hero;

            characterUtilData.SpawnIndex = pos;

            characterUtilData.CardId = _cardId;

            characterUtilData.CardIndex = character.CharacterUtilData.CardIndex;
            characterUtilData.HeroIndex = character.CharacterUtilData.HeroIndex;
            characterUtilData.LevelId = character.CharacterUtilData.LevelId;

            characterUtilData.FirstStandAnim = true;

            if (character.CharacterSkillBase.TakeSkillData != null)
            {
                // The cooldown is carried over only when the old hero has take-skill data, and
                // otherwise the field keeps its default.
                characterUtilData.SyncTakeSkillCd = character.CharacterSkillBase.TakeSkillData.use_cd;
            }

            var newCharacterCard = CardConfig.FindcardById(_cardId);
            // The card id also serves as the hero config id, and that hero's model id becomes the
            // new character's model.
            var newCharacter = HeroConfig.FindheroById(_cardId, true);
            characterUtilData.ModelId = newCharacter.model_id;
            var beforeCharacter = Singleton<BattleManager>.Instance.SceneCharacterControl.CreateCharacter(characterUtilData, false, true) as CharacterBase;
            beforeCharacter.CharacterUtilData.CharacterEffState.MovedInThisRound = character.CharacterUtilData.CharacterEffState.MovedInThisRound;
            beforeCharacter.CharacterUtilData.CharacterEffState.NormalAttackedInThisRound = character.CharacterUtilData.CharacterEffState.NormalAttackedInThisRound;
            beforeCharacter.CharacterUtilData.CharacterEffState.BackSkilled = character.CharacterUtilData.CharacterEffState.BackSkilled;
            beforeCharacter.gameObject.SetActive(true);

            Singleton<BattleManager>.Instance.SceneOperateControl.ReSelectCharWhenMovedOrSpawn = beforeCharacter;

            // The old character is unspawned after the spawn has read it and before End, so the
            // next effect finds the new hero by its hero index and the unspawn clears no lock a later
            // effect set.
            character.Animator.gameObject.SetActive(true);
            character.UnSpawnInBattle();

            End();
        });
    }
}
