using UnityEngine;

namespace NorlaLix.HotfixManager
{
}
