/*
 * Serializable pairing of a time string with a float money amount.
 */
using System;


[Serializable]
public struct Tongji
{
    public string time;
    public float money;
}
