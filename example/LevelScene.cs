using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Does the host's part that Unity does when a level scene loads: sets the prefs, makes the assets
/// that SpawnPlayer links in the inspector, loads the scene and builds what it holds.
/// </summary>
public static class LevelScene
{
    static readonly string[] markers = { "skeleton", "skeleton", "torchtiled", "torchtiled", "bustONEtile", "bustONEtile",
        "hagtile", "thiefprincesspawn", "skeleton_bosstiled", "treasureNEWone" };
    static readonly string[] enemies = { "Enemy", "skeleton2", "FrogSpawns", "FrogSpawns2", "JellySpawn", "JellySpawn2", "Wraith", "Wraith2" };

    public static SpawnPlayer Load(string scene, params string[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (string pref in prefs)
        {
            string[] pair = pref.Split('=');
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        }

        // Made before the scene loads, so they stay assets. Each is named as its field, but for
        // the ones the script finds a copy of by name.
        var links = new Dictionary<string, Object>();
        foreach (FieldInfo field in typeof(SpawnPlayer).GetFields())
        {
            string name = field.Name == "playercamera" ? "Main Camera" : field.Name == "levelmusic" ? "level1songsource" : field.Name;
            if (field.FieldType == typeof(GameObject)) links[field.Name] = new GameObject(name);
            else if (field.FieldType == typeof(AudioSource)) links[field.Name] = new GameObject(name).AddComponent<AudioSource>();
            else if (field.FieldType == typeof(Material)) links[field.Name] = new Material { name = name };
            else if (field.FieldType == typeof(AudioClip)) links[field.Name] = new AudioClip { name = name };
        }
        GameObject treasure = (GameObject)links["Treasure"];
        treasure.AddComponent<SpriteRenderer>();
        GameObject treasuresprite = new GameObject("treasuresprite") { tag = "Treasuresprites" };
        treasuresprite.AddComponent<SpriteRenderer>();
        treasuresprite.transform.parent = treasure.transform;
        ((GameObject)links["pedistal"]).AddComponent<SpriteRenderer>();
        ((GameObject)links["bustone"]).AddComponent<SpriteRenderer>();
        foreach (string enemy in enemies)
        {
            GameObject blood = new GameObject("blood");
            blood.AddComponent<SpriteRenderer>();
            ((GameObject)links[enemy]).AddComponent<Enemy_v2>().blood = blood;
        }
        GameObject camera = (GameObject)links["playercamera"];
        camera.AddComponent<ScreenOverlay>().enabled = false;
        for (int i = 0; i < 2; i++)
        {
            GameObject effect = new GameObject("cameraeffect");
            effect.SetActive(false);
            effect.transform.parent = camera.transform;
        }

        SceneManager.LoadScene(scene);
        Markers("Entity", markers);
        Markers("Floor", "floor", "floor");
        Markers("Wall", "wall");
        Markers("HagSpawn", "hagtile");
        Markers("Collisions", "collision", "collision");
        new GameObject("tileSheet");
        new GameObject("Lighting_option").AddComponent<Toggle>();
        GameObject globals = new GameObject("Globals");
        globals.AddComponent<Globals>();
        if (scene == "Main")
        {
            // Carried over, still playing, from the scenes before.
            Music("TitleSong");
            Music("level1songsource(Clone)");
        }
        SpawnPlayer spawner = new GameObject("SpawnPlayer").AddComponent<SpawnPlayer>();
        foreach (KeyValuePair<string, Object> link in links)
        {
            typeof(SpawnPlayer).GetField(link.Key).SetValue(spawner, link.Value);
        }
        spawner.Globals = globals;
        return spawner;
    }

    // A root with one child per material, each child named as its material and 32 apart on x.
    static void Markers(string root, params string[] materials)
    {
        GameObject parent = new GameObject(root);
        for (int i = 0; i < materials.Length; i++)
        {
            GameObject child = new GameObject(materials[i]);
            child.transform.parent = parent.transform;
            child.transform.position = new Vector3(32 * i, 64, 0);
            child.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = materials[i] };
        }
    }

    static void Music(string name)
    {
        AudioSource song = new GameObject(name).AddComponent<AudioSource>();
        song.Play();
    }
}
