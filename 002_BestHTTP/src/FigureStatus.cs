/*
 * Ownership status for a figure: None, Already or Havenot, numbered 0 to 2.
 */
using UnityEngine;

public enum FigureStatus
{
    None ,
    Already ,
    Havenot ,
}
