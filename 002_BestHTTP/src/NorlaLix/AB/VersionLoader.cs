using UnityEngine;
using UnityEngine.Networking;

namespace NorlaLix.AB
{
}
