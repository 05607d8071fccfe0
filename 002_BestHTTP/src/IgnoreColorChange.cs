/*
 * Empty marker component; it has no members and acts only by its presence.
 */
using UnityEngine;

public class IgnoreColorChange : MonoBehaviour {
}
