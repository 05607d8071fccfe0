// Stand-in for the Unity engine: the running application (a player, never the editor).
namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor { get { return false; } }
    }
}
