/*
 * Each test rebuilds the level through LevelScene.Load, which empties the prefs and the scene,
 * then seeds Random, adds or moves markers if needed and runs frames so the behaviours' Start,
 * Update and waiting coroutines act. The asserts read the scene's root objects by name, tag and
 * position, and the prefs. Positions compare as exact Vector3 values, so every expected number is
 * a marker's position plus the offset the scripts apply.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene: Entity markers 32 apart on x at y 64 (two skeleton, two
// torchtiled, two bustONEtile, hagtile, thiefprincesspawn, skeleton_bosstiled, treasureNEWone),
// and one HagSpawn child at 0,64.
public class SpawnPlayerTests
{
    // Seeds whose first roll, doorortreasure, makes a treasure (72) or a door (24).
    const int treasureSeed = 0;
    const int doorSeed = 1;

    /// <summary>
    /// Seeds after loading and before any frame, so the rolls the first frame makes follow the
    /// seed.
    /// </summary>
    static SpawnPlayer Level(int seed, params string[] prefs)
    {
        SpawnPlayer spawner = LevelScene.Load("Level1", prefs);
        Random.InitState(seed);
        return spawner;
    }

    /// <summary>
    /// Instantiate leaves copies unparented and appends "(Clone)", so spawned pieces are found here
    /// by exact name.
    /// </summary>
    static GameObject[] Roots(string name) =>
        SceneManager.GetActiveScene().GetRootGameObjects().Where(gameObject => gameObject.name == name).ToArray();

    /// <summary>
    /// Results keep the scene's creation order, not the order of names, which the multi-position
    /// asserts depend on.
    /// </summary>
    static Vector3[] Positions(params string[] names) =>
        SceneManager.GetActiveScene().GetRootGameObjects().Where(gameObject => names.Contains(gameObject.name))
            .Select(gameObject => gameObject.transform.position).ToArray();

    /// <summary>
    /// Made after the load, so it is in the scene where FindGameObjectsWithTag sees it; y 0 makes a
    /// spawned piece's y its offset.
    /// </summary>
    static GameObject Marker(string tag, float x)
    {
        GameObject marker = new GameObject(tag) { tag = tag };
        marker.transform.position = new Vector3(x, 0, 0);
        return marker;
    }

    /// <summary>
    /// Find gives null once the root is destroyed or inactive, so callers take children before the
    /// frame that removes the markers.
    /// </summary>
    static Transform[] Children(string root) => GameObject.Find(root).transform.Cast<Transform>().ToArray();

    [Fact]
    public void Start_TagsTheMarkers()
    {
        Level(treasureSeed);
        // Taken before the frame removes the Entity root; the Transform references still show the
        // tags the frame set.
        Transform[] entity = Children("Entity");
        Transform[] tiles = Children("Floor").Concat(Children("Wall")).ToArray();
        Transform[] hags = Children("HagSpawn");
        Transform[] collisions = Children("Collisions");

        PlayerLoop.RunFrame();

        // In marker order: skeleton becomes Spawn, torchtiled Torch, bustONEtile Statue, hagtile
        // Hag, thiefprincesspawn playerspawn, skeleton_bosstiled Boss and treasureNEWone Treasure.
        Assert.Equal(new[] { "Spawn", "Spawn", "Torch", "Torch", "Statue", "Statue", "Hag", "playerspawn", "Boss", "Treasure" },
            entity.Select(marker => marker.tag));
        Assert.All(tiles, tile => Assert.Equal("Tiled", tile.tag));
        Assert.All(hags, hag => Assert.Equal("Hag", hag.tag));
        Assert.All(collisions, collision => Assert.Equal("Solid", collision.tag));
    }

    [Theory]
    [InlineData(1, "Enemy", "skeleton2", "level1music", 1f, 0f, 1f, 0f, 1f)]
    [InlineData(2, "FrogSpawns", "FrogSpawns2", "frogmusic", .5f, 1f, 0f, 0f, 1f)]
    [InlineData(3, "JellySpawn", "JellySpawn2", "jellymusic", .5f, 1f, 0f, 1f, 1f)]
    [InlineData(4, "Wraith", "Wraith2", "level3music", 1f, 0f, 1f, 1f, 2f)]
    public void EnemySpawn_PlacesTheLevelTypesCreaturesMusicAndBlood(int leveltype, string creature, string variant,
        string clip, float volume, float r, float g, float b, float a)
    {
        SpawnPlayer spawner = Level(treasureSeed, $"leveltype={leveltype}");

        PlayerLoop.RunFrame();

        Assert.Equal(leveltype, spawner.Globals.GetComponent<Globals>().levelloading);
        GameObject[] creatures = Roots(creature + "(Clone)").Concat(Roots(variant + "(Clone)")).ToArray();
        // The skeleton markers sit at 0,64 and 32,64, so each creature lands 8 right and 16 up of
        // one; sorting by x removes any dependence on which prefab went where.
        Assert.Equal(new[] { new Vector3(8, 80, 0), new Vector3(40, 80, 0) },
            creatures.Select(spawned => spawned.transform.position).OrderBy(position => position.x));
        Assert.All(creatures, spawned =>
            Assert.Equal(new Color(r, g, b, a), spawned.GetComponent<Enemy_v2>().blood.GetComponent<SpriteRenderer>().color));
        // levelmusic is the AudioSource LevelScene made before the load; its clip is one of the
        // AudioClips named after SpawnPlayer's fields.
        Assert.Equal(clip, spawner.levelmusic.clip.name);
        Assert.Equal(volume, spawner.levelmusic.volume);
    }

    [Fact]
    public void EnemySpawn_PlacesCultistsOnMainWhateverTheLevelType()
    {
        LevelScene.Load("Main", "leveltype=2");

        PlayerLoop.RunFrame();

        Assert.Equal(new[] { new Vector3(8, 80, 0), new Vector3(40, 80, 0) }, Positions("Cultist(Clone)"));
        Assert.Empty(Roots("FrogSpawns(Clone)").Concat(Roots("FrogSpawns2(Clone)")));
    }

    [Fact]
    public void EnemySpawn_WithNoLevelTypeSpawnsNoCreature()
    {
        SpawnPlayer spawner = Level(treasureSeed);

        PlayerLoop.RunFrame();

        string[] creatures = { "Enemy", "skeleton2", "FrogSpawns", "FrogSpawns2", "JellySpawn", "JellySpawn2", "Wraith", "Wraith2", "Cultist" };
        Assert.Empty(Positions(creatures.Select(creature => creature + "(Clone)").ToArray()));
        // With leveltype unset PlayerPrefs gives 0, and the music source gets no clip.
        Assert.Null(spawner.levelmusic.clip);
    }

    [Theory]
    [InlineData(1, "emerald", 1, "Boss")]
    [InlineData(2, "ruby", 2, "Boss2")]
    [InlineData(3, "sapphire", 3, "Jellyboss")]
    [InlineData(4, "treasure", 4, "Wrathboss")]
    [InlineData(5, "wine", 1, "Boss")]
    [InlineData(6, "Opal", 2, "Boss2")]
    public void TreasureSpawn_PlacesPedestalLootAndTheLevelTypesBoss(int treasuretype, string skin, int leveltype, string boss)
    {
        // Rows 5 and 6 pair the extra treasure types with level types 1 and 2, so the boss follows
        // leveltype while the skin follows treasuretype.
        Level(treasureSeed, $"treasuretype={treasuretype}", $"leveltype={leveltype}");
        new GameObject("Treasure_tile");
        new GameObject("BossSpawn");

        PlayerLoop.RunFrame();

        GameObject pedistal = Roots("pedistal(Clone)").Single();
        // The treasure marker is the tenth Entity child, at 288,64: the pedestal lands 7.5 right
        // and 12 up, the loot, a child of the pedestal, 8 right and 24 up, and the boss, from the
        // marker at 256,64, 8 right and 16 up.
        Assert.Equal(new Vector3(295.5f, 76, 0), pedistal.transform.position);
        Assert.Equal(-77, pedistal.GetComponent<SpriteRenderer>().sortingOrder);
        Transform loot = pedistal.transform.Cast<Transform>().Single();
        Assert.Equal("Treasure(Clone)", loot.gameObject.name);
        Assert.Equal(new Vector3(296, 88, 0), loot.position);
        Assert.Equal(-89, loot.GetComponent<SpriteRenderer>().sortingOrder);
        // Collision tiles are tagged Solid too but carry a MeshRenderer, so exactly one Solid
        // object with a SpriteRenderer must exist, and its sprite name holds the skin.
        GameObject sprite = GameObject.FindGameObjectsWithTag("Solid").Single(solid => solid.GetComponent<SpriteRenderer>() != null);
        Assert.Contains(skin, sprite.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { new Vector3(264, 80, 0) }, Positions(boss + "(Clone)"));
        Assert.Null(GameObject.Find("Treasure_tile"));
        Assert.Null(GameObject.Find("BossSpawn"));
    }

    [Fact]
    public void TreasureSpawn_WithATreasureTypeOutsideOneToSixKeepsThePrefabsSprite()
    {
        Level(treasureSeed, "treasuretype=7");

        PlayerLoop.RunFrame();

        // LevelScene's own treasuresprite was made before the load and is not in the scene, so
        // Find reaches the copy inside the spawned treasure.
        Assert.Null(GameObject.Find("treasuresprite").GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void DoorSpawn_OnALowRollPlacesADoorAndNoTreasureOrBoss()
    {
        Level(doorSeed, "leveltype=1");
        // The last Entity child is the treasureNEWone marker at 288,64; the door roll retags it
        // Door, and the door lands 8 right and 8 up of it.
        Transform treasureMarker = Children("Entity").Last();
        new GameObject("Treasure_tile");
        new GameObject("BossSpawn");

        PlayerLoop.RunFrame();

        Assert.Equal("Door", treasureMarker.tag);
        Assert.Equal(new[] { new Vector3(296, 72, 0) }, Positions("Door(Clone)"));
        Assert.Empty(Positions("pedistal(Clone)", "Boss(Clone)"));
        Assert.Null(GameObject.Find("Treasure_tile"));
        Assert.NotNull(GameObject.Find("BossSpawn"));
    }

    [Fact]
    public void HagTorchAndStatueSpawn_PlaceTheirPiecesOnTheMarkers()
    {
        // This seed's torch rolls are 16 and 35, its statue rolls 26 and 81.
        SpawnPlayer spawner = Level(8);
        // The sixth Entity child is the second bustONEtile; moving it from 160,64 to 160,96 shows
        // the statue following the marker's y, 8 up, with order -108 against -76 for the one at y
        // 72.
        Children("Entity")[5].position = new Vector3(160, 96, 0);

        PlayerLoop.RunFrame();

        // The hagtile marker at 192,64 comes first in scene order, then the HagSpawn child at
        // 0,64; each hag lands 8 right and 24 up.
        Assert.Equal(new[] { new Vector3(200, 88, 0), new Vector3(8, 88, 0) }, Positions("Hag(Clone)"));
        Assert.Null(GameObject.Find("HagSpawn"));
        Assert.Equal(new[] { new Vector3(72, 72, 0), new Vector3(104, 72, 0) }, Positions("Torch(Clone)"));
        GameObject[] statues = Roots("bustone(Clone)");
        Assert.Equal(new[] { new Vector3(136, 72, 0), new Vector3(168, 104, 0) }, statues.Select(statue => statue.transform.position));
        Assert.Equal(new[] { -76, -108 }, statues.Select(statue => statue.GetComponent<SpriteRenderer>().sortingOrder));
        // Torches come before statues here: rolls 16, 35 and 26 give x scale -1, and 81 leaves 1.
        Assert.Equal(new[] { -1f, -1f, -1f, 1f }, Roots("Torch(Clone)").Concat(statues).Select(piece => piece.transform.localScale.x));
        // The flips land on the copies; the linked prefabs keep scale 1.
        Assert.All(new[] { spawner.Torch, spawner.bustone }, prefab => Assert.Equal(new Vector3(1, 1, 1), prefab.transform.localScale));
    }

    [Fact]
    public void ItemLevel_SpawnsOneItemThePlayerLacks()
    {
        LevelScene.Load("itemlevel", "allitems=0");
        Random.InitState(treasureSeed);

        PlayerLoop.RunFrame();

        string[] items = { "dagger(item)", "cloak", "crititem", "handitem", "heartitem" };
        // Only "(Clone)" is stripped, since the dagger's own name holds a parenthesis.
        Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), root => items.Contains(root.name.Replace("(Clone)", "")));
    }

    [Fact]
    public void ItemLevel_RollsAgainPastAnOwnedItem()
    {
        // This seed's first item roll is 3, the owned crititem.
        LevelScene.Load("itemlevel", "allitems=0", "daggeritem=1", "cloakitem=1", "crititem=1", "handitem=1");
        Random.InitState(treasureSeed);

        PlayerLoop.RunFrame();

        // The roll of the owned crititem is passed over, and the one unowned item is spawned
        // instead.
        Assert.Single(Roots("heartitem(Clone)"));
        Assert.Empty(Roots("crititem(Clone)"));
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 0)]
    public void ItemLevel_GivesCoinsOnlyWhenAllItemsIsOne(int allitems, int coins)
    {
        LevelScene.Load("itemlevel", $"allitems={allitems}");

        PlayerLoop.RunFrame();

        Assert.Equal(coins, Roots("coinsboss(Clone)").Length);
    }

    [Theory]
    [InlineData(1, "floor")]
    [InlineData(2, "frog")]
    [InlineData(3, "jelly")]
    [InlineData(4, "wraithmat")]
    public void MaterialAssignment_GivesTheFirstFloorTileTheLevelTypesMaterial(int leveltype, string material)
    {
        Level(treasureSeed, $"leveltype={leveltype}");

        PlayerLoop.RunFrame();

        // Only the first Floor child changes; the second keeps the floor material LevelScene gave
        // it, so level type 1 shows floor twice.
        Assert.Equal(new[] { material, "floor" }, Children("Floor").Select(tile => tile.GetComponent<MeshRenderer>().sharedMaterial.name));
    }

    [Fact]
    public void PlayerSpawn_PlacesPlayerAndCameraAndRemovesTheMarkers()
    {
        Level(treasureSeed);

        PlayerLoop.RunFrame();

        // The playerspawn marker is the eighth Entity child, at 224,64: the player lands 8 right
        // and 16 up, and the camera at the same x and y with z -2000.
        Assert.Equal(new[] { new Vector3(232, 80, 0) }, Positions("Player(Clone)"));
        Assert.Equal(new[] { new Vector3(232, 80, -2000) }, Positions("Main Camera(Clone)"));
        Assert.Null(GameObject.Find("Entity"));
    }

    [Fact]
    public void Start_CopiesTheLevelMusicAndCleansTheScene()
    {
        Level(treasureSeed, "leveltype=2");
        // Set to red first, so the frame's reset to white is visible.
        RenderSettings.ambientLight = Color.red;

        PlayerLoop.RunFrame();

        Assert.Equal(Color.white, RenderSettings.ambientLight);
        AudioSource music = Roots("level1songsource(Clone)").Single().GetComponent<AudioSource>();
        Assert.Equal("frogmusic", music.clip.name);
        Assert.Equal(.5f, music.volume);
        Assert.Null(GameObject.Find("tileSheet"));
    }

    [Fact]
    public void Start_MakesNoSecondMusicCopy()
    {
        Level(treasureSeed, "leveltype=2");
        new GameObject("level1songsource(Clone)").AddComponent<AudioSource>();

        PlayerLoop.RunFrame();

        Assert.Null(Roots("level1songsource(Clone)").Single().GetComponent<AudioSource>().clip);
    }

    /// <summary>
    /// Sets the toggle, the camera prefab's overlay and its two effect children to one state; the
    /// frame copies that prefab into the scene as Main Camera(Clone), so AssertLighting on the copy
    /// shows whether the frame changed the state.
    /// </summary>
    static void SetLighting(SpawnPlayer spawner, bool on)
    {
        GameObject.Find("Lighting_option").GetComponent<Toggle>().isOn = on;
        spawner.playercamera.GetComponent<ScreenOverlay>().enabled = on;
        foreach (Transform child in spawner.playercamera.transform) child.gameObject.SetActive(on);
    }

    static void AssertLighting(bool on)
    {
        GameObject camera = GameObject.Find("Main Camera(Clone)");
        Assert.Equal(on, GameObject.Find("Lighting_option").GetComponent<Toggle>().isOn);
        Assert.Equal(on, camera.GetComponent<ScreenOverlay>().enabled);
        Assert.All(camera.transform.Cast<Transform>(), child => Assert.Equal(on, child.gameObject.activeSelf));
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void Start_SwitchesTheLightingOption(int lightingeffect, bool on)
    {
        // Starts from the opposite state, so a pass means the frame switched it.
        SetLighting(Level(treasureSeed, $"lightingeffect={lightingeffect}"), !on);

        PlayerLoop.RunFrame();

        AssertLighting(on);
    }

    [Fact]
    public void Start_WithAnotherLightingValueLeavesTheSceneAsItIs()
    {
        SetLighting(Level(treasureSeed, "lightingeffect=2"), false);

        PlayerLoop.RunFrame();

        AssertLighting(false);
    }

    [Fact]
    public void Start_PrintsAndClearsTheSameLevelFlag()
    {
        Level(treasureSeed, "samelevel=1");
        var output = new StringWriter();
        // Restored in finally so a throwing frame doesn't leave later tests writing into this
        // buffer.
        TextWriter console = System.Console.Out;
        System.Console.SetOut(output);

        try
        {
            PlayerLoop.RunFrame();
        }
        finally
        {
            System.Console.SetOut(console);
        }

        Assert.Contains("samelevel", output.ToString().Split(System.Environment.NewLine));
        Assert.Equal(0, PlayerPrefs.GetInt("samelevel"));
    }

    [Fact]
    public void Update_FadesTheMusicOnMain()
    {
        LevelScene.Load("Main");

        PlayerLoop.RunFrame();

        // One frame lowers TitleSong from 1 to .99 and the carried-over copy from 1 to .995;
        // floats compare to four decimals.
        Assert.Equal(.99f, GameObject.Find("TitleSong").GetComponent<AudioSource>().volume, 4);
        Assert.Equal(.995f, Roots("level1songsource(Clone)").Single().GetComponent<AudioSource>().volume, 4);
    }

    [Fact]
    public void Update_DestroysEachSourceOnceSilent()
    {
        LevelScene.Load("Main");

        for (int frame = 0; frame < 150; frame++) PlayerLoop.RunFrame();
        // TitleSong loses .01 a frame and is gone within 150 frames, while the copy, losing .005,
        // still holds about .25.
        Assert.Null(GameObject.Find("TitleSong"));
        Assert.NotNull(GameObject.Find("level1songsource(Clone)"));

        for (int frame = 0; frame < 100; frame++) PlayerLoop.RunFrame();
        Assert.Null(GameObject.Find("level1songsource(Clone)"));
    }

    [Fact]
    public void Spawnning_RunsTheSpawnersAgainAfterTheWait()
    {
        SpawnPlayer spawner = Level(treasureSeed, "leveltype=2");
        // The first frame runs the normal spawning; the markers come after it, so only the direct
        // spawnning call can put pieces on them.
        PlayerLoop.RunFrame();
        Marker("Spawn", 500);
        Marker("Treasure", 600);
        Marker("playerspawn", 700);
        Marker("frogspawn", 800).transform.parent = new GameObject("FrogSpawn").transform;

        spawner.spawnning();
        PlayerLoop.RunFrame();
        PlayerLoop.RunFrame();

        // First-frame frogs sit elsewhere, so only x 508 is kept: 8 right and 16 up of the Spawn
        // marker at 500,0. The pedestal, frog and player land 7.5,12 and 8,16 off their markers,
        // read with Last as the newest copies.
        Assert.Equal(new[] { new Vector3(508, 16, 0) }, Positions("FrogSpawns(Clone)", "FrogSpawns2(Clone)").Where(position => position.x == 508));
        Assert.Equal(new Vector3(607.5f, 12, 0), Positions("pedistal(Clone)").Last());
        Assert.Equal(new Vector3(808, 16, 0), Positions("FrogSpawns(Clone)").Last());
        Assert.Null(GameObject.Find("FrogSpawn"));
        Assert.Equal(new Vector3(708, 16, 0), Positions("Player(Clone)").Last());
    }

    [Fact]
    public void NewEnemySpawn_PlacesANewSkeletonOnEachSpawnMarker()
    {
        SpawnPlayer spawner = Level(treasureSeed);
        PlayerLoop.RunFrame();
        Marker("Spawn", 500);

        // No frame follows, so the skeleton, 8 right and 16 up of the marker, is placed within the
        // call itself.
        spawner.newenemyspawn();

        Assert.Equal(new[] { new Vector3(508, 16, 0) }, Positions("newskeleton(Clone)"));
    }
}
