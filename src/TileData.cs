/*
 * Asset pairing a set of tiles with one health value, creatable from the editor.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

[CreateAssetMenu()]
public class TileData : ScriptableObject
{
    public TileBase[] tiles;
    public int health;
}
