/*
 * Relays battle enter and remove events to the scene's SceneModelMono.
 */
using UnityEngine;

public class SceneMono : MonoBehaviour
{
    public GridMono GridMono;
    public CharacterMono CharacterMono;
    public SceneModelMono ScenModelMono;
    public LoadSceneControl LoadSceneControl;

    public void Init()
    {

    }

    public void OnEnterBattle()
    {
        // The static flag covers a SceneModelMono that awakens later, which applies the flag in
        // its Start.
        SceneModelMono.TriggerEnterBattle = true;
        if (SceneModelMono.Instance != null)
        {
            SceneModelMono.Instance.OnEnterBattle();
        }
    }

    public void OnRemoveBattle()
    {
        SceneModelMono.TriggerEnterBattle = false;
        // Falls back to the serialized reference when no static instance is set.
        SceneModelMono model = SceneModelMono.Instance != null ? SceneModelMono.Instance : ScenModelMono;
        if (model != null)
        {
            model.OnRemoveBattle();
        }
    }
}
