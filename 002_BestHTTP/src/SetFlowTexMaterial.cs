using UnityEngine;

/// <summary>
/// Flowing-texture effect on a card frame's particle system (listed in ChangeColorForPsScript).
/// </summary>
public class SetFlowTexMaterial : MonoBehaviour
{
}
