/*
 * Switches the SkinnedMeshRenderer on the same GameObject between a battle material and a
 * non-battle material.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterMaterial : MonoBehaviour
{
    public Material BattleMaterial;
    public Material NoBattleMaterial;
    SkinnedMeshRenderer _meshRenderer;

    public void ChangeMaterial(bool battle)
    {
        // The renderer is looked up on first use and then cached.
        if (_meshRenderer == null)
        {
            _meshRenderer = GetComponent<SkinnedMeshRenderer>();
        }

        if (battle)
        {
            _meshRenderer.material = BattleMaterial;
        }
        else
        {
            _meshRenderer.material = NoBattleMaterial;
        }
    }
}
