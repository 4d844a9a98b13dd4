/*
 * Serializable record of item id, gudong string, float money and count.
 */
using UnityEngine;
using System;

[Serializable]
public struct ItemMoney
{
    public int itemid;
    public string gudong;
    public float money;
    public int num;
}
