/*
 * Serializable struct holding an array of ItemMoney entries in Boothindex.
 */
using System;
using UnityEngine;

[Serializable]
public struct BoothClass
{
    public ItemMoney[] Boothindex;
}
