/*
 * Serializable pairing of an integer id with a name.
 */
using System;

[Serializable]
public struct chenhao
{
    public int id;
    public string name;
}
