using UnityEngine;

namespace NorlaLix.AdaptationTool
{
}
