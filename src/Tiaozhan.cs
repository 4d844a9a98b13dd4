/*
 * Serializable struct of three integers: id, time and money.
 */
using System;

[Serializable]
public struct Tiaozhan
{
    public int id;
    public int time;
    public int money;
}
