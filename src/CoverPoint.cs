/*
 * Holds one cover spot: its parent transform, occupancy flag, and firing and safe points.
 */
using System;
using UnityEngine;

[Serializable]
public class CoverPoint
{
    public bool occupied;
    public Transform Parent;
    [HideInInspector]
    public Transform firingPoint;
    [HideInInspector]
    public Transform safePoint;
}
