/// <summary>
/// Where login proceeds next: the first stage, reconnecting a battle, or the main scene.
/// </summary>
public enum LoginToType
{
    ToFirstStage,
    ToReconnectBattle,
    ToMainScene,
}
