// Stands in for the Unity engine's UnityEngine.SceneManagement and UnityEngine.Tilemaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static Scene active;

        // the build settings: the host's part registers each scene's builder under its build index
        public static void AddScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            // Clears the scene and builds the new one at once, whereas Unity's LoadScene finishes
            // loading on the next frame.
            foreach (GameObject go in World.objects.ToList())
                if (go.transform.parent == null && go.live && !go.kept) Object.Destroy(go);
            active = new Scene { buildIndex = sceneBuildIndex };
            // An index with no registered builder throws KeyNotFoundException here; Unity logs an
            // error instead.
            World.build(scenes[sceneBuildIndex]);
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject { }
    public class Tile : TileBase { }

    // cells of size 1 from the tilemap's position
    public class Tilemap : Behaviour
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public Vector3Int WorldToCell(Vector3 p) =>
            new Vector3Int(Mathf.FloorToInt(p.x - transform.position.x), Mathf.FloorToInt(p.y - transform.position.y), 0);

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) tiles.Remove(position);
            else tiles[position] = tile;
        }

        public bool HasTile(Vector3Int position) => tiles.ContainsKey(position);
    }
}
