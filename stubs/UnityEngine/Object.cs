// Stand-in for the Unity engine: the base of every engine object.
namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        readonly int m_InstanceID = --s_NextId;

        public string name { get; set; }

        public int GetInstanceID() { return m_InstanceID; }

        public override string ToString() { return name; }
    }
}
