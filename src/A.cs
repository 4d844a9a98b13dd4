using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct A
{
    /// <summary>
    /// A list of booth groups, serialized by Unity.
    /// </summary>
    public List<BoothClass> bc;
}
