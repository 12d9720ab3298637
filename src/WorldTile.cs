/*
 * Asset holding a tile set and a floor tile id; created from the "World Tile" asset menu.
 */
using UnityEngine;
using UnityEngine.Tilemaps;


[CreateAssetMenu(fileName = "NewWorldTile", menuName = "World Tile")]
public class WorldTile : ScriptableObject
{
    public TileBase[] tiles;
    public int floorTileId;
}
