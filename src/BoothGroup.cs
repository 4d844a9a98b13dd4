using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct BoothGroup
{
    /// <summary>
    /// The booths of one district, one BoothClass per booth, serialized by Unity.
    /// </summary>
    public List<BoothClass> bc;
}
