/*
 * Static helpers for a grid-based card battle. They decide whether a character may move onto or
 * attack a grid, who is taunted by whom, which targets a skill or card can pick, and whether the
 * local player has any legal action left. They also map server target data to scene characters and
 * grids, pick the transforms that skill and hit effects attach to, compute attack and max health
 * from buffs, and write skill and effect results to the log. Most board rules reach the map
 * through the BattleManager singleton and rebuild its pathfinding for the acting character before
 * asking for a path, so path lengths always belong to the character just passed in. Several
 * methods share static scratch fields (_count, _tempInt, _tempGrid, _tempTrans and others), two
 * lazily filled skill-id caches and one shared result list, so a value read from them is only
 * valid until the next call that writes it.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Text;
using MSG;
using Spine.Unity;
using NorlaLix;
using UnityEngine;

public class BattleUtil
{
    public static int KillFighterDamage = -99999;

    /// <summary>
    /// Scratch path length written by JudgeCanMove and CanAttackByDistance; each call overwrites
    /// it, so its value only means something right after the call that set it.
    /// </summary>
    private static int _count;
    
    /// <summary>
    /// Running result of JudgeCanMove: it starts at 1 for a plain move and becomes 2 when the
    /// target grid holds a living ally that IsMoveSwap accepts.
    /// </summary>
    private static int _tempInt;
    
    /// <summary>
    /// Scratch index written by GetCharacterByTargetData and GetSceneGridByTargetData; both methods
    /// overwrite it, along with _tempGrid.
    /// </summary>
    private static Vector2Int _tempVec2;
    
    private static SceneGrid _tempGrid;
    
    /// <summary>
    /// Scratch result of GetCharacterByTargetData; it still holds the last character found after
    /// that method returns.
    /// </summary>
    private static CharacterBase _tempCharacter;
    
    private static bool _tempBool;
    
    /// <summary>
    /// Shared result slot for GetBindingParent; its recursive fallback calls write into it as well,
    /// and each call clears it first.
    /// </summary>
    private static Transform _tempTrans;
    
    public static int _ind = 0;
    
    /// <summary>
    /// Cache of the distinct positive atk_id values from all card configs. GetTakeAttackSkillIds
    /// fills it on first use and ClearAttackSkillIds resets it.
    /// </summary>
    private static List<int> _takeAttackSkillIds = new List<int>();

    /// <summary>
    /// Cache of the distinct positive back_atk_id values, filled by GetCounterAttackSkillIds and
    /// reset by ClearAttackSkillIds.
    /// </summary>
    private static List<int> _counterAttackSkillIds = new List<int>();
    
    /// <summary>
    /// The centre's y is half the size's y (0.795 = 1.59 / 2), so a box with this centre and
    /// CharacterBoxDefaultSize rests its bottom on the character's origin.
    /// </summary>
    public static Vector3 CharacterBoxDefaultCenter = new Vector3(0, 0.795f, 0);
    
    public static Vector3 CharacterBoxDefaultSize = new Vector3(0.8f, 1.59f, 1.194f);
    
    public static float FlipCardDelay = 0.5f;
    
    public static float FlipCardTimeHalf = 0.4f;
    
    public static float XianHouShouTime = 1.5f;

    /// <summary>
    /// Channel values are given on a 0–255 scale and divided by 255 to fit Unity's 0..1 color
    /// range.
    /// </summary>
    public static Color BattleFxSelfColor = new Color(111/255f, 242/255f, 224/255f, 1);
    
    public static Color BattleFxOppoColor = new Color(250/255f, 31/255f, 118/255f, 1);
    
    public static float UseCardToTriggerDelay = 0.5f;
    
    public static float GridJianJu = 2.58f;
    
    /// <summary>
    /// Returns the shared cached list, building it on first use by scanning every card config and
    /// adding each positive atk_id once. An empty list is what marks the cache as not built, so if
    /// no card has a positive atk_id the scan repeats on every call. Callers get the cache itself,
    /// so changing the returned list changes the cache.
    /// </summary>
    public static List<int> GetTakeAttackSkillIds()
    {
        if(_takeAttackSkillIds.Count > 0)
        {
            return _takeAttackSkillIds;
        }
        var dict = CardConfig.GetDict();
        foreach(var kv in dict)
        {
            // Ids of zero or below are skipped and never enter the cache.
            if (kv.Value.atk_id <= 0)
            {
                continue;
            }
            // Contains keeps each id only once when several cards share it. It is a linear search,
            // so building the cache takes time quadratic in the number of distinct ids.
            if (!_takeAttackSkillIds.Contains(kv.Value.atk_id))
            {
                _takeAttackSkillIds.Add(kv.Value.atk_id);
            }
        }
        return _takeAttackSkillIds;
    }
    
    /// <summary>
    /// Same lazy build as GetTakeAttackSkillIds, but it collects back_atk_id into its own cache.
    /// The same empty-means-unbuilt rule and the same shared-list return apply.
    /// </summary>
    public static List<int> GetCounterAttackSkillIds()
    {
        if(_counterAttackSkillIds.Count > 0)
        {
            return _counterAttackSkillIds;
        }
        var dict = CardConfig.GetDict();
        foreach(var kv in dict)
        {
            if (kv.Value.back_atk_id <= 0)
            {
                continue;
            }
            if (!_counterAttackSkillIds.Contains(kv.Value.back_atk_id))
            {
                _counterAttackSkillIds.Add(kv.Value.back_atk_id);
            }
        }
        return _counterAttackSkillIds;
    }
    
    /// <summary>
    /// 判断角色是否能移动 : 0 不可移动  1 可移动  2 己方角色可交换过去
    /// </summary>
    public static int JudgeCanMove(CharacterBase character, SceneGrid grid)
    {
        // Reset before any early return, because the field keeps its value from the previous call;
        // only the swap branch below raises it to 2.
        _tempInt = 1;
        // A character whose effect state forbids moving fails here before any grid or path work.
        if (!character.CharacterUtilData.CharacterEffState.CanMove)
        {
            return 0;
        }
        // A living occupant blocks the move unless IsMoveSwap accepts a swap. A dead occupant is
        // ignored, so its grid is treated as free.
        if(grid.GetDefaultCharacter(false) != null && !grid.GetDefaultCharacter(false).CharacterUtilData.IsDie())
        {
            bool isMoveExc = IsMoveSwap(character, grid);
            if (!isMoveExc)
            {
                return 0;
            }
            _tempInt = 2;
        }
        // When the map forces a single move, only that exact source index and destination index
        // pass. This runs after the swap case, so a swap onto the forced point still returns 2.
        if (Singleton<BattleManager>.Instance.SceneControl.MapControl.IsSetOnlyMovePoint)
        {
            if(grid.GridIndex != Singleton<BattleManager>.Instance.SceneControl.MapControl.OnlyMovePoint 
               || character.CharacterMoveBase.CurIndex != Singleton<BattleManager>.Instance.SceneControl.MapControl.OnlySrcMovePoint)
            {
                return 0;
            }
        }
        
        if (!character.CharacterUtilData.CharacterEffState.CanMove)
        {
            return 0;
        }
        
        // Static grid data can forbid standing on a grid no matter who occupies it.
        if (!grid.CanMoveByStaticData())
        {
            return 0;
        }

        // Rebuild the map for this character in move mode (false) before the path query;
        // CanAttackByDistance rebuilds in attack mode (true), so move and attack paths come from
        // differently built maps.
        Singleton<BattleManager>.Instance.SceneControl.MapControl.RebuildMap(character, false);
        _count = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetPathIndex(character.CharacterMoveBase.CurIndex, grid.GridIndex).Count;
        // An empty path list is treated as no route to the grid.
        if (_count == 0)
        {
            return 0;
        }
        // Without attribute data there is no move_scope to compare against, so the move is
        // refused.
        if (character.HeroAttributeData == null)
        {
            return 0;
        }
        // The path count must not exceed move_scope plus AddMoveDis. Example: move_scope 2 and
        // AddMoveDis 1 allow a path list of up to 3 entries, and 4 entries return 0.
        if (_count > character.HeroAttributeData.move_scope + character.CharacterUtilData.AddMoveDis)
        {
            return 0;
        }
        return _tempInt;
    }

    /// <summary>
    /// Returns true only when the grid holds a living character of the mover's own group on an
    /// orthogonally adjacent grid, and that character is not Stun, NotMove or Stone. An empty grid,
    /// a dead or enemy occupant, or a distant grid all return false.
    /// </summary>
    public static bool IsMoveSwap(CharacterBase character, SceneGrid grid)
    {
        if (grid.GetDefaultCharacter(false) != null && !grid.GetDefaultCharacter(false).CharacterUtilData.IsDie())
        {
            if (IsNearGrids(character.GetGrid(), grid))
            {
                if(grid.GetDefaultCharacter(false).CharacterUtilData.GroupId == character.CharacterUtilData.GroupId
                   && !grid.GetDefaultCharacter(false).CharacterUtilData.CharacterEffState.Stun
                   && !grid.GetDefaultCharacter(false).CharacterUtilData.CharacterEffState.NotMove
                   && !grid.GetDefaultCharacter(false).CharacterUtilData.CharacterEffState.Stone)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        return false;
    }
    
    /// <summary>
    /// Adjacency means orthogonal neighbours: the coordinate sums must differ by exactly 1 and each
    /// axis by at most 1. Example: (2,3) and (2,4) pass; (2,3) and (3,4) differ by 2 in sum and
    /// fail; (2,3) and (3,2) have equal sums and fail.
    /// </summary>
    private static bool IsNearGrids(SceneGrid grid1, SceneGrid grid2)
    {
        if (Mathf.Abs(grid1.GridIndex.x + grid1.GridIndex.y - (grid2.GridIndex.x + grid2.GridIndex.y)) == 1)
        {
            if (Mathf.Abs(grid1.GridIndex.x - grid2.GridIndex.x) <= 1
                && Mathf.Abs(grid1.GridIndex.y - grid2.GridIndex.y) <= 1)
            {
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// Same orthogonal-neighbour test as IsNearGrids, applied to raw indices rather than grids.
    /// </summary>
    private static bool IsNearByIndex(Vector2Int index1, Vector2Int index2)
    {
        if (Mathf.Abs(index1.x + index1.y - (index2.x + index2.y)) == 1)
        {
            if (Mathf.Abs(index1.x - index2.x) <= 1
                && Mathf.Abs(index1.y - index2.y) <= 1)
            {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Manhattan distance. Example: (1,2) to (4,0) gives 3 + 2 = 5.
    /// </summary>
    public static int DistanceByIndex(Vector2Int index1, Vector2Int index2)
    {
        return Mathf.Abs(index1.x - index2.x) + Mathf.Abs(index1.y - index2.y);
    }

    /// <summary>
    /// 格子是否可攻击
    /// </summary>
    public static bool JudgeCanAttack(CharacterBase attackCharacter, SceneGrid grid)
    {
        // An ancient on the grid takes priority over the grid's default character, so the attack
        // is judged against the ancient whenever there is one.
        if (grid.GetAncient() != null)
        {
            return JudgeCanAttack(attackCharacter, grid.GetAncient());
        }

        return JudgeCanAttack(attackCharacter, grid.GetDefaultCharacter(false));
    }

    /// <summary>
    /// 角色是否可攻击
    /// </summary>
    public static bool JudgeCanAttack(CharacterBase attackCharacter, CharacterBase defenceCharacter)
    {
        // Guards run in order and the first failure returns false. The path-length check comes
        // last, after all the state checks.
        if (defenceCharacter == null)
        {
            return false;
        }
        if (attackCharacter == null || attackCharacter.CharacterSkillBase == null || !attackCharacter.CharacterSkillBase.EnableSkill)
        {
            return false;
        }
        // Dead targets are rejected unless they are ancients, which stay attackable even when
        // IsDie reports true.
        if(defenceCharacter.CharacterUtilData.IsDie()
           && defenceCharacter.CharacterUtilData.CharacterType != CharacterType.Ancient)
        {
            return false;
        }
        // Summoners can never be the target of a normal attack, whatever their side or state.
        if (defenceCharacter.CharacterUtilData.CharacterType == CharacterType.Summoner)
        {
            return false;
        }
        if (!attackCharacter.CharacterUtilData.CharacterEffState.CanNormalAttack)
        {
            return false;
        }
        if (!IsOpponent(attackCharacter, defenceCharacter))
        {
            return false;
        }
        // A taunted attacker may only hit characters in its BeTauntedTo list. An empty list means
        // it is not taunted and adds no restriction.
        if (attackCharacter.CharacterUtilData.CharacterEffState.BeTauntedTo.Count > 0
            && !attackCharacter.CharacterUtilData.CharacterEffState.BeTauntedTo.Contains(defenceCharacter))
        {
            return false;
        }
        // When the map forces a single attack, only the exact attacker index and target index pair
        // passes.
        if (Singleton<BattleManager>.Instance.SceneControl.MapControl.IsSetOnlyAttackPoint)
        {
            if(defenceCharacter.CharacterMoveBase.CurIndex != Singleton<BattleManager>.Instance.SceneControl.MapControl.OnlyAttackPoint
               || attackCharacter.CharacterMoveBase.CurIndex != Singleton<BattleManager>.Instance.SceneControl.MapControl.OnlySrcAttackPoint)
            {
                return false;
            }
        }
        if (!CanAttackByDistance(attackCharacter, defenceCharacter))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same path-length test as JudgeCanMove, but the map is rebuilt in attack mode and the limit
    /// is attack_scope plus AddAtkDis. Example: attack_scope 1 with AddAtkDis 0 allows only a path
    /// list of one entry. Calling it overwrites _count and the map's built state.
    /// </summary>
    public static bool CanAttackByDistance(CharacterBase attackCharacter, CharacterBase defenceCharacter)
    {
        if (attackCharacter == null || attackCharacter.CharacterMoveBase == null)
        {
            return false;
        }
        if (defenceCharacter == null || defenceCharacter.CharacterMoveBase == null)
        {
            return false;
        }
        Singleton<BattleManager>.Instance.SceneControl.MapControl.RebuildMap(attackCharacter, true);
        _count = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetPathIndex(attackCharacter.CharacterMoveBase.CurIndex, defenceCharacter.CharacterMoveBase.CurIndex).Count;
        if (_count == 0)
        {
            return false;
        }
        if (attackCharacter.HeroAttributeData == null)
        {
            return false;
        }
        if (_count > attackCharacter.HeroAttributeData.attack_scope + attackCharacter.CharacterUtilData.AddAtkDis)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Opponents are characters in different groups. Both arguments are read directly, so neither
    /// may be null.
    /// </summary>
    public static bool IsOpponent(CharacterBase character1, CharacterBase character2)
    {
        if (character1.CharacterUtilData.GroupId != character2.CharacterUtilData.GroupId)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// A character next to an enemy ancient turns to face it: the offset from the character to the
    /// ancient picks one of four yaw angles, and MapMirror flips that mapping. Otherwise characters
    /// in the local player's camp face yaw 90 and all others yaw -90. Example without mirror:
    /// ancient at (3,4) and character at (3,3) give offset (0,1) and yaw 0.
    /// </summary>
    public static Vector3 GetCharacterInitRotate(CharacterBase character)
    {
        // Without a scene or map control there is no board to read, so no rotation is applied.
        if (Singleton<BattleManager>.Instance.SceneControl == null || Singleton<BattleManager>.Instance.SceneControl.MapControl == null)
        {
            return Vector3.zero;
        }
        var ancientCharacters = Singleton<BattleManager>.Instance.SceneCharacterControl.GetCharacterByCharacterType(CharacterType.Ancient);
        if (ancientCharacters != null && character.CharacterMoveBase != null)
        {
            for(int i = 0; i < ancientCharacters.Count; i++)
            {
                // Only the first matching enemy ancient in list order decides the rotation,
                // because every branch returns.
                if (ancientCharacters[i].CharacterUtilData.GroupId != character.CharacterUtilData.GroupId
                    && IsNearByIndex(ancientCharacters[i].CharacterMoveBase.CurIndex,
                        character.CharacterMoveBase.CurIndex))
                {
                    Vector2Int direction = new Vector2Int(ancientCharacters[i].CharacterMoveBase.CurIndex.x - character.CharacterMoveBase.CurIndex.x,
                        ancientCharacters[i].CharacterMoveBase.CurIndex.y - character.CharacterMoveBase.CurIndex.y);
                    // Y is tested before x. Because IsNearByIndex admits only orthogonal
                    // neighbours, exactly one of the four branches matches.
                    if (!Singleton<ProxyRoom>.Instance.MapMirror)
                    {
                        if (direction.y == 1)
                        {
                            return new Vector3(0, 0, 0);
                        }
                        else if(direction.y == -1)
                        {
                            return new Vector3(0, 180f, 0);
                        }
                        else if(direction.x == -1)
                        {
                            return new Vector3(0, -90f, 0);
                        }
                        else if(direction.x == 1)
                        {
                            return new Vector3(0, 90f, 0);
                        }
                    }
                    else
                    {
                        // The mirrored map uses the opposite sign for each axis, so offset (0,-1)
                        // now gives yaw 0 and (1,0) gives yaw -90.
                        if(direction.y == -1)
                        {
                            return new Vector3(0, 0, 0);
                        }
                        else if(direction.y == 1)
                        {
                            return new Vector3(0, 180f, 0);
                        }
                        else if(direction.x == 1)
                        {
                            return new Vector3(0, -90f, 0);
                        }
                        else if(direction.x == -1)
                        {
                            return new Vector3(0, 90f, 0);
                        }
                    }
                }
            }
        }
        // No adjacent enemy ancient, so the default facing depends only on whether the character's
        // group matches the local player's camp_id.
        if (character.CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
        {
            return new Vector3(0, 90, 0);
        }
        return new Vector3(0, -90, 0);
    }
    
    /// <summary>
    /// Returns unit scale; the character argument is not read.
    /// </summary>
    public static Vector3 GetCharacterInitOffsetScale(CharacterBase character)
    {
        return new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Identity mapping: server and local grid indices are the same value here, and
    /// GetLocalGridIndex below is identity too.
    /// </summary>
    public static Vector2Int GetServerGridIndex(Vector2Int index)
    {
        return index;
    }

    public static Vector2Int GetLocalGridIndex(Vector2Int index)
    {
        return index;
    }

    /// <summary>
    /// Fixed value; takes no input.
    /// </summary>
    public static TARGET_TYPE GetServerTargetType()
    {
        return TARGET_TYPE.TARGET_HERO;
    }

    public static TARGET_CARD_TYPE GetServerTargetCardType()
    {
        return TARGET_CARD_TYPE.TARGET_HAND_CARD;
    }

    /// <summary>
    /// Picks the hp and atk columns for one level from the hero row, with x holding max hp and y
    /// holding attack. A null hero or a level outside 1..10 gives (0, 0). Example: level 3 returns
    /// (hp_lv3, atk_lv3).
    /// </summary>
    public static Vector2Int GetMaxHpAndMaxAttack(int levelId, HeroConfig.hero heroData)
    {
        Vector2Int result = new Vector2Int(0, 0);
        if (heroData == null)
        {
            return result;
        }
        switch (levelId)
        {
            case 1:
                result.x = heroData.hp_lv1;
                result.y = heroData.atk_lv1;
                break;
            case 2:
                result.x = heroData.hp_lv2;
                result.y = heroData.atk_lv2;
                break;
            case 3:
                result.x = heroData.hp_lv3;
                result.y = heroData.atk_lv3;
                break;
            case 4:
                result.x = heroData.hp_lv4;
                result.y = heroData.atk_lv4;
                break;
            case 5:
                result.x = heroData.hp_lv5;
                result.y = heroData.atk_lv5;
                break;
            case 6:
                result.x = heroData.hp_lv6;
                result.y = heroData.atk_lv6;
                break;
            case 7:
                result.x = heroData.hp_lv7;
                result.y = heroData.atk_lv7;
                break;
            case 8:
                result.x = heroData.hp_lv8;
                result.y = heroData.atk_lv8;
                break;
            case 9:
                result.x = heroData.hp_lv9;
                result.y = heroData.atk_lv9;
                break;
            case 10:
                result.x = heroData.hp_lv10;
                result.y = heroData.atk_lv10;
                break;
            default: break;
        }
        return result;
    }

    /// <summary>
    /// 把场景上一个位置 转换到当前UI 上的一个位置
    /// </summary>
    public static Vector2 GetUILocalPosFromScene(Vector3 worldPoint)
    {
        // Projects the world point to screen space with the main camera, then converts that screen
        // point into the UI root's local rectangle space using the UI camera. The same variable
        // holds first the screen point and then the local position.
        var screenPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, worldPoint);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UnitySingleton<UIRoot>.Instance.transform as RectTransform, screenPosition, UnitySingleton<UIRoot>.Instance.UICamera, out screenPosition);
        return screenPosition;
    }

    public static bool CanReqToServer()
    {
        // Only the not-your-round case logs an error; the later refusals return false silently.
        if (!Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
        {
            RENMERIODebuger.LogError("不是自己的回合不能操作");
            return false;
        }
        // Any character that is still moving, casting or playing a hit blocks new requests, so
        // actions are not sent mid-animation.
        if (HaveMovingAndSkillingAndHitting())
        {
            return false;
        }
        if (Singleton<BattleManager>.Instance.HaveOtherLock(false, false))
        {
            return false;
        }
        // The self card-draw UI being open also blocks requests.
        if (Singleton<ProxyRoom>.Instance.UI_DrawingCard_Self)
        {
            return false;
        }
        return true;
    }

    public static bool HaveMovingAndSkillingAndHitting()
    {
        // Checks run in the order moving, casting, hit, and stop at the first that is true.
        if (Singleton<BattleManager>.Instance.HaveCharacterMoving())
        {
            return true;
        }
        if (Singleton<BattleManager>.Instance.HaveCharacterSkilling())
        {
            return true;
        }
        if (Singleton<BattleManager>.Instance.HaveCharacterHitting())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds the candidate targets for a skill: characters filtered first by the skill's choose
    /// type and then by its screen_choose condition, minus any with HuaXu set, followed by the
    /// grids the map control returns for the same choose type. Characters always come before grids
    /// in the result. Either filter may set noNeedSelect to true, and nothing here resets it to
    /// false, so callers must initialise it.
    /// </summary>
    public static List<IPoolObject> HandleTargetBySkill(SkillConfig.skill skillData, int skillLv, ref bool noNeedSelect)
    {
        List<IPoolObject> poolObjs = new List<IPoolObject>();
        // GetCharactersByChooseType returns a shared static list, which is immediately replaced by
        // the new list from GetCharactersByChooseType2, so the removals below do not touch the
        // shared list.
        List<CharacterBase> characters = GetCharactersByChooseType(Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters, (Define.OperateChooseType)skillData.choose, ref noNeedSelect);    
        characters = GetCharactersByChooseType2(skillLv, characters, skillData.screen_choose);

        // HuaXu characters are collected first and removed afterwards, because removing while
        // indexing forward would skip the element after each removal.
        List<CharacterBase> hideCharacters = new List<CharacterBase>();
        if (characters != null)
        {
            for(int i = 0; i < characters.Count; i++)
            {
                if (characters[i] != null && characters[i].CharacterUtilData.CharacterEffState.HuaXu)
                {
                    hideCharacters.Add(characters[i]);
                }
            }
        }
        for (int i = 0; i < hideCharacters.Count; i++)
        {
            characters.Remove(hideCharacters[i]);
        }
        
        // The grid lookup uses the same choose type and the same noNeedSelect flag as the
        // character filter.
        List<SceneGrid> grids = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGridByChooseType((Define.OperateChooseType)skillData.choose, ref noNeedSelect);
        for (int i = 0; i < characters.Count; i++)
        {
            poolObjs.Add(characters[i]);
        }
        for (int i = 0; i < grids.Count; i++)
        {
            poolObjs.Add(grids[i]);
        }
        return poolObjs;
    }

    /// <summary>
    /// Fixed value; the type argument is not read.
    /// </summary>
    public static TARGET_TYPE GetTargetTypeByChooseType(Define.OperateChooseType type)
    {
        return TARGET_TYPE.TARGET_HERO;
    }

    /// <summary>
    /// Fixed value; the type argument is not read.
    /// </summary>
    public static TARGET_CARD_TYPE GetTargetCardTypeByChooseType(Define.OperateChooseType type)
    {
        return TARGET_CARD_TYPE.TARGET_GRAVE_CARD;
    }

    public static bool IsCharacterRound(CharacterBase character)
    {
        if (character == null)
        {
            return false;
        }
        // Any exception while reading the round state is swallowed, and the result is false.
        try
        {
            if (character.CharacterUtilData.PlayerId == Singleton<BattleManager>.Instance.BattleMode.PlayerIdInRound)
            {
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }
        return false;
    }

    public static bool IsPlayerRound(int playerId)
    {
        // Player id 0 is rejected outright, so it never matches even when PlayerIdInRound is 0.
        if (playerId == 0)
        {
            return false;
        }
        try
        {
            if (playerId == Singleton<BattleManager>.Instance.BattleMode.PlayerIdInRound)
            {
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// Hero targets resolve to the character on the addressed grid and fall back to the grid itself
    /// when nobody stands there. Grid targets resolve only to the grid. Every other target type
    /// gives null.
    /// </summary>
    public static IPoolObject GetPoolObjByTargetData(TargetData targetData)
    {
        IPoolObject poolObj = null;
        if (targetData.t_type == (uint)TARGET_TYPE.TARGET_HERO)
        {
            poolObj = GetCharacterByTargetData(targetData);
            if (poolObj == null)
            {
                poolObj = GetSceneGridByTargetData(targetData);
            }
        }
        else if(targetData.t_type == (uint)TARGET_TYPE.TARGET_GRID)
        {
            poolObj = GetSceneGridByTargetData(targetData);
        }
        return poolObj;
    }
    
    /// <summary>
    /// Hero and grid targets are both resolved through pos, with column as the index's x and row as
    /// its y. The grid's default character is tried first, with true passed where the move and
    /// attack checks pass false, and then the grid's ancient. The shared _tempVec2, _tempGrid and
    /// _tempCharacter fields are written along the way.
    /// </summary>
    public static CharacterBase GetCharacterByTargetData(TargetData targetData)
    {
        if (targetData == null) {
            return null;
        }
        if(targetData.t_type == (uint)TARGET_TYPE.TARGET_HERO
           || targetData.t_type == (uint)TARGET_TYPE.TARGET_GRID)
        {
            if (targetData.pos == null) {
                return null;
            }
            // Example: pos column 3, row 5 looks up grid (3, 5), because GetLocalGridIndex returns
            // the index unchanged.
            _tempVec2 = GetLocalGridIndex(new Vector2Int((int)targetData.pos.column, (int)targetData.pos.row));
            _tempGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(_tempVec2);
            if (_tempGrid == null)
            {
                return null;
            }

            _tempCharacter = _tempGrid.GetDefaultCharacter(true);
            if (_tempCharacter == null)
            {
                _tempCharacter = _tempGrid.GetAncient();
            }
            return _tempCharacter;
        }
        return null;
    }

    /// <summary>
    /// Same pos-to-index resolution as GetCharacterByTargetData, returning the grid itself, which
    /// may be null if the map has no grid there.
    /// </summary>
    public static SceneGrid GetSceneGridByTargetData(TargetData targetData)
    {
        if (targetData == null) {
            return null;
        }
        if(targetData.t_type == (uint)TARGET_TYPE.TARGET_HERO
           || targetData.t_type == (uint)TARGET_TYPE.TARGET_GRID)
        {
            if (targetData.pos == null) {
                return null;
            }
            _tempVec2 = GetLocalGridIndex(new Vector2Int((int)targetData.pos.column, (int)targetData.pos.row));
            _tempGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(_tempVec2);
            
            return _tempGrid;
        }

        return null;
    }
    
    /// <summary>
    /// Chooses the transform a skill effect attaches to. Skiller types resolve the caster from
    /// skiller, Target types resolve from selectTarget, and defaultCharacter fills in when the
    /// target data yields no character. Missing transforms fall back along chains: SkillerPoint and
    /// SkillerTrans go to SkillerGrid, TargetGrid goes to SkillerPoint, and SkillerWeapon goes to
    /// SkillerPoint. Other and BindBone leave the result null, as does any case that cannot be
    /// resolved.
    /// </summary>
    public static Transform GetBindingParent(EffBindingType effBindingType, TargetData skiller, TargetData selectTarget, CharacterBase defaultCharacter = null)
    {
        // Cleared first because every branch, including the recursive fallbacks, writes into this
        // shared static slot.
        _tempTrans = null;
        if (effBindingType == EffBindingType.SkillerPoint)
        {
            CharacterBase character = GetCharacterByTargetData(skiller);
            if (character == null && defaultCharacter != null)
            {
                character = defaultCharacter;
            }
            if (character == null)
            {
                RENMERIODebuger.LogError("没有找到施法者中心 : 改成格子中心");
                // The fallback passes null for defaultCharacter; SkillerGrid only resolves a grid
                // from skiller and does not read it.
                _tempTrans = GetBindingParent(EffBindingType.SkillerGrid, skiller, selectTarget, null);
            }
            else
            {
                _tempTrans = character.PointTrans;
            }
        }
        else if (effBindingType == EffBindingType.SkillerGrid)
        {
            // If skiller resolves to no grid, _tempTrans stays null and the method returns null.
            SceneGrid sceneGrid = GetSceneGridByTargetData(skiller);
            if (sceneGrid != null)
            {
                _tempTrans = sceneGrid.transform;
            }
        }
        else if (effBindingType == EffBindingType.SkillerTrans)
        {
            CharacterBase character = GetCharacterByTargetData(skiller);
            if (character == null && defaultCharacter != null)
            {
                character = defaultCharacter;
            }
            if (character == null)
            {
                RENMERIODebuger.LogError("没有找到施法者脚底 : 改成格子中心");
                _tempTrans = GetBindingParent(EffBindingType.SkillerGrid, skiller, selectTarget, null);
            }
            else
            {
                _tempTrans = character.RootTrans;
            }
        }
        else if (effBindingType == EffBindingType.TargetPoint)
        {
            // TargetPoint has no fallback: with neither a target character nor defaultCharacter,
            // the result stays null.
            CharacterBase character = GetCharacterByTargetData(selectTarget);
            if (character == null && defaultCharacter != null)
            {
                character = defaultCharacter;
            }
            if (character != null)
            {
                // TargetPoint binds to the character's RootTrans, the same transform SkillerTrans
                // uses, not its PointTrans.
                _tempTrans = character.RootTrans;
            }
        }
        else if (effBindingType == EffBindingType.TargetGrid)
        {
            SceneGrid sceneGrid = GetSceneGridByTargetData(selectTarget);
            if (sceneGrid == null)
            {
                RENMERIODebuger.LogError("没有找到选中的格子 : 改成施法者中心");
                // Falls back to the caster's point without defaultCharacter, so this chain can end
                // at the caster's grid or at null.
                _tempTrans = GetBindingParent(EffBindingType.SkillerPoint, skiller, selectTarget, null);
            }
            else
            {
                _tempTrans = sceneGrid.transform;
            }
        }
        else if (effBindingType == EffBindingType.Other)
        {

        }
        else if (effBindingType == EffBindingType.SkillerWeapon)
        {
            CharacterBase character = GetCharacterByTargetData(skiller);
            if (character == null && defaultCharacter != null)
            {
                character = defaultCharacter;
            }
            if (character != null)
            {
                _tempTrans = character.WeaponRoot;
            }
            // Covers both a missing character and a character whose WeaponRoot is null. The
            // fallback omits defaultCharacter, so it resolves the caster from skiller alone.
            if (_tempTrans == null)
            {
                _tempTrans = GetBindingParent(EffBindingType.SkillerPoint, skiller, selectTarget);
            }
        }
        else if (effBindingType == EffBindingType.BindBone)
        {
            
        }
        else if (effBindingType == EffBindingType.UI)
        {
            // UI effects attach to the scene UI camera when CameraMono and that camera both exist;
            // otherwise the result stays null.
            if (CameraMono.Instance != null && CameraMono.Instance.SceneUI_Camera != null)
            {
                _tempTrans = CameraMono.Instance.SceneUI_Camera.transform;
            }
        }
        else if (effBindingType == EffBindingType.World)
        {
            // World effects attach to the centre grid, found by halving width and height with
            // integer division. Example: a 9 by 5 map gives grid (4, 2).
            SceneGrid sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(new Vector2Int(Singleton<BattleManager>.Instance.SceneControl.MapControl.GetMapWidth() / 2, 
            Singleton<BattleManager>.Instance.SceneControl.MapControl.GetMapHeight() / 2));
            _tempTrans = sceneGrid.transform;
        }
        else if (effBindingType == EffBindingType.None)
        {
            _tempTrans = null;
        }
        return _tempTrans;
    }
    
    /// <summary>
    /// Chooses where a hit effect attaches on the target. HitterPoint falls back to HitterGrid,
    /// HitterTrans falls back to HitterPoint, and SelectGrid falls back to HitterPoint. AllScreen,
    /// UI, Other, BindBone and HitterForColliderHeight all reuse the HitterPoint result. None gives
    /// null, and HitterGrid gives null when no grid is found.
    /// </summary>
    public static Transform GetHitterBindingParent(HitEffBindingType hitEffBindingType, TargetData selectTarget)
    {
        Transform bindingTransform = null;
        _tempTrans = null;
        if (hitEffBindingType == HitEffBindingType.HitterPoint)
        {
            CharacterBase character = GetCharacterByTargetData(selectTarget);
            if (character == null || character.PointTrans == null)
            {
                // Transform.transform returns the same Transform, so .transform here only passes
                // the recursive result through.
                bindingTransform = GetHitterBindingParent(HitEffBindingType.HitterGrid, selectTarget).transform;
            }
            else
            {
                bindingTransform = character.PointTrans;
            }
        }
        else if (hitEffBindingType == HitEffBindingType.HitterTrans)
        {
            CharacterBase character = GetCharacterByTargetData(selectTarget);
            if (character == null || character.RootTrans == null)
            {
                // The HitterTrans chain runs through HitterPoint and can end at the target's grid.
                bindingTransform = GetHitterBindingParent(HitEffBindingType.HitterPoint, selectTarget).transform;
            }
            else
            {
                bindingTransform = character.RootTrans;
            }
        }
        else if (hitEffBindingType == HitEffBindingType.HitterGrid)
        {
            // The grid is looked up a second time on the next line; both lookups resolve the same
            // target data.
            SceneGrid sceneGrid = GetSceneGridByTargetData(selectTarget);
            if (sceneGrid != null)
            {
                bindingTransform = GetSceneGridByTargetData(selectTarget).transform;
            }
        }
        else if (hitEffBindingType == HitEffBindingType.HitterForColliderHeight)
        {
            bindingTransform = GetHitterBindingParent(HitEffBindingType.HitterPoint, selectTarget).transform;
        }
        else if (hitEffBindingType == HitEffBindingType.SelectGrid)
        {
            SceneGrid sceneGrid = GetSceneGridByTargetData(selectTarget);
            if (sceneGrid == null)
            {
                RENMERIODebuger.LogError("没有找到选中的格子 : 改成受击者中心");
                bindingTransform = GetHitterBindingParent(HitEffBindingType.HitterPoint, selectTarget);
            }
            else
            {
                bindingTransform = sceneGrid.transform;
            }
        }
        // 全屏
        else if (hitEffBindingType == HitEffBindingType.AllScreen)
        {
            bindingTransform = GetHitterBindingParent(HitEffBindingType.HitterPoint, selectTarget);
        }
        else if (hitEffBindingType == HitEffBindingType.UI)
        {
            bindingTransform = GetHitterBindingParent(HitEffBindingType.HitterPoint, selectTarget);
        }
        else if (hitEffBindingType == HitEffBindingType.Other)
        {
            bindingTransform = GetHitterBindingParent(HitEffBindingType.HitterPoint, selectTarget);
        }
        else if (hitEffBindingType == HitEffBindingType.BindBone)
        {
            bindingTransform = GetHitterBindingParent(HitEffBindingType.HitterPoint, selectTarget);
        }
        else  if (hitEffBindingType == HitEffBindingType.None)
        {
            bindingTransform = null;
        }
        return bindingTransform;
    }
    
    /// <summary>
    /// 使用卡牌：提示是否需要特殊技能（选目标之前的技能）
    /// </summary>
    public static bool HaveSkillBeforeSummon(Card card, uint cardIndex, IPoolObject select)
    {
        // Only a grid selection counts as a summon point; any other object logs an error and
        // returns false.
        SceneGrid sceneGrid = select as SceneGrid;
        if (sceneGrid == null)
        {
            RENMERIODebuger.LogError("无召唤点 返回");
            return false;
        }
        // Scans the card's skill ids at its level and returns true at the first skill whose
        // trigger is 3 or 26. Ids without a config entry are skipped. cardIndex is not read.
        List<int> ids = CardUtil.GetSkillIds(card.card, card.Lv);
        bool haveSkill = false;
        for (int i = 0; i < ids.Count; i++)
        {
            SkillConfig.skill skill = SkillConfig.FindskillById(ids[i], false);
            if (skill == null)
            {
                continue;
            }
            if(skill.trigger == 3 || skill.trigger == 26)
            {
                haveSkill = true;
                break;
            }
        }
        return haveSkill;
    }

    /// <summary>
    /// The character on the neighbouring grid in direction flag, read with
    /// GetDefaultCharacter(false). The result is null outside a battle or off the board.
    /// </summary>
    public static CharacterBase GetCharacterByOffset(int flag, Vector2Int src)
    {
        SceneGrid sceneGrid = GetSceneGridByOffset(flag, src);
        if (sceneGrid != null)
        {
            CharacterBase characterBase = sceneGrid.GetDefaultCharacter(false);
            return characterBase;
        }
        return null;
    }
    
    /// <summary>
    /// Steps from src to one of eight neighbours, treating src.x as row and src.y as column. Flags
    /// map as 0 row-1, 1 row-1 col+1, 2 col+1, 3 row+1 col+1, 4 row+1, 5 row+1 col-1, 6 col-1, 7
    /// row-1 col-1; any other flag leaves src unchanged. Example: flag 3 from (2,2) looks up (3,3).
    /// </summary>
    public static SceneGrid GetSceneGridByOffset(int flag, Vector2Int src)
    {
        // Outside a battle the map control is never queried, and null is returned.
        if (!Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return null;
        }
        int row = src.x;
        int column = src.y;
        if(flag == 0)
        {
            row -= 1;
        }
        else if(flag == 1)
        {
            row -= 1;
            column += 1;
        }
        else if(flag == 2)
        {
            column += 1;
        }
        else if(flag == 3)
        {
            row += 1;
            column += 1;
        }
        else if(flag == 4)
        {
            row += 1;
        }
        else if(flag == 5)
        {
            row += 1;
            column -= 1;
        }
        else if(flag == 6)
        {
            column -= 1;
        }
        else if(flag == 7)
        {
            row -= 1;
            column -= 1;
        }
        int mapWidth = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetMapWidth();
        int mapHeigh = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetMapHeight();
        // Row is bounded by the map width and column by the map height, matching the (row, column)
        // order the index is rebuilt in below.
        if (row < 0 || row > mapWidth || column < 0 || column > mapHeigh)
        {
            return null;
        }
        return Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(new Vector2Int(row, column));
    }

    /// <summary>
    /// 处理执行嘲讽
    /// </summary>
    public static void HandleTaunt(CharacterBase taunter)
    {
        // Only a character with Taunt set taunts anyone; every other call returns without changes.
        if (!taunter.CharacterUtilData.CharacterEffState.Taunt)
        {
            return;
        }
        // Every character that TauntedByCharacter accepts gets taunter added to its BeTauntedTo.
        // All matches are gathered before any is changed.
        List<CharacterBase> tauntedCharacters = new List<CharacterBase>();
        for(int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            if (TauntedByCharacter(character, taunter))
            {
                tauntedCharacters.Add(character);
            }
        }
        for(int i = 0; i < tauntedCharacters.Count; i++)
        {
            tauntedCharacters[i].CharacterUtilData.CharacterEffState.AddBeTauntedTo(taunter);
        }
    }

    /// <summary>
    /// 判断该角色是否被指定嘲讽角色
    /// </summary>
    public static bool TauntedByCharacter(CharacterBase target, CharacterBase srcCharacter)
    {
        // True when both characters are alive, the target is neither an ancient nor a summoner,
        // the source has Taunt, they are in different groups, and the target could reach the
        // source by attack distance. The distance check rebuilds the map for target, so each call
        // in a loop costs one rebuild.
        if (srcCharacter == null || target == null)
        {
            return false;
        }
        if (srcCharacter.CharacterUtilData.IsDie())
        {
            return false;
        }
        if (target.CharacterUtilData.IsDie())
        {
            return false;
        }
        // Ancients and summoners are never taunted.
        if (target.CharacterUtilData.CharacterType == CharacterType.Ancient
            || target.CharacterUtilData.CharacterType == CharacterType.Summoner)
        {
            return false;
        }
        // Distance is measured from the target to the taunter, so only characters able to attack
        // the taunter are forced onto it.
        if (srcCharacter.CharacterUtilData.CharacterEffState.Taunt
            && target.CharacterUtilData.GroupId != srcCharacter.CharacterUtilData.GroupId
            && CanAttackByDistance(target, srcCharacter))
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// 处理角色被嘲讽
    /// </summary>
    public static void HandleTaunted(CharacterBase target)
    {
        if (target.CharacterUtilData == null)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.SceneCharacterControl == null)
        {
            return;
        }
        // Looks up taunters owned by the side opposite the target relative to the local player: a
        // target owned by the local player checks the opponent's taunters, and any other target
        // checks the local player's taunters.
        List<CharacterBase> taunters = Singleton<BattleManager>.Instance.SceneCharacterControl.FindTauntCharacters(target.CharacterUtilData.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id ? Singleton<ProxyRoom>.Instance.OppoPlayerId : Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
        bool hasTaunt = false;
        // Each taunter is re-evaluated, so taunts that no longer apply (for example because of
        // distance) are removed while valid ones are added.
        for(int i = 0; i < taunters.Count; i++)
        {
            if (TauntedByCharacter(target, taunters[i]))
            {
                target.CharacterUtilData.CharacterEffState.AddBeTauntedTo(taunters[i]);
                hasTaunt = true;
            }
            else
            {
                target.CharacterUtilData.CharacterEffState.RemoveBeTauntedTo(taunters[i]);
            }
        }
        // If no taunter qualifies, the whole list is cleared, which also drops any entries from
        // taunters not returned by the lookup.
        if (!hasTaunt)
        {
            target.CharacterUtilData.CharacterEffState.RemoveAllBeTauntedTo();
        }
    }

    /// <summary>
    /// Evenly spaced offsets centred on zero: count positions jianJu apart, shifted left by half
    /// the total span. Example: jianJu 2 and count 3 give 0, 2, 4, minus 2, so -2, 0, 2. A count of
    /// 0 or less gives an empty list.
    /// </summary>
    public static List<float> GetPos(float jianJu,int count)
    {
        List<float> list = new List<float>();
        for(int i =0;i < count;i ++)
        {
            list.Add(i * jianJu);
        }
        float zhongJian = ((count - 1)/2f) * jianJu;
        for(int i = 0; i < list.Count; i++)
        {
            list[i] -= zhongJian;
        }

        return list;
    }

    /// <summary>
    /// Spreads count angles evenly from -maxRot to +maxRot. Example: maxRot 30 and count 3 give a
    /// step of 30 and angles -30, 0, 30. Count 1 returns a single 0 because the step would divide
    /// by count - 1 = 0.
    /// </summary>
    public static List<float> GetRot(float maxRot,int count)
    {
        if(count == 1)
        {
            return new List<float>() { 0 };
        }
        float jianJu = (maxRot * 2)/(count - 1);
        List<float> list = new List<float>();
        for(int i =0;i < count;i ++)
        {
            list.Add(i * jianJu);
        }
        float zhongJian = ((count - 1)/2f) * jianJu;
        for(int i = 0; i < list.Count; i++)
        {
            list[i] -= zhongJian;
        }

        return list;
    }

    /// <summary>
    /// Starts from InitMaxAttack and applies attack buffs in two passes, first the non-GuangHuan
    /// buffs in list order, then the GuangHuan ones. BuffAddAttack adds to the running value, while
    /// BuffAttackTo replaces it, discarding earlier adds. Example: base 3, +2, set to 5, then a
    /// GuangHuan +1 gives 6.
    /// </summary>
    public static int GetCurAttack(CharacterBase character)
    {
        int res = character.CharacterUtilData.InitMaxAttack;
        List<BuffBase> buffs = character.BuffCtrl.FindBuffsByType(new List<BUFF_EFFECT_TYPE>() { BUFF_EFFECT_TYPE.BET_AttackTo, BUFF_EFFECT_TYPE.BET_Add_Attack });
        List<BuffBase> buffs2 = new List<BuffBase>();
        for(int i = 0; i < buffs.Count; i++)
        {
            // GuangHuan buffs are deferred to the second pass, so they always apply on top of
            // every other buff, whatever their list position.
            if (buffs[i].GuangHuan)
            {
                buffs2.Add(buffs[i]);
                continue;
            }
            if(buffs[i] is BuffAddAttack)
            {
                res += (buffs[i] as BuffAddAttack).AddAttack;
            }
            else if (buffs[i] is BuffAttackTo)
            {
                res = (buffs[i] as BuffAttackTo).CurAttack;
            }
        }
        for (int i = 0; i < buffs2.Count; i++)
        {
            if (buffs2[i] is BuffAddAttack)
            {
                res += (buffs2[i] as BuffAddAttack).AddAttack;
            }
            else if (buffs2[i] is BuffAttackTo)
            {
                res = (buffs2[i] as BuffAttackTo).CurAttack;
            }
        }
        return res;
    }

    /// <summary>
    /// Same two-pass rule as GetCurAttack applied to health: start from InitMaxHealth,
    /// BuffAddHealth adds and BuffHpTo replaces, with GuangHuan buffs applied last. Example: base
    /// 4, set to 6, then +1 gives 7.
    /// </summary>
    public static int GetMaxHealth(CharacterBase character)
    {
        int res = character.CharacterUtilData.InitMaxHealth;
        List<BuffBase> buffs = character.BuffCtrl.FindBuffsByType(new List<BUFF_EFFECT_TYPE>() { BUFF_EFFECT_TYPE.BET_HpToValue, BUFF_EFFECT_TYPE.BET_Add_HpMax });
        List<BuffBase> buffs2 = new List<BuffBase>();
        for(int i = 0; i < buffs.Count; i++)
        {
            if (buffs[i].GuangHuan)
            {
                buffs2.Add(buffs[i]);
                continue;
            }
            if(buffs[i] is BuffAddHealth)
            {
                res += (buffs[i] as BuffAddHealth).AddHealth;
            }
            else if (buffs[i] is BuffHpTo)
            {
                res = (buffs[i] as BuffHpTo).CurHealth;
            }
        }
        for (int i = 0; i < buffs2.Count; i++)
        {
            if (buffs2[i] is BuffAddHealth)
            {
                res += (buffs2[i] as BuffAddHealth).AddHealth;
            }
            else if (buffs2[i] is BuffHpTo)
            {
                res = (buffs2[i] as BuffHpTo).CurHealth;
            }
        }
        return res;
    }
    
    /// <summary>
    /// Shared result list for GetCharactersByChooseType. It is cleared on every call, so a list
    /// returned earlier changes along with it.
    /// </summary>
    private static List<CharacterBase> _tempCharacters2 = new List<CharacterBase>();

    /// <summary>
    /// Filters allCharacters by side, comparing GroupId with the local player's camp_id, and by
    /// character type. None sets noNeedSelect and returns an empty list; OneGrid, OneDirHero and
    /// OneDirOppoHero add nothing and return an empty list too. Dead characters are not filtered
    /// out here.
    /// </summary>
    public static List<CharacterBase> GetCharactersByChooseType(List<CharacterBase> allCharacters, Define.OperateChooseType type, ref bool noNeedSelect)
    {
        _tempCharacters2.Clear();
        if (type == Define.OperateChooseType.None)
        {
            noNeedSelect = true;
        }
        else if (type == Define.OperateChooseType.OneOppoHero)
        {
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (allCharacters[i].CharacterUtilData.GroupId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id 
                    && allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Hero)
                {
                    _tempCharacters2.Add(allCharacters[i]);
                }
            }
        }
        else if (type == Define.OperateChooseType.OneSelfHero)
        {
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (allCharacters[i].CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id 
                    && allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Hero)
                {
                    _tempCharacters2.Add(allCharacters[i]);
                }
            }
        }
        else if (type == Define.OperateChooseType.AnyHero)
        {
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Hero)
                {
                    _tempCharacters2.Add(allCharacters[i]);
                }
            }
        }
        else if (type == Define.OperateChooseType.OneGrid)
        {

        }
        else if (type == Define.OperateChooseType.OneOppoHeroOrSummoner)
        {
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (allCharacters[i].CharacterUtilData.GroupId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
                {
                    if (allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Hero
                        || allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Summoner)
                    {
                        _tempCharacters2.Add(allCharacters[i]);
                    }
                }
            }
        }
        else if (type == Define.OperateChooseType.OneSelfHeroOrSummoner)
        {
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (allCharacters[i].CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
                {
                    if (allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Hero
                        || allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Summoner)
                    {
                        _tempCharacters2.Add(allCharacters[i]);
                    }
                }
            }
        }
        else if (type == Define.OperateChooseType.AnyHeroOrSummoner)
        {
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Hero
                    || allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Summoner)
                {
                    _tempCharacters2.Add(allCharacters[i]);
                }
            }
        }
        else if (type == Define.OperateChooseType.OneOppoHeroOrAncient)
        {
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (allCharacters[i].CharacterUtilData.GroupId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
                {
                    if (allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Hero
                        || allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Ancient)
                    {
                        _tempCharacters2.Add(allCharacters[i]);
                    }
                }
            }
        }
        else if (type == Define.OperateChooseType.OneDirHero)
        {

        }
        else if (type == Define.OperateChooseType.OneDirOppoHero)
        {

        }
        else if (type == Define.OperateChooseType.AnySummoner)
        {
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (allCharacters[i].CharacterUtilData.CharacterType == CharacterType.Summoner)
                {
                    _tempCharacters2.Add(allCharacters[i]);
                }
            }
        }
        return _tempCharacters2;
    }

    /// <summary>
    /// Applies the skill's screen condition, an encoded string whose first number is the condition
    /// type. An empty string or one that parses to nothing copies every input character.
    /// HighestHero keeps the characters whose attack reaches the highest attack among living ones;
    /// every other condition tests each character through IsChooseType2. A new list is returned
    /// each time.
    /// </summary>
    public static List<CharacterBase> GetCharactersByChooseType2(int skillLv, List<CharacterBase> allCharacters, string allParam)
    {
        List<CharacterBase> results = new List<CharacterBase>();
        // Parsed before the emptiness test, and both the raw string and the parsed group count
        // decide whether to skip filtering.
        List<List<int>> param = ToolUtils.GetSplitStringToInt(allParam);
        if (string.IsNullOrEmpty(allParam) || param.Count <= 0)
        {
            for(int i = 0; i < allCharacters.Count; i++)
            {
                results.Add(allCharacters[i]);
            }
            return results;
        }
        
        Define.SkillChooseConditionType skillTargetSelectType = Define.SkillChooseConditionType.None;
        skillTargetSelectType = (Define.SkillChooseConditionType)(param[0][0]);
        if (skillTargetSelectType == Define.SkillChooseConditionType.HighestHero)
        {
            // maxAttack starts at 0, so the threshold is never below 0. Example: living attacks 2,
            // 5 and 5 give a maximum of 5, and both characters with 5 are kept.
            int maxAttack = 0;
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (!allCharacters[i].CharacterUtilData.IsDie() && allCharacters[i].CharacterUtilData.CurAttack >= maxAttack)
                {
                    maxAttack = allCharacters[i].CharacterUtilData.CurAttack;
                }
            }
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (allCharacters[i].CharacterUtilData.CurAttack >= maxAttack)
                {
                    results.Add(allCharacters[i]);
                }
            }
            return results;
        }
        else
        {
            for(int i = 0; i < allCharacters.Count; i++)
            {
                if (IsChooseType2(skillLv, allCharacters[i], skillTargetSelectType, allParam))
                {
                    results.Add(allCharacters[i]);
                }
            }
        }
        return results;
    }

    /// <summary>
    /// Tests one character against one condition. A null or dead character fails every condition.
    /// The energy and attack conditions take their threshold from the second number of the first
    /// parsed group and log an error when it is missing. HighestHero is handled by the caller and
    /// returns false here, as do unknown conditions.
    /// </summary>
    public static bool IsChooseType2(int skillLv, CharacterBase character, Define.SkillChooseConditionType condition, string allParam)
    {
        bool is2 = false;
        if (character == null || character.CharacterUtilData.IsDie())
        {
            return false;
        }
        if (condition == Define.SkillChooseConditionType.HurtHero)
        {
            // HurtHero matches any character below MaxHelth; FullHealth below is its complement.
            if (character.CharacterUtilData.CurHealth < character.CharacterUtilData.MaxHelth)
            {
                is2 = true;
            }
        }
        else if (condition == Define.SkillChooseConditionType.FullHealth)
        {
            if (character.CharacterUtilData.CurHealth >= character.CharacterUtilData.MaxHelth)
            {
                is2 = true;
            }
        }
        else if (condition == Define.SkillChooseConditionType.LessEnerge)
        {
            // A character without card data has no cost to compare, so the energy conditions fail
            // for it.
            if (character.CardData == null)
            {
                is2 = false;
                return is2;
            }
            List<List<int>> param = ToolUtils.GetSplitStringToInt(allParam);
            if (param == null || param.Count <= 0 || param[0].Count < 2)
            {
                RENMERIODebuger.LogError("参数错误~~~~");
                is2 = false;
                return is2;
            }
            // Example: parsed groups [[c, 3]] and a card cost of 2 pass LessEnerge, because 2 <=
            // 3.
            if (character.CardData.cost <= param[0][1])
            {
                is2 = true;
            }
        }
        else if (condition == Define.SkillChooseConditionType.MoreEnerge)
        {
            if (character.CardData == null)
            {
                is2 = false;
                return is2;
            }
            List<List<int>> param = ToolUtils.GetSplitStringToInt(allParam);
            if (param == null || param.Count <= 0 || param[0].Count < 2)
            {
                RENMERIODebuger.LogError("参数错误~~~~");
                is2 = false;
                return is2;
            }
            if (character.CardData.cost >= param[0][1])
            {
                is2 = true;
            }
        }
        else if (condition == Define.SkillChooseConditionType.LessAttackStrength)
        {
            List<List<int>> param = ToolUtils.GetSplitStringToInt(allParam);
            if (param == null || param.Count <= 0 || param[0].Count < 2)
            {
                RENMERIODebuger.LogError("参数错误~~~~");
                is2 = false;
                return is2;
            }
            // The threshold is a skill effect value read at skillLv. Example: effect id
            // param[0][1] at level 2 reads that effect's eff_lv2.
            if (character.CharacterUtilData.CurAttack <= GetAttBySkillEffectConfig(param[0][1], skillLv))
            {
                is2 = true;
            }
        }
        else if (condition == Define.SkillChooseConditionType.MoreAttackStrength)
        {
            List<List<int>> param = ToolUtils.GetSplitStringToInt(allParam);
            if (param == null || param.Count <= 0 || param[0].Count < 2)
            {
                RENMERIODebuger.LogError("参数错误~~~~");
                is2 = false;
                return is2;
            }
            if (character.CharacterUtilData.CurAttack >= GetAttBySkillEffectConfig(param[0][1], skillLv))
            {
                is2 = true;
            }
        }
        else if (condition == Define.SkillChooseConditionType.AttackedHero)
        {
            // AttackedHero matches characters that can no longer normal-attack, judged only by
            // that effect-state flag.
            if (!character.CharacterUtilData.CharacterEffState.CanNormalAttack)
            {
                is2 = true;
            }
        }
        else if (condition == Define.SkillChooseConditionType.HighestHero)
        {
            
        }
        else if (condition == Define.SkillChooseConditionType.StunedHero)
        {
            if (character.CharacterUtilData.CharacterEffState.Stun)
            {
                is2 = true;
            }
        }
        return is2;
    }

    /// <summary>
    /// Returns the first cost type whose requirement fails, or None when every cost passes or the
    /// skill has no costs. Dictionary enumeration order is not specified in .NET, so when several
    /// costs fail, which one is reported is not fixed.
    /// </summary>
    public static Define.UseSkillCostType GetUseSkillCostLimitType(CharacterBase character, SkillConfig.skill skillData)
    {
        Dictionary<Define.UseSkillCostType, int> dict = UseSkillCostLimit(character, skillData);
        bool canUse = true;
        Define.UseSkillCostType usecost = Define.UseSkillCostType.CostAttack;
        foreach (KeyValuePair<Define.UseSkillCostType, int> kv in dict)
        {
            if (kv.Value == 0)
            {
                canUse = false;
                usecost = kv.Key;
                break;
            }
        }
        if (!canUse)
        {
            return usecost;
        }
        return Define.UseSkillCostType.None;
    }
    
    /// <summary>
    /// Parses use_cost into (type, value) groups and maps each type to 1 if PassCostType accepts it
    /// and 0 otherwise. A repeated type keeps the result of its last group. Parsing stops at the
    /// first group with fewer than two numbers and returns what was filled so far.
    /// </summary>
    public static Dictionary<Define.UseSkillCostType, int> UseSkillCostLimit(CharacterBase character, SkillConfig.skill skillData)
    {
        Dictionary<Define.UseSkillCostType, int> result = new Dictionary<Define.UseSkillCostType, int>();
        List<List<int>> costs = ToolUtils.GetSplitStringToInt(skillData.use_cost);
        if (costs == null || costs.Count <= 0)
        {
            return result;
        }
        for (int i = 0; i < costs.Count; i++)
        {
            if (costs[i].Count < 2)
            {
                return result;
            }
            if (!result.ContainsKey((Define.UseSkillCostType)costs[i][0]))
            {
                result.Add((Define.UseSkillCostType)costs[i][0], 0);
            }
            result[(Define.UseSkillCostType)costs[i][0]] = PassCostType(character, (Define.UseSkillCostType)costs[i][0], costs[i][1]) ? 1 : 0;
        }
        return result;
    }

    /// <summary>
    /// Returns the value of the first group whose type equals costType. It returns 0 when the
    /// string is empty, when no group matches, or when a short group is reached first.
    /// </summary>
    public static int CostParam(SkillConfig.skill skillData, Define.UseSkillCostType costType)
    {
        List<List<int>> costs = ToolUtils.GetSplitStringToInt(skillData.use_cost);
        if (costs == null || costs.Count <= 0)
        {
            return 0;
        }
        for (int i = 0; i < costs.Count; i++)
        {
            if (costs[i].Count < 2)
            {
                return 0;
            }
            if (costs[i][0] == (int)costType)
            {
                return costs[i][1];
            }
        }
        return 0;
    }
    
    /// <summary>
    /// Attack and move costs only need the matching ability to still be available; param is ignored
    /// for them. An energy cost needs the owner's CurCost, read from ProxyBattle's UI data keyed by
    /// PlayerId, to be at least param. Example: CurCost 4 and param 5 fail. Unknown types pass.
    /// </summary>
    public static bool PassCostType(CharacterBase character, Define.UseSkillCostType costType, int param)
    {
        if (costType == Define.UseSkillCostType.CostAttack)
        {
            if (!character.CharacterUtilData.CharacterEffState.CanNormalAttack)
            {
                return false;
            }
        }
        else if (costType == Define.UseSkillCostType.CostMove)
        {
            if (!character.CharacterUtilData.CharacterEffState.CanMove)
            {
                return false;
            }
        }
        else if(costType == Define.UseSkillCostType.CostEnerge)
        {
            if (Singleton<ProxyBattle>.Instance.BattleUIDatas[character.CharacterUtilData.PlayerId].CurCost < param)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Tip text for a failed cost type; None and unknown types give an empty string.
    /// </summary>
    public static string SkillCostLimitTips(Define.UseSkillCostType costType)
    {
        if (costType == Define.UseSkillCostType.CostAttack)
        {
            return TextUtil.CostAttackLimit;
        }
        else if (costType == Define.UseSkillCostType.CostMove)
        {
            return TextUtil.CostMoveLimit;
        }
        else if (costType == Define.UseSkillCostType.CostEnerge)
        {
            return TextUtil.CostEnergeLimit;
        }
        return string.Empty;
    }

    /// <summary>
    /// Reads the level column eff_lv1..eff_lv10 of a skill effect. A missing effect or a level
    /// outside 1..10 gives 0.
    /// </summary>
    public static int GetAttBySkillEffectConfig(int skillEffectId, int lv)
    {
        SkillEffectConfig.skilleffect data = SkillEffectConfig.FindskilleffectById(skillEffectId, false);
        if (data == null)
        {
            return 0;
        }
        int att = 0;
        switch (lv)
        {
            case 1:
                att = data.eff_lv1;
                break;
            case 2:
                att = data.eff_lv2;
                break;
            case 3:
                att = data.eff_lv3;
                break;
            case 4:
                att = data.eff_lv4;
                break;
            case 5:
                att = data.eff_lv5;
                break;
            case 6:
                att = data.eff_lv6;
                break;
            case 7:
                att = data.eff_lv7;
                break;
            case 8:
                att = data.eff_lv8;
                break;
            case 9:
                att = data.eff_lv9;
                break;
            case 10:
                att = data.eff_lv10;
                break;
            
        }
        return att;
    }
    
    /// <summary>
    /// Debug dump of a batch of skill results, logged one at a time; a null list only logs a
    /// warning.
    /// </summary>
    public static void Log_SkillResults(List<msg_TriggerSkillResult> skillResults)
    {
        if (skillResults == null)
        {
            RENMERIODebuger.LogWarning("skillResults == null");
            return;
        }
        for (int i = 0; i < skillResults.Count; i++)
        {
            Log_SkillResult(skillResults[i]);
        }
    }

    /// <summary>
    /// Builds one multi-line message with the skill id, its localised name or a placeholder when
    /// none exists, and the target's index, type, card type and position. It logs that message as
    /// an error, then logs each of the skill's effect results as separate entries.
    /// </summary>
    public static void Log_SkillResult(msg_TriggerSkillResult skillResult)
    {
        if (skillResult == null)
        {
            RENMERIODebuger.LogWarning("skillResult == null");
            return;
        }
        string skillName = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.SkillConfig, (int)skillResult.skill_id));
        if (string.IsNullOrEmpty(skillName))
        {
            skillName = "找不到技能多语言";
        }
        StringBuilder sb = new StringBuilder();
        Append(sb, string.Format("skill_id:{0}, skill_name:{1}", skillResult.skill_id, skillName));
        if (skillResult.target != null)
        {
            Append(sb, string.Format("技能目标 t_card_index:{0}, t_type:{1}, t_card_type:{2}", skillResult.target.t_idx, skillResult.target.t_type, skillResult.target.t_card_type));
            if (skillResult.target.pos != null)
            {
                Append(sb, string.Format("坐标 row:{0}, column:{1}", skillResult.target.pos.row, skillResult.target.pos.column));
            }
            else
            {
                Append(sb, "缺少目标坐标信息 skillResult.target.pos == null");
            }
        }
        else
        {
            Append(sb, "缺少目标信息 skillResult.target == null");
        }
        RENMERIODebuger.LogError(sb.ToString());
        Log_EffectResults(skillResult.result);
    }

    public static void Log_EffectResults(List<msg_EffectResultData> effectResults)
    {
        if (effectResults == null)
        {
            RENMERIODebuger.LogWarning("effectResults == null");
            return;
        }
        for (int i = 0, length = effectResults.Count; i < length; i++)
        {
            msg_EffectResultData data = effectResults[i];
            Log_EffectResult(data);
        }
    }

    /// <summary>
    /// Describes one effect by its type, then its target, then the ext_list values from
    /// remainStartIndex onward. remainStartIndex is 0 by default, 1 for ADDBUFF because ext_list[0]
    /// is already described, and -1 for REMOVE_BUFF, which prints all of ext_list itself and skips
    /// the trailing dump.
    /// </summary>
    public static void Log_EffectResult(msg_EffectResultData effectResult)
    {
        if (effectResult == null)
        {
            RENMERIODebuger.LogWarning("effectResult == null");
            return;
        }
        int ext_count = effectResult.ext_list.Count;
        int remainStartIndex = 0;
        StringBuilder sb = new StringBuilder();
        EFFECT_TYPE editType = (EFFECT_TYPE)effectResult.e_type;
        switch (editType)
        {
            case EFFECT_TYPE.EFFECT_TYPE_HP:
                Append(sb, "特性:血量, addhp == " + effectResult.e_value);
                break;
            case EFFECT_TYPE.EFFECT_TYPE_MOVE:
                Append(sb, "特性:移动, e_value == " + effectResult.e_value);
                break;
            case EFFECT_TYPE.EFFECT_TYPE_ADDBUFF:
                Append(sb, "特性:添加buff,  buff类型 : " + effectResult.ext_list[0] + "  buff的索引id : " + ((BUFF_EFFECT_TYPE)effectResult.e_value));
                if (effectResult.ext_list.Count > 0)
                {
                    Append(sb, string.Format("buff效果:{0}", GetEffectDesc(effectResult.ext_list[0])));
                }
                remainStartIndex = 1;
                break;
            case EFFECT_TYPE.EFFECT_TYPE_REMOVE_BUFF:
                // For buff removal, ext_list holds pairs of buff index and buff type: even
                // positions are indices and odd positions are types described by GetEffectDesc.
                // ext_count >> 1 halves the count, so 6 entries report 3 buffs.
                Append(sb, "特性:移除buff们（移除个数为" + (ext_count >> 1) + "个）");
                for (int i = 0; i < ext_count; i++)
                {
                    if (i % 2 == 0)
                    {
                        Append(sb, "buff的index为" + effectResult.ext_list[i]);
                        Append(sb, "------");
                    }
                    else
                        Append(sb, GetEffectDesc(effectResult.ext_list[i]));
                }
                remainStartIndex = -1;
                break;
            case EFFECT_TYPE.EFFECT_TYPE_PICKCARD:
                Append(sb, "特性:抽卡");
                break;
            case EFFECT_TYPE.EFFECT_TYPE_GIVECARD:
                Append(sb, "特性:给卡");
                break;
            case EFFECT_TYPE.EFFECT_TYPE_BACK2HAND:
                Append(sb, "特性:退回手牌");
                break;
            case EFFECT_TYPE.EFFECT_TYPE_CALLFIGHTER:
                Append(sb, "特性:死亡召唤");
                break;
            case EFFECT_TYPE.EFFECT_TYPE_TRANSFORMATION:
                Append(sb, "特性:变身");
                break;
            case EFFECT_TYPE.EFFECT_TYPE_GIVECOST:
                Append(sb, "特性:给费用");
                break;
            case EFFECT_TYPE.EFFECT_TYPE_KILLFIGHTER:
                Append(sb, "特性:击杀");
                break;
            case EFFECT_TYPE.EFFECT_TYPE_ADD_COST_MAX:
                Append(sb, "特性:增加费用上限");
                break;
            case EFFECT_TYPE.EFFECT_TYPE_RECOVER_ABILITY:
                Append(sb, "特性:恢复移动、攻击能力");
                break;
            case EFFECT_TYPE.EFFECT_TYPE_RESET_SKILL_CD:
                Append(sb, "特性:重置技能CD");
                break;
            case EFFECT_TYPE.EFFECT_TYPE_TRANSITION_LEFT_CARD:
                Append(sb, "特性:跃迁");
                break;
            default:
                Append(sb, editType.ToString() + "  请自行添加特性类型");
                break;
        }
        if (effectResult.target != null)
        {
            Append(sb, string.Format("特性目标 t_card_index:{0}, t_type:{1}, t_card_type:{2}", effectResult.target.t_idx, effectResult.target.t_type, effectResult.target.t_card_type));
            if (effectResult.target.pos != null)
            {
                Append(sb, string.Format("坐标 row:{0}, column:{1}", effectResult.target.pos.row, effectResult.target.pos.column));
            }
            else
            {
                Append(sb, "缺少目标坐标信息 effectResultData.target.pos == null");
            }
        }
        else
        {
            Append(sb, "缺少目标信息 effectResultData.target == null");
        }
        // Example: ADDBUFF with ext_list [a, b, c] prints parameters 1 and 2 after the description
        // of a.
        string args = remainStartIndex > -1 ? GetEffectValues(effectResult.ext_list, remainStartIndex) : string.Empty;
        if (!string.IsNullOrEmpty(args))
        {
            Append(sb, args);
        }
        RENMERIODebuger.LogError(sb.ToString());
    }

    /// <summary>
    /// Separates entries with newlines, adding '\n' only when the builder already has content, so
    /// the message never starts with a blank line.
    /// </summary>
    private static void Append(StringBuilder builder, string content)
    {
        if (builder.Length > 0)
        {
            builder.Append('\n');
        }
        builder.Append(content);
    }

    /// <summary>
    /// Maps a buff type to a readable text for the logs. BET_Aureole gives an empty string, and
    /// unknown types give a text carrying the enum name.
    /// </summary>
    private static string GetEffectDesc(int buffTypeee)
    {
        string res = string.Empty;
        BUFF_EFFECT_TYPE type = (BUFF_EFFECT_TYPE)buffTypeee;
        switch (type)
        {
            case BUFF_EFFECT_TYPE.BET_Aureole: break;
            case BUFF_EFFECT_TYPE.BET_Add_Attack: res = "攻击 + X"; break;
            case BUFF_EFFECT_TYPE.BET_Add_HpMax: res = "生命值+X(血量上限和血量都加)"; break;
            case BUFF_EFFECT_TYPE.BET_First_Attack: res = "先攻"; break;
            case BUFF_EFFECT_TYPE.BET_First_BackAtk: res = "先反"; break;
            case BUFF_EFFECT_TYPE.BET_Move_Distance: res = "移动距离 + 1"; break;
            case BUFF_EFFECT_TYPE.BET_Not_BackAtk: res = "怯战(反击)"; break;
            case BUFF_EFFECT_TYPE.BET_Not_Move: res = "禁足(移动)"; break;
            case BUFF_EFFECT_TYPE.BET_Not_All: res = "眩晕(移动,攻击,反击)"; break;
            case BUFF_EFFECT_TYPE.BET_Silence: res = "沉默(封印单位技能（除基础）和当前buff效果)"; break;
            case BUFF_EFFECT_TYPE.BET_Shield: res = "圣盾 豁免一次伤害"; break;
            case BUFF_EFFECT_TYPE.BET_AttackTo: res = "攻击力成为"; break;
            case BUFF_EFFECT_TYPE.BET_HpToValue: res = "血量成为"; break;
            case BUFF_EFFECT_TYPE.BET_GetSkill: res = "获得技能"; break;
            case BUFF_EFFECT_TYPE.BET_TrunCallPoint: res = "成为召唤点"; break;
            case BUFF_EFFECT_TYPE.BET_AddEffectPer: res = "策略卡的伤害和治疗翻倍场内多个此buff + 法叠加 最终伤害 = 初始伤害*（1 + 100 % +100 % +……）"; break;
            case BUFF_EFFECT_TYPE.BET_Sneer: res = "嘲讽"; break;
            case BUFF_EFFECT_TYPE.BET_NoDead: res = "不会战斗死亡(会剩最后一滴血)"; break;
            case BUFF_EFFECT_TYPE.BET_TreadOn: res = "践踏"; break;
            case BUFF_EFFECT_TYPE.BET_AddAtkDistance: res = "攻击距离 + X"; break;
            case BUFF_EFFECT_TYPE.BET_DisregardShield: res = "无视圣盾无视圣盾效果并破盾"; break;
            case BUFF_EFFECT_TYPE.BET_NeverHeals: res = "致死(无法恢复生命)"; break;
            case BUFF_EFFECT_TYPE.BET_Transition: res = "跃迁（在牌堆顶可以直接进场）"; break;
            case BUFF_EFFECT_TYPE.BET_Detached: res = "超然（只受指定效果影响）"; break;
            case BUFF_EFFECT_TYPE.BET_LimitHurt: res = "限伤害(每次最多掉 血上限万分比)"; break;
            case BUFF_EFFECT_TYPE.BET_TogetherRecover: res = "己同敌恢复"; break;
            case BUFF_EFFECT_TYPE.BET_Together_Hurt: res = "敌同己掉血"; break;
            case BUFF_EFFECT_TYPE.BET_RateRelief: res = "卡牌费用减少"; break;
            case BUFF_EFFECT_TYPE.BET_ControlHero: res = "获得此单位的控制权"; break;
            case BUFF_EFFECT_TYPE.BET_TrunFalse: res = "化虚(无法被攻击以外的方法指定)"; break;
            case BUFF_EFFECT_TYPE.BET_ExhaustedWar: res = "疲战(攻击后不能移动 移动后不能攻击)"; break;
            case BUFF_EFFECT_TYPE.BET_Petrification: res = "石化（不能移动和攻击，且受到任何伤害即死亡，被石化的单位获得技能：使用5法力可解除石化）"; break;
            case BUFF_EFFECT_TYPE.BET_Deathtouch: res = "死触(攻击或反击如造成了伤害，则受到伤害的英雄被消灭)"; break;
            case BUFF_EFFECT_TYPE.BET_DoubleHurt: res = "毒刃(对单位的伤害翻倍)"; break;
            case BUFF_EFFECT_TYPE.BET_Cure2Hurt: res = "己方所有治疗都变成伤害"; break;
            case BUFF_EFFECT_TYPE.BET_RandomTarget: res = "所有指向法术 随机选择目标"; break;
            default: res = "未知buff : " + type.ToString(); break;
        }
        return res;
    }
    
    /// <summary>
    /// One line per entry from startIndex, labelled with its absolute index in the list. The result
    /// is empty when startIndex is at or past the end.
    /// </summary>
    private static string GetEffectValues(List<int> list, int startIndex)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = startIndex; i < list.Count; i++)
        {
            Append(sb, string.Format("参数{0}, 值:{1}", i, list[i]));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Grey level used as the dimmed color by both the start and the over fades; sharing one value
    /// makes the fade back end on the same grey the fade in reached.
    /// </summary>
    private static float _colorValue = 0.35f;

    /// <summary>
    /// Fades the scene model and all characters from white to the dimmed grey. ChangeSceneColorOver
    /// runs the reverse, from the same grey back to white, with its trailing flags swapped.
    /// </summary>
    public static void ChangeSceneColorStart()
    {
        SceneModelMono.Instance.ChangeSceneColor(Color.white, new Color(_colorValue, _colorValue, _colorValue, 1f), 0.2f, 999999, 1, false);
        Singleton<BattleManager>.Instance.SceneCharacterControl.ChangeSceneColor(Color.white, new Color(_colorValue, _colorValue, _colorValue, 1f), 0.2f, 999999, 1, false, true);
    }

    public static void ChangeSceneColorOver()
    {
        SceneModelMono.Instance.ChangeSceneColor(new Color(_colorValue, _colorValue, _colorValue, 1f), Color.white, 0.2f, 0, 1, false);
        Singleton<BattleManager>.Instance.SceneCharacterControl.ChangeSceneColor(new Color(_colorValue, _colorValue, _colorValue, 1f), Color.white, 0.2f, 0, 1, true, false);
    }
    
    /// <summary>
    /// Finds the side with playerId in the start-battle message, maps its player_skin to a summoner
    /// figure, and loads that figure's icon from the summoner head folder. It returns null when the
    /// player is not found or the figure has no config, and keeps scanning past a side whose figure
    /// is missing.
    /// </summary>
    public static Sprite GetSummonerHeadSprite(uint playerId)
    {
        for (int i = 0; i < Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides.Count; i++)
        {
            if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_id == playerId)
            {
                int playerSkin = (int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_skin;
                var data = SummonerFigureConfig.FindsummonerfigureById(playerSkin, false);
                if (data != null)
                {
                    return UIPathDefines.GetSpriteByPath("Picture/Summoner/Head/" + data.ico);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup as GetSummonerHeadSprite, but loads the card-folder sprite named after the icon
    /// with '_1' appended.
    /// </summary>
    public static Sprite GetSummonerLongFrameSprite(uint playerId)
    {
        for (int i = 0; i < Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides.Count; i++)
        {
            if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_id == playerId)
            {
                int playerSkin = (int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_skin;
                var data = SummonerFigureConfig.FindsummonerfigureById(playerSkin, false);
                if (data != null)
                {
                    return UIPathDefines.GetSpriteByPath("Picture/Card/" + data.ico + "_1");
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Picks how a health change is shown: ReduceHealth below max, AddHealth at full health when
    /// max exceeds the initial max, and ToHealth otherwise. Example: 5 of 7 with initial max 5
    /// gives ReduceHealth; 7 of 7 with initial max 5 gives AddHealth.
    /// </summary>
    public static void UpdatePropertyUpdateTypeByHealth(CharacterBase character)
    {
        CharacterPropertyUpdateType characterPropertyUpdateType = CharacterPropertyUpdateType.ToHealth;
        if (character.CharacterUtilData.CurHealth < character.CharacterUtilData.MaxHelth)
        {
            characterPropertyUpdateType = CharacterPropertyUpdateType.ReduceHealth;
        }
        else if (character.CharacterUtilData.MaxHelth > character.CharacterUtilData.InitMaxHealth)
        {
            characterPropertyUpdateType = CharacterPropertyUpdateType.AddHealth;
        }
        else
        {
            characterPropertyUpdateType = CharacterPropertyUpdateType.ToHealth;
        }
        character.OnCharacterPropertyUpdate(characterPropertyUpdateType);
    }

    /// <summary>
    /// Compares current attack with InitMaxAttack: below gives ReduceAttack, equal gives ToAttack,
    /// above gives AddAttack.
    /// </summary>
    public static void UpdatePropertyUpdateTypeByAttack(CharacterBase character)
    {
        CharacterPropertyUpdateType characterPropertyUpdateType = CharacterPropertyUpdateType.ToAttack;
        if (character.CharacterUtilData.CurAttack < character.CharacterUtilData.InitMaxAttack)
        {
            characterPropertyUpdateType = CharacterPropertyUpdateType.ReduceAttack;
        }
        else if (character.CharacterUtilData.CurAttack == character.CharacterUtilData.InitMaxAttack)
        {
            characterPropertyUpdateType = CharacterPropertyUpdateType.ToAttack;
        }
        else
        {
            characterPropertyUpdateType = CharacterPropertyUpdateType.AddAttack;
        }
        character.OnCharacterPropertyUpdate(characterPropertyUpdateType);
    }

    /// <summary>
    /// Only applies to summoner characters with a non-zero skin. It collects every cast row whose
    /// DisplayID equals summonCastId, then returns the first whose SummonerID equals playerSkin, or
    /// null when none does.
    /// </summary>
    public static SummonerCastConfig.summonercast GetSummonerCastConfig(CharacterBase character, int playerSkin, int summonCastId)
    {
        if (character == null)
        {
            return null;
        }
        if (character.CharacterUtilData.CharacterType != CharacterType.Summoner)
        {
            return null;
        }
        if (playerSkin == 0)
        {
            return null;
        }
        List<SummonerCastConfig.summonercast> hadIds = new List<SummonerCastConfig.summonercast>();
        var dict = SummonerCastConfig.GetDict();
        foreach (var kv in dict)
        {
            if (kv.Value.DisplayID == summonCastId)
            {
                hadIds.Add(kv.Value);
            }
        }
        for (int i = 0; i < hadIds.Count; i++)
        {
            if (hadIds[i].SummonerID == playerSkin)
            {
                return hadIds[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Resolves a skin to its model row; an unknown skin falls back to the figure named by
    /// GlobalValue.DefaultSummonerFigureId.
    /// </summary>
    public static ResModelConfig.resmodel FindModeDataByPlayerSkin(int playerSkinId)
    {
        var data = SummonerFigureConfig.FindsummonerfigureById(playerSkinId, false);
        ResModelConfig.resmodel find = null;
        if (data != null)
        {
            find = ResModelConfig.FindresmodelById(data.model, false);
        }
        else
        {
            data = SummonerFigureConfig.FindsummonerfigureById(GlobalValue.DefaultSummonerFigureId, false);
            find = ResModelConfig.FindresmodelById(data.model, false);
        }
        return find;
    }

    /// <summary>
    /// A character may use its active skill only if it has a skill component with TakeSkillData and
    /// is neither Stone nor Silent. Cost and round are not checked here.
    /// </summary>
    public static bool CanUseTakeSkillByCharacter(CharacterBase character)
    {
        if (character == null || character.CharacterSkillBase == null)
        {
            return false;
        }
        if (character.CharacterSkillBase.TakeSkillData == null)
        {
            return false;
        }
        if (character.CharacterUtilData.CharacterEffState.Stone)
        {
            return false;
        }
        if (character.CharacterUtilData.CharacterEffState.Silent)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Packs the arguments into one BattleDescInfo and broadcasts it under the MSG_UI_SKILLSHOW
    /// message name.
    /// </summary>
    public static void ShowBattleDesc(BattleDescType type, uint playerId, int cardId, int cardLv, int skillId)
    {
        BattleDescInfo info = new BattleDescInfo();
        info.BattleDescType = type;
        info.PlayerId = playerId;
        info.CardId = cardId;
        info.CardLv = cardLv;
        info.SkillId = skillId;
        Messenger.Broadcast<BattleDescInfo>(MSG_UI.MSG_UI_SKILLSHOW.ToString(), info);
    }

    /// <summary>
    /// Only strings that contain a closing size tag are touched, but then every angle-bracket tag
    /// is stripped, not just size tags. Example:
    /// '&lt;size=20&gt;&lt;b&gt;Hit&lt;/b&gt;&lt;/size&gt;' becomes 'Hit'.
    /// </summary>
    public static string RemoveSizeTxt(string str)
    {
        if (str.Contains("</size>"))
        {
            return System.Text.RegularExpressions.Regex.Replace(str, "\\<[^\\<]*\\>", string.Empty);
        }
        return str;
    }
    
    public static void ShowBattleUILog(string str)
    {
    }

    /// <summary>
    /// True when the tournament row exists and its rankType is 3 or more; an unknown match group
    /// gives false.
    /// </summary>
    public static bool IsGoldRank(int matchgroup)
    {
        TournamentConfig.tournament matchData = TournamentConfig.FindtournamentById(matchgroup, false);
        if (matchData == null)
        {
            return false;
        }
        if (matchData.rankType >= 3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Replaces both caches with new empty lists, so the next getter call rebuilds them from
    /// config. Lists handed out earlier keep their old contents.
    /// </summary>
    public static void ClearAttackSkillIds()
    {
        _takeAttackSkillIds = new List<int>();
        _counterAttackSkillIds = new List<int>();
    }

    /// <summary>
    /// True when the local player has any possible action: an owned character that can use its
    /// active skill, move or attack, or a hand card that CanUseBattleCard accepts. Characters with
    /// PlayerId 0 or another owner are skipped. Each character check can test every grid, with a
    /// map rebuild per test.
    /// </summary>
    public static bool CanOperateInBattle()
    {
        if(!Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return false;
        }
        for(int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            if (character.CharacterUtilData.PlayerId == 0 || character.CharacterUtilData.PlayerId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
            {
                continue;
            }
            if (CanOperateInBattleCharacter(character))
            {
                return true;
            }
        }
        // The local player's hand cards, read from the card-area dictionary by player id and then
        // by area type.
        List<BattleCard> bcs = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].AllBattleCards[Define.BattleCardAreaType.HandArea];
        for (int i = 0; i < bcs.Count; i++)
        {
            if (CanUseBattleCard(bcs[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A card is usable only in its owner's round and when CurCost covers GetReallyCost. For type 1
    /// cards only skills with trigger 3 or 26 qualify, and those with special_trigger_sign 1 also
    /// need OppoSummonerHurtInMyRound; other cards accept any resolved skill. The last qualifying
    /// skill in the list is the one used below.
    /// </summary>
    public static bool CanUseBattleCard(BattleCard bc)
    {
        if (Singleton<BattleManager>.Instance.BattleMode.PlayerIdInRound != bc.PlayerId)
        {
            return false;
        }
        if (Singleton<ProxyBattle>.Instance.BattleUIDatas[bc.PlayerId].CurCost < bc.Card.GetReallyCost())
        {
            return false;
        }
        SkillConfig.skill skill = null;
        List<int> ids = CardUtil.GetSkillIds(bc.Card.card, bc.Card.Lv);
        for (int j = 0; j < ids.Count; j++)
        {
            SkillConfig.skill s = SkillConfig.FindskillById(ids[j], false);
            if (s == null)
            {
                continue;
            }
            if (bc.Card.card.type == 1)
            {
                if (s.trigger == 3 || s.trigger == 26)
                {
                    // The condition reduces to: the sign is not 1, or the opponent's summoner was
                    // hurt during this round.
                    if (s.special_trigger_sign != 1 || (s.special_trigger_sign == 1 &&
                                                        Singleton<BattleManager>.Instance.BattleMode.OppoSummonerHurtInMyRound))
                    {
                        skill = s;
                    }
                }
            }
            else
            {
                // Cards of any other type take every resolved skill, so the last skill id with a
                // config entry is the one checked.
                skill = s;
            }
        }
        if (skill != null)
        {
            // A type 1 card with a qualifying skill is usable at once, without any target check.
            if (bc.Card.card.type == 1)
            {
                return true;
            }
            // Other cards need either a skill that asks for no selection or at least one candidate
            // target.
            bool noNeedSelect = false;
            List<IPoolObject> targets = BattleUtil.HandleTargetBySkill(skill, bc.Card.Lv, ref noNeedSelect);
            if (noNeedSelect)
            {
                return true;
            }
            if (targets.Count > 0)
            {
                return true;
            }
        }
        else
        {
            // A card with no qualifying skill is always usable once the round and cost checks
            // pass.
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Tries the active skill first, then any grid JudgeCanMove accepts (swaps included), then any
    /// grid JudgeCanAttack accepts. Each grid test rebuilds the map, so a full scan costs one
    /// rebuild per grid for moves and again for attacks.
    /// </summary>
    public static bool CanOperateInBattleCharacter(CharacterBase character)
    {
        if(CanUseTakeSkillByCharacter(character))
        {
            return true;
        }
        if (character.CharacterUtilData.CharacterEffState.CanMove)
        {
            for(int j = 0; j < Singleton<BattleManager>.Instance.SceneControl.MapControl.AllGrids.Count; j++)
            {
                if (BattleUtil.JudgeCanMove(character, Singleton<BattleManager>.Instance.SceneControl.MapControl.AllGrids[j]) != 0)
                {
                    return true;
                }
            }
        }
        if (character.CharacterUtilData.CharacterEffState.CanNormalAttack)
        {
            for(int j = 0; j < Singleton<BattleManager>.Instance.SceneControl.MapControl.AllGrids.Count; j++)
            {
                if (BattleUtil.JudgeCanAttack(character, Singleton<BattleManager>.Instance.SceneControl.MapControl.AllGrids[j]))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 特效偏移参数转为偏移量和坐标系，格式 x~y~z|space（space 为 Space 的值，可省略）；空串不改动。
    /// </summary>
    public static void OffsetParamToValue(string param, ref Vector3 offset, ref Space space)
    {
        // Parses 'x~y~z' into offset and an optional '|n' into space, casting n to Space. Example:
        // '0~1.5~0|1' sets offset (0, 1.5, 0) and space to Space.Self. An empty string leaves both
        // unchanged, and without '|' only offset changes. float.Parse and int.Parse use the
        // current culture.
        if (string.IsNullOrEmpty(param))
        {
            return;
        }
        string[] parts = param.Split('|');
        string[] xyz = parts[0].Split('~');
        offset = new Vector3(float.Parse(xyz[0]), float.Parse(xyz[1]), float.Parse(xyz[2]));
        if (parts.Length > 1)
        {
            space = (Space)int.Parse(parts[1]);
        }
    }
}
