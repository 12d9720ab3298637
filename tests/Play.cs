using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test plays from a fresh start of the example's scenes, with empty PlayerPrefs
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Scenes.register();
        // a fixed seed makes the random choices, such as the shop draws and AI spawns, repeat from
        // run to run
        Random.InitState(7);
    }

    protected static void run(params string[] commands)
    {
        // every command returns an empty string when it succeeds, and any other reply fails the
        // test
        foreach (string command in commands) Assert.Equal("", Program.command(command));
    }

    protected static GameObject find(string name) => Program.find(name);
    protected static T get<T>(string name) => find(name).GetComponent<T>();
    protected static string show() => Program.show();

    // owns the cards and saves them as the deck, as the shop and the deck screen do
    protected static void deck(string type, params int[] ids)
    {
        for (int i = 0; i < ids.Length; i++)
        {
            PlayerPrefs.SetInt("ownedCard" + type + ids[i], 1);
            PlayerPrefs.SetInt("equippedCard" + type + i, ids[i]);
        }
        PlayerPrefs.SetInt("totalEquippedCard" + type, ids.Length);
    }

    protected static void battle(int stage = 1, int level = 1)
    {
        PlayerPrefs.SetInt("stageToLoad", stage);
        PlayerPrefs.SetInt("levelToLoad", level);
        Program.start(1);
    }
}
