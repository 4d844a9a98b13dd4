/*
 * Serializable pairing of a float money amount with a count.
 */
using System;


[Serializable]
public struct Yltype
{
    public float money;
    public int num;
}
