/*
 * Serializable wrapper around a list of sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct body
{
    public List<Sprite> sp;
}
