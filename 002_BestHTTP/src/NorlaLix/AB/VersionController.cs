using UnityEngine;

namespace NorlaLix.AB
{
}
