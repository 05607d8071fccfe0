/*
 * Scene-wide handle that passes battle start and end on to SceneMono.
 */
using UnityEngine;

public class BattleMono : MonoBehaviour
{
    public SceneMono SceneMono;

    public static BattleMono Instance;

    private void Awake()
    {
        // The most recently awakened instance wins.
        Instance = this;
    }

    public void OnEnterBattle()
    {
        SceneMono.OnEnterBattle();
    }

    public void OnRemoveBattle()
    {
        SceneMono.OnRemoveBattle();
    }
}
