// Stands in for the Standard Assets image effect BloomAndFlares (UnityStandardAssets.ImageEffects):
// nothing is rendered here, so it is a plain component the game switches on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BloomAndFlares : MonoBehaviour { }
}
