// Stands in for Unity's Post-processing Stack v1 camera component (UnityEngine.PostProcessing):
// nothing is rendered here, so it is a plain component.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour { }
}
