/*
 * Summons a hero onto a grid cell from an effect result. Init decodes the position, the player,
 * the card id, the level and an optional hero index. Excute builds a CharacterUtilData, clears the
 * cell, creates the character and then ends at once.
 */
using static Define;
using UnityEngine;

public class EFFECT_TYPE_CALLFIGHTER : EFFECT_BASE
{
    private Vector2Int _pos;
    private int _id;
    private int _level;
    private uint _playerId;
    private int _heroId;

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);
        Debug.LogError("EFFECT_TYPE_CALLFIGHTER!!!!!!!!!!!!!!!!!!!!!");
        _pos = BattleUtil.GetLocalGridIndex(new Vector2Int((int)data.target.pos.column, (int)data.target.pos.row));
        _playerId = (uint)data.e_value;
        _id = data.ext_list[0];
        _level = data.ext_list[1];
        _heroId = -1;
        // The hero index is optional; without a third ext_list value it stays -1.
        if(data.ext_list.Count > 2)
        {
            _heroId = data.ext_list[2];
        }
    }

    public override void Excute()
    {
        base.Excute();
        CharacterUtilData data = new CharacterUtilData();
        data.CharacterType = CharacterType.Hero;
        data.SpawnIndex = _pos;
        data.CardId = _id;
        data.CardIndex = 0;
        data.HeroIndex = _heroId;
        data.LevelId = (uint)_level;
        data.PlayerId = _playerId;
        data.GroupId = Singleton<ProxyRoom>.Instance.GetPlayerData(_playerId).camp_id;
        // A hero index of 0 or below is only logged; the summon still goes ahead.
        if(_heroId <= 0)
        {
            RENMERIODebuger.LogError("召唤错误~~~~~~~~~~~~~~~~~~~~~~~~~~~ ： " + _heroId);
        }
        CardConfig.card card = CardConfig.FindcardById(_id , false);
        // The model id comes from the hero config, looked up by the same id as the card.
        HeroConfig.hero heroData = HeroConfig.FindheroById(_id , true);
        data.ModelId = heroData.model_id;

        SceneGrid grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(_pos);
        // Any character already on the target cell is popped first, so the new one takes its
        // place.
        if(grid != null && grid.GetDefaultCharacter() != null)
        {
            grid.OnPopCharacter(grid.GetDefaultCharacter());
        }

        CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.CreateCharacter(data , false , true , false , true, false, false) as CharacterBase;
        // The new character is handed to the operate control so it is reselected after spawning.
        Singleton<BattleManager>.Instance.SceneOperateControl.ReSelectCharWhenMovedOrSpawn = character;

        End();
    }
}
