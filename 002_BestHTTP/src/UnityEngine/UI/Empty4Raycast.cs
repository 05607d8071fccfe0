using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    /// <summary>
    /// Image that doesn't have a texture but still blocks raycasts.
    /// </summary>

    public class Empty4Raycast : MaskableGraphic
    {
        protected Empty4Raycast()
        {
            // Uses the non-legacy mesh path so OnPopulateMesh(VertexHelper) is the one called.
            useLegacyMeshGeneration = false;
        }

        /// <summary>
        /// Probably the fastest way to make the graphic not be drawn.
        /// </summary>

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // No vertices means nothing is drawn, while the graphic still takes raycasts.
            vh.Clear();
        }
    }
}
