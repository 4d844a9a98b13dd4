/*
 * Serializable struct of three integers: id, state and type.
 */
using System;

[Serializable]
public struct Boothstate
{
    public int id;
    public int state;
    public int type;
}
