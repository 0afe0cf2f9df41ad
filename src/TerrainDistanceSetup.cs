/*
 * Once at start, sets the active terrain's base map, detail object and tree billboard distances to
 * large values. The scene needs an active terrain for this to work.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[Serializable]
public class TerrainDistanceSetup : MonoBehaviour
{
    public void Start()
    {
        #pragma warning disable 219, 168
        {
            Terrain.activeTerrain.basemapDistance = 11000;
            Terrain.activeTerrain.detailObjectDistance = 5000;
            Terrain.activeTerrain.treeBillboardDistance = 5000;
        }
        #pragma warning restore 219, 168
    }
}
