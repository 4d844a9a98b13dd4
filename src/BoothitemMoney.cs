/*
 * Serializable struct with two integer lists, zumoney and buymoney.
 */
using System.Collections.Generic;
using System;


[Serializable]
public struct BoothitemMoney
{
    public List<int> zumoney;
    public List<int> buymoney;
}
