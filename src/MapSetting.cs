/*
 * Edits and queries the floor tilemap at world positions. Each method first maps the position to a
 * cell with WorldToCell, then places worldTile's floorTileId tile, clears the cell, or tests
 * whether the cell has a tile.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class MapSetting : MonoBehaviour
{
    public Tilemap worldTilemap;
    public Tilemap floorTilemap;
    public WorldTile worldTile;

    [Header("Place Bounds")]
    public int minPlacePosX;
    public int maxPlacePosX;
    public int minPlacePosY;
    public int maxPlacePosY;
    public int limitPlacePosX;

    public void spawnFloor(Vector3 pos)
    {
        floorTilemap.SetTile(floorTilemap.WorldToCell(pos), worldTile.tiles[worldTile.floorTileId]);
    }

    public void removeFloor(Vector3 pos)
    {
        // A null tile empties the cell, so checkFloor then returns false for that position.
        floorTilemap.SetTile(floorTilemap.WorldToCell(pos), null);
    }

    public bool checkFloor(Vector3 pos)
    {
        return floorTilemap.HasTile(floorTilemap.WorldToCell(pos));
    }
}
