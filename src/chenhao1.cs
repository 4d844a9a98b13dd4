/*
 * Serializable pairing of an integer id with an integer time.
 */
using System;


[Serializable]
public struct chenhao1
{
    public int id;
    public int time;
}
