// Stands in for the DynamicBone asset (spring physics on a character's bones): nothing moves
// here, so it is a plain component the game switches on and off.
using UnityEngine;

public class DynamicBone : MonoBehaviour { }
