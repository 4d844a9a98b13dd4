/*
 * Serializable employee record: id, district bmtype, wage, per-category levels and hire state.
 */
using System;
using System.Collections.Generic;

[Serializable]
public struct yritem
{
    public int id;
    public int bmtype;
    public float money;
    public List<int> nengli;
    public int state;
}
