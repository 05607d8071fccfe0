/*
 * Board grid kinds, from None at 0 up to ExternSpawn at 5.
 */
using UnityEngine;


public enum GridType
{
    None,
    SummonerGrid,
    AncientGrid,
    Card,
    Energe,
    ExternSpawn
}
