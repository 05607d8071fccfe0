using UnityEngine;

namespace NorlaLix.ArenaTrial
{
}
