/*
 * Value type pairing an id with an inclusive draw range.
 */
using UnityEngine;

public struct Gai
{
    public int id;
    public int scope_min;
    public int scope_max;
}
