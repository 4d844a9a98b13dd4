/*
 * Serializable wrapper around a list of integers in pos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct postype
{
    public List<int> pos;
}
