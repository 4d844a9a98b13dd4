/*
 * Serializable pairing of an integer id with a sprite.
 */
using UnityEngine;
using System;

[Serializable]
public struct item_img
{
    public int id;
    public Sprite CardFaceArtwork;
}
