/*
 * Declares no members, so it behaves exactly like BuffBase.
 */
using UnityEngine;
using MSG;

public class BuffFirstAttack : BuffBase
{
}
