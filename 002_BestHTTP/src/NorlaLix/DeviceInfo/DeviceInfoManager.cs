using UnityEngine;

namespace NorlaLix.DeviceInfo
{
}
