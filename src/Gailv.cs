/*
 * Serializable id-and-weight pair that YonrenScManager.Gailv turns into draw ranges.
 */
using System;
using UnityEngine;

[Serializable]
public struct Gailv
{
    public int id;
    public int num;
}
