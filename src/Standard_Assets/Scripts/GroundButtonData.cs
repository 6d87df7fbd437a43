/*
 * Holds a float named Times and a DoorLogic reference; the class has no behavior of its own.
 */
using UnityEngine;

public class GroundButtonData
{
    public float Times;
    public DoorLogic DoorRef;
}
