/*
 * Owns the battle map: OnEnterBattle builds a fresh MapControl and enters it, and OnRemoveBattle
 * exits it, so MapControl stays null until the first OnEnterBattle; CreateScene only delegates to
 * CreateMap.
 */
using MSG;

public class SceneControl : IBattleControl
{
    private MapControl _mapControl;

    public MapControl MapControl
    {
        get { return _mapControl; }
    }

    public SceneControl()
    {
    }

    public void CreateScene()
    {
        CreateMap();
    }

    private void CreateMap()
    {
    }

    private void CreateSceneMode()
    {
    }

    public void OnEnterBattle()
    {
        _mapControl = new MapControl();
        _mapControl.OnEnterBattle();
    }

    public void OnRemoveBattle()
    {
        _mapControl.OnRemoveBattle();
    }
}
