/*
 * Serializable plan for one grid spot; danger, obstacle and treasure are chances that
 * TileGenerator.Generate compares with Random.value.
 */
using UnityEngine;
using System;

[Serializable]
public class TileSpot
{
    public GGJ.Int3 pos;
    public Tile tile;
    public Directions directions;
    public Quaternion rotation = new Quaternion();

    public float danger;
    public float obstacle;
    public float treasure;

}
