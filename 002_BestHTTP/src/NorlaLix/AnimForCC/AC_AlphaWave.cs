using UnityEngine;

namespace NorlaLix.AnimForCC
{
}
