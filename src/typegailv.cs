/*
 * Value type pairing a float typeid with an int min and max.
 */
using UnityEngine;

public struct typegailv
{
    public float typeid;
    public int min;
    public int max;
}
