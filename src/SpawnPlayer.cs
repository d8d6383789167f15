/*
 * Builds a level from map placeholder objects: Start first tags marker objects by their material
 * name or their parent, then each spawn method finds one tag and instantiates a prefab offset from
 * every marker, then the placeholder parents are destroyed. The order of calls in Start matters.
 * EnemySpawn copies the level type from PlayerPrefs "leveltype" into Globals.levelloading, which
 * BossSpawn and materialassignment then read. TreasureSpawn reskins the Treasuresprites objects
 * before treasuretosolidtag retags them. PlayerSpawn removes the Entity parent after the
 * tag-driven spawns. Several methods share and overwrite the spawns array. Update fades out and
 * destroys the title and level songs while the Main scene is loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpawnPlayer : MonoBehaviour {

	public float tileDimension;

    public GameObject Player;

    /// <summary>
    /// Level type 1 enemies: EnemySpawn uses skeleton2 for about a quarter of Spawn markers and
    /// Enemy for the rest.
    /// </summary>
    public GameObject Enemy;
    public GameObject skeleton2;
    public GameObject Cultist;

    public GameObject Treasure;

    /// <summary>
    /// Level type 2 enemies. FrogSpawns is also the only prefab FrogSpawn places at frogspawn
    /// markers.
    /// </summary>
    public GameObject FrogSpawns;
    public GameObject FrogSpawns2;

    /// <summary>
    /// Level type 3 enemies, split between the two prefabs the same way as the skeletons.
    /// </summary>
    public GameObject JellySpawn;
    public GameObject JellySpawn2;

    /// <summary>
    /// Placed by newenemyspawn at every Spawn marker, independent of the level type.
    /// </summary>
    public GameObject newskeleton;

    /// <summary>
    /// Level type 4 enemies, split between the two prefabs the same way as the skeletons.
    /// </summary>
    public GameObject Wraith;
    public GameObject Wraith2;

    /// <summary>
    /// Scratch array shared by the spawn methods; each overwrites it with its own tag search.
    /// TreasureSpawn, DoorSpawn and treasuretosolidtag declare a local of the same name instead.
    /// </summary>
    public GameObject[] spawns;

    public GameObject playercamera;

    public GameObject Globals;

    public GameObject Hag;

    /// <summary>
    /// Indexed by Globals.levelloading in BossSpawn: 1 Boss, 2 Boss2, 3 Jellyboss, 4 Wrathboss.
    /// </summary>
    public GameObject Boss;
    public GameObject Boss2;
    public GameObject Jellyboss;
    public GameObject Wrathboss;


    public GameObject Door;

    public GameObject pedistal;
    public GameObject Torch;
    public GameObject bustone;

    /// <summary>
    /// frog, jelly and wraithmat replace the floor material for level types 2, 3 and 4 in
    /// materialassignment.
    /// </summary>
    public Material frog;
    public Material jelly;
    public Material skeletonmat;
    public Material wraithmat;

    public Material Hagmat;
    public Material playermat;

    public bool newenemyspawns;

    /// <summary>
    /// EnemySpawn sets clip and volume on this referenced source before Start clones it, so the
    /// clone carries the level's clip.
    /// </summary>
    public AudioSource levelmusic;

    public AudioClip level1music;
    public AudioClip level3music;
    public AudioClip frogmusic;
    public AudioClip jellymusic;

    public AudioClip itemlevelclip;
    public AudioClip deathsound;

    public AudioSource hagbossmusicintro;
    public AudioClip hagbossmusic;

    public AudioClip win;

    /// <summary>
    /// Rolled once per level in 0..99. Values above 30 (31..99, 69 of 100) turn every treasure
    /// marker into Treasure, and 0..30 (31 of 100) turn them all into Door.
    /// </summary>
    public int doorortreasure;

	// Use this for initialization
	void Start () {
        // Must be rolled before entitytagging, which reads it to tag the treasure markers.
        doorortreasure = Random.Range(0, 100);
        RenderSettings.ambientLight = Color.white;
      
            // Tagging comes first because every spawn method below finds its markers by tag.
            entitytagging();
          
            tiledtagging();
            hagtagging();
        // Besides spawning enemies, this loads Globals.levelloading, which BossSpawn and
        // materialassignment later branch on.
        EnemySpawn();
        // The samelevel flag is reset to 0 here so it is acted on once only.
        if (PlayerPrefs.GetInt("samelevel") == 1)
        {
            print("samelevel");
            Globals.GetComponent<Globals>().levelloading = Globals.GetComponent<Globals>().levelloading;
            PlayerPrefs.SetInt("samelevel", 0);
        }
        // TreasureSpawn reskins every Treasuresprites object, then treasuretosolidtag retags them
        // Solid. Swapping the two would leave the reskin searches with nothing to find.
        TreasureSpawn();
            treasuretosolidtag();
            HagSpawn();
            DoorSpawn();
            // BossSpawn spawns only when a Treasure(Clone) object exists, so it has to follow
            // TreasureSpawn.
            BossSpawn();
            torchspawn();
            statuespawn();
            itemlevel();
            materialassignment();
     
       
        
        // PlayerSpawn destroys the Entity parent that holds the markers, so it runs after the
        // other tag-driven spawns.
        PlayerSpawn();
      
        
        // Expects a Collisions object in the scene; Find returns null without it and the loop
        // cannot run.
        collisiontagging();
        
        // Outside the Main scene, a new song source is cloned only when no level1songsource(Clone)
        // is already present.
        if (Application.loadedLevelName != ("Main") && !GameObject.Find("level1songsource(Clone)")) { Instantiate(levelmusic); }
       
        Destroy(GameObject.Find("tileSheet"));

        // A missing lightingeffect key reads as 0, so the overlay and camera children start
        // enabled. Values other than 0 and 1 leave them as they are. Both branches expect objects
        // named Lighting_option and Main Camera(Clone).
        if (PlayerPrefs.GetInt("lightingeffect") == 0)
        {
            GameObject.Find("Lighting_option").GetComponent<Toggle>().isOn = true;
            GameObject.Find("Main Camera(Clone)").GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().enabled = true;
            foreach (Transform child in GameObject.Find("Main Camera(Clone)").gameObject.transform)
            {
                child.gameObject.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("lightingeffect") == 1)
        {
            GameObject.Find("Lighting_option").GetComponent<Toggle>().isOn = false;
            GameObject.Find("Main Camera(Clone)").GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().enabled = false;
            foreach (Transform child in GameObject.Find("Main Camera(Clone)").gameObject.transform)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs every frame, but acts only in the Main scene, where it fades the songs out.
    /// </summary>
    void Update()
    {
        if (Application.loadedLevelName == "Main")
        {
            if (GameObject.Find("TitleSong") && GameObject.Find("TitleSong").GetComponent<AudioSource>().isPlaying)
            {
                // Drops 0.01 per frame, so a full-volume title song reaches 0 in about 100 frames.
                GameObject.Find("TitleSong").GetComponent<AudioSource>().volume = GameObject.Find("TitleSong").GetComponent<AudioSource>().volume - (.01f);
            }
            // AudioSource volume is clamped to 0..1, so a step that overshoots below 0 still lands
            // on exactly 0 and this test is reached.
            if (GameObject.Find("TitleSong") && GameObject.Find("TitleSong").GetComponent<AudioSource>().volume == 0f) { Destroy(GameObject.Find("TitleSong")); }
            if (GameObject.Find("level1songsource(Clone)") && GameObject.Find("level1songsource(Clone)").GetComponent<AudioSource>().isPlaying)
            {
                // Fades at half the title song's rate, 0.005 per frame, taking about 200 frames
                // from volume 1.
                GameObject.Find("level1songsource(Clone)").GetComponent<AudioSource>().volume = GameObject.Find("level1songsource(Clone)").GetComponent<AudioSource>().volume - (.005f);
            }
            if (GameObject.Find("level1songsource(Clone)") && GameObject.Find("level1songsource(Clone)").GetComponent<AudioSource>().volume == 0f) { Destroy(GameObject.Find("level1songsource(Clone)")); }
        }
    }


    /// <summary>
    /// Starts the coroutine by its string name, so renaming waitonesecond breaks this call
    /// silently.
    /// </summary>
    public void spawnning()
    {
        StartCoroutine("waitonesecond");
        print("courotine");
    }

    /// <summary>
    /// Waits 0.01 s, then runs enemy, treasure, frog and player spawning again from whatever
    /// markers are tagged at that point. FrogSpawn finds markers tagged frogspawn, which
    /// frogtagging assigns.
    /// </summary>
    IEnumerator waitonesecond()
    {
        yield return new WaitForSeconds(.01f);
        EnemySpawn();
        TreasureSpawn();
        FrogSpawn();
        PlayerSpawn();
        print("ienumeratir");
    }


    /// <summary>
    /// Only in the itemlevel scene. With allitems 0 it rolls 1..5 (the upper bound of Random.Range
    /// for ints is exclusive). If the rolled item's flag is 0 it spawns that item; otherwise it
    /// calls itself to roll again. Example: a roll of 3 with crititem set to 1 recurses, and
    /// recursion continues until a roll hits an item whose flag is 0. Since itemrandom is fixed
    /// within one call, at most one of the five blocks acts. With allitems 1 it spawns coinsboss
    /// instead; any other value spawns nothing.
    /// </summary>
    void itemlevel() {
        if (SceneManager.GetActiveScene().name == "itemlevel")
        {
            if (PlayerPrefs.GetInt("allitems") == 0)
            {
                int itemrandom = Random.Range(1, 6);
                if (itemrandom == 1 && PlayerPrefs.GetInt("daggeritem") == 0)
                {
                    GameObject itemspawner = Resources.Load("ItemGameobjects/dagger(item)") as GameObject;
                    Instantiate(itemspawner);
                }
                else if (itemrandom == 1)
                {
                    itemlevel();
                }
                if (itemrandom == 2 && PlayerPrefs.GetInt("cloakitem") == 0)
                {
                    GameObject itemspawner = Resources.Load("ItemGameobjects/cloak") as GameObject;
                    Instantiate(itemspawner);
                }
                else if (itemrandom == 2)
                {
                    itemlevel();
                }
                if (itemrandom == 3 && PlayerPrefs.GetInt("crititem") == 0)
                {
                    GameObject itemspawner = Resources.Load("ItemGameobjects/crititem") as GameObject;
                    Instantiate(itemspawner);
                }
                else if (itemrandom == 3)
                {
                    itemlevel();
                }
                if (itemrandom == 4 && PlayerPrefs.GetInt("handitem") == 0)
                {
                    GameObject itemspawner = Resources.Load("ItemGameobjects/handitem") as GameObject;
                    Instantiate(itemspawner);
                }
                else if (itemrandom == 4)
                {
                    itemlevel();
                }
                if (itemrandom == 5 && PlayerPrefs.GetInt("heartitem") == 0)
                {
                    GameObject itemspawner = Resources.Load("ItemGameobjects/heartitem") as GameObject;
                    Instantiate(itemspawner);
                }
                else if (itemrandom == 5)
                {
                    itemlevel();
                }
            }
            else if (PlayerPrefs.GetInt("allitems") == 1)
            {
                GameObject itemspawner = Resources.Load("ItemGameobjects/coinsboss") as GameObject;
                Instantiate(itemspawner);
            }
        }
        
    }

    /// <summary>
    /// Marks each direct child of Collisions as Solid.
    /// </summary>
    void collisiontagging() {

		foreach (Transform child in GameObject.Find ("Collisions").transform) {

			child.gameObject.tag = "Solid";
		}
	}
	/// <summary>
	/// Floor and Wall are each optional; their direct children are tagged Tiled when the parent
	/// exists.
	/// </summary>
	void tiledtagging() {




        if (GameObject.Find("Floor"))
        {

            foreach (Transform child in GameObject.Find("Floor").transform)
            {

                child.gameObject.tag = "Tiled";
            }
        }
        if (GameObject.Find("Wall"))
        {
            foreach (Transform child in GameObject.Find("Wall").transform)
            {

                child.gameObject.tag = "Tiled";
            }
        }
       

    }

    /// <summary>
    /// Classifies each direct child of Entity by the material on the first MeshRenderer in its
    /// hierarchy. Reading .material returns an instance whose name ends in " (Instance)", which is
    /// why the comparisons include that suffix. The checks are separate ifs, but the names differ,
    /// so at most one matches. A child matching none keeps its tag. A child with no MeshRenderer
    /// makes the lookup null.
    /// </summary>
    void entitytagging()
    {



        foreach (Transform child in GameObject.Find("Entity").transform)
        {
          

                if (child.GetComponentInChildren<MeshRenderer>().material.name == "skeleton (Instance)")
                {

                    child.tag = "Spawn";
                }
                 if (child.GetComponentInChildren<MeshRenderer>().material.name == "torchtiled (Instance)")
                {

                    child.tag = "Torch";
                }
                 if (child.GetComponentInChildren<MeshRenderer>().material.name == "bustONEtile (Instance)")
                {

                    child.tag = "Statue";
                }
                 if (child.GetComponentInChildren<MeshRenderer>().material.name == "hagtile (Instance)")
                {

                    child.tag = "Hag";
                }
                if (child.GetComponentInChildren<MeshRenderer>().material.name == "thiefprincesspawn (Instance)")
                {

                    child.tag = "playerspawn";
                }
                if (child.GetComponentInChildren<MeshRenderer>().material.name == "skeleton_bosstiled (Instance)")
                {

                    child.tag = "Boss";
                }
                if (child.GetComponentInChildren<MeshRenderer>().material.name == "treasureNEWone (Instance)")
                {

                // Uses the single doorortreasure roll from Start, so every treasure marker in the
                // level becomes the same kind.
                if (doorortreasure > 30)
                {
                    child.gameObject.tag = "Treasure";
                }
                else if (doorortreasure <= 30)
                {
                    child.gameObject.tag = "Door";
                }
                print("meowmeow");

            }
               





        }


    }

    /// <summary>
    /// Rolls its own coin, separate from doorortreasure: Random.Range(0,100) &gt; 50 holds for
    /// 51..99 (49 values) and tags every Treasure_tile child Treasure; 0..50 (51 values) tags them
    /// all Door.
    /// </summary>
    void treasuretagging()
    {
        if (GameObject.Find("Treasure_tile"))
        {
            if (Random.Range(0, 100) > 50)
            {
                foreach (Transform child in GameObject.Find("Treasure_tile").transform)
                {
                    child.gameObject.tag = "Treasure";
                }
            }
            else
            {
                foreach (Transform child in GameObject.Find("Treasure_tile").transform)
                {
                    child.gameObject.tag = "Door";
                }
            }

        }

    }
    /// <summary>
    /// Tags the children of a PlayerSpawn parent playerspawn, the tag PlayerSpawn searches for. It
    /// does nothing when that parent is absent.
    /// </summary>
    void playertagging()
    {
        if (GameObject.Find("PlayerSpawn"))
        {
            foreach (Transform child in GameObject.Find("PlayerSpawn").transform)
            {
                child.gameObject.tag = "playerspawn";
            }
        }
    }

    /// <summary>
    /// Tags the children of BossSpawn as Boss, the tag BossSpawn searches for.
    /// </summary>
    void bosstagging()
    {
        if (GameObject.Find("BossSpawn"))
        {
            foreach (Transform child in GameObject.Find("BossSpawn").transform)
            {
             
                child.gameObject.tag = "Boss";
            }
            print("meowmeow");
        }
    }

    /// <summary>
    /// Produces the frogspawn tag that FrogSpawn looks for.
    /// </summary>
    void frogtagging()
    {
        if (GameObject.Find("FrogSpawn"))
        {
            foreach (Transform child in GameObject.Find("FrogSpawn").transform)
            {
             
                child.gameObject.tag = "frogspawn";
            }
        }
    }

    /// <summary>
    /// Tags the children of HagSpawn as Hag, so HagSpawn also places hags there in addition to
    /// Entity children tagged Hag.
    /// </summary>
    void hagtagging()
    {
        if (GameObject.Find("HagSpawn"))
        {
            foreach (Transform child in GameObject.Find("HagSpawn").transform)
            {
                
                child.gameObject.tag = "Hag";
            }
        }
    }

   /// <summary>
   /// Spawns bosses only once a Treasure(Clone) object exists. Each Boss marker gets one prefab
   /// chosen by levelloading, offset by (+8, +16). A levelloading outside 1..4 spawns none. The
   /// BossSpawn parent is destroyed only inside this branch.
   /// </summary>
   public void BossSpawn()
    {


		spawns = GameObject.FindGameObjectsWithTag("Boss");

		if (GameObject.Find("Treasure(Clone)"))
        {



            foreach (GameObject child in spawns)
            {
                if (Globals.GetComponent<Globals>().levelloading == 1)
                {
                    Instantiate(Boss, (new Vector3(child.transform.position.x + 8, child.transform.position.y+16 , child.transform.position.z)), child.transform.rotation);
                }else if (Globals.GetComponent<Globals>().levelloading == 2)
                {
                    Instantiate(Boss2, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);
                }
                else if (Globals.GetComponent<Globals>().levelloading == 3)
                {
                    Instantiate(Jellyboss, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);
                }
                else if (Globals.GetComponent<Globals>().levelloading == 4)
                {
                    Instantiate(Wrathboss, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);
                }
            }

            Destroy(GameObject.Find("BossSpawn"));
        }
    }
    /// <summary>
    /// Hags sit higher above their markers, at (+8, +24), than the (+8, +16) used for enemies. The
    /// HagSpawn parent is destroyed whether or not any hag was placed.
    /// </summary>
    public void HagSpawn() {

        spawns = GameObject.FindGameObjectsWithTag("Hag");

        foreach (GameObject child in spawns)
        {

            Instantiate(Hag, (new Vector3(child.transform.position.x +8 , child.transform.position.y + 24, child.transform.position.z)), child.transform.rotation);
        }
        Destroy(GameObject.Find("HagSpawn"));
    }
        /// <summary>
        /// Each playerspawn marker produces its own player and camera, so several markers mean
        /// several of each.
        /// </summary>
        public void PlayerSpawn()
    {
        spawns = GameObject.FindGameObjectsWithTag("playerspawn");
        foreach (GameObject child in spawns)
        {

            Instantiate(Player, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);
            // Same x and y as the player, but 2000 units back on z so the camera sits in front of
            // the scene.
            Instantiate(playercamera, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z - 2000)), child.transform.rotation);
        }

        if (GameObject.Find("Entity"))
        {
            Destroy(GameObject.Find("Entity"));
        }
    }


    /// <summary>
    /// Places newskeleton at every Spawn marker, with the same (+8, +16) offset EnemySpawn uses.
    /// </summary>
    public void newenemyspawn()
    {
        spawns = GameObject.FindGameObjectsWithTag("Spawn");
        foreach (GameObject child in spawns)
        {

            Instantiate(newskeleton, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);
        }
    }
    /// <summary>
    /// After half a second, reloads levelloading from the leveltype preference.
    /// </summary>
    IEnumerator bugfixmain() {
        yield return new WaitForSeconds(.5f);
        Globals.GetComponent<Globals>().levelloading = PlayerPrefs.GetInt("leveltype");
    }

    /// <summary>
    /// Torches use a (+8, +8) offset. 50 &gt; Random.Range(0,100) holds for 0..49, so each torch
    /// has a 50 in 100 chance of being flipped.
    /// </summary>
    public void torchspawn()
    {
        spawns = GameObject.FindGameObjectsWithTag("Torch");
        foreach (GameObject child in spawns)
        {
            GameObject torch = Instantiate(Torch, (new Vector3(child.transform.position.x + 8, child.transform.position.y +8, child.transform.position.z)), child.transform.rotation);
            if (50 > Random.Range(0, 100))
            {

                // The flip is set on the clone, so the Torch reference keeps its scale and each
                // torch rolls its own.
                torch.transform.localScale = new Vector3(-1, 1, 1);
            }
        }
    }

    public void statuespawn()
    {
        spawns = GameObject.FindGameObjectsWithTag("Statue");
        foreach (GameObject child in spawns)
        {
            // Statues use the same (+8, +8) offset as torches.
            GameObject statue = Instantiate(bustone, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 8, child.transform.position.z)), child.transform.rotation);
            // The order is computed from each statue's own y, so lower statues draw in front.
            statue.GetComponent<SpriteRenderer>().sortingOrder = -(int)statue.transform.position.y-4;
            
            if (50 > Random.Range(0, 100))
            {

                // As with torches, the flip is set on the clone, not on the reference.
                statue.transform.localScale = new Vector3(-1, 1, 1);
            }
        }
    }

    /// <summary>
    /// PlayerPrefs returns 0 for a missing leveltype, which matches no branch, so outside Main no
    /// enemies spawn in that case.
    /// </summary>
    public void EnemySpawn() {

        Globals.GetComponent<Globals>().levelloading = PlayerPrefs.GetInt("leveltype");

        spawns = GameObject.FindGameObjectsWithTag("Spawn");

        foreach (GameObject child in spawns)
        {
            // In the Main scene every Spawn marker gets a Cultist, whatever the level type.
            if (Application.loadedLevelName == "Main")
            {
                Instantiate(Cultist, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);

            }
            else if (Globals.GetComponent<Globals>().levelloading == 1)
            {
                
                // Set on every loop pass to the same value; it only matters because Start clones
                // levelmusic afterwards.
                levelmusic.clip = level1music;
                levelmusic.volume = 1;


                // The blood colour is changed on the referenced prefab objects before
                // instantiating, so every clone made afterwards carries it.
                Enemy.GetComponent<Enemy_v2>().blood.GetComponent<SpriteRenderer>().color = Color.green;
                skeleton2.GetComponent<Enemy_v2>().blood.GetComponent<SpriteRenderer>().color = Color.green;

                print("materialskelteon");
                // Random.Range(0,100) < 25 holds for 0..24, so each marker has a 25 in 100 chance
                // of the second variant.
                if (Random.Range(0, 100) < 25)
                {
                    Instantiate(skeleton2, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);

                }
                else
                {
                    Instantiate(Enemy, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);
                }
            }else if (Globals.GetComponent<Globals>().levelloading == 2)
            {
                levelmusic.clip = frogmusic;
                levelmusic.volume = .5f;
                FrogSpawns.GetComponent<Enemy_v2>().blood.GetComponent<SpriteRenderer>().color = Color.red;
                FrogSpawns2.GetComponent<Enemy_v2>().blood.GetComponent<SpriteRenderer>().color = Color.red;
                if (Random.Range(0, 100) < 25)
                {
                    Instantiate(FrogSpawns2, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);

                }
                else
                {
            Instantiate(FrogSpawns, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);
                }
                print("frog");
            }
            else if (Globals.GetComponent<Globals>().levelloading == 3)
            {
                levelmusic.clip = jellymusic;
                levelmusic.volume = .5f;

                JellySpawn.GetComponent<Enemy_v2>().blood.GetComponent<SpriteRenderer>().color = Color.magenta;
                JellySpawn2.GetComponent<Enemy_v2>().blood.GetComponent<SpriteRenderer>().color = Color.magenta;

                if (Random.Range(0, 100) < 25)
                {
                    Instantiate(JellySpawn2, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);

                }
                else {
                    Instantiate(JellySpawn, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);
                }

            }
            else if (Globals.GetComponent<Globals>().levelloading == 4)
            {
                levelmusic.clip = level3music;
                levelmusic.volume = 1;
                // Color addition is componentwise: blue plus green gives r 0, g 1, b 1 (cyan) with
                // alpha summed to 2.
                Wraith.GetComponent<Enemy_v2>().blood.GetComponent<SpriteRenderer>().color = Color.blue + Color.green;
                Wraith2.GetComponent<Enemy_v2>().blood.GetComponent<SpriteRenderer>().color = Color.blue + Color.green;
                if (Random.Range(0, 100) < 25)
                {
                    Instantiate(Wraith2, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);

                }
                else
                {

                    Instantiate(Wraith, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);
                }
            }
        }
    }
	/// <summary>
	/// Swaps the floor's first MeshRenderer material per level type. Type 1 and unmatched values
	/// keep the scene's material, and types 2..4 expect a Floor object to exist.
	/// </summary>
	public void materialassignment() {


        if (Globals.GetComponent<Globals>().levelloading == 1)
        {
        }
        else if (Globals.GetComponent<Globals>().levelloading == 2)
            {
                GameObject.Find("Floor").GetComponentInChildren<MeshRenderer>().material = frog;
        }
        else if (Globals.GetComponent<Globals>().levelloading == 3)
        {
            GameObject.Find("Floor").GetComponentInChildren<MeshRenderer>().material = jelly;
            
        }
        else if (Globals.GetComponent<Globals>().levelloading == 4)
        {
            GameObject.Find("Floor").GetComponentInChildren<MeshRenderer>().material = wraithmat;
        }
    }

    /// <summary>
    /// After this, objects tagged Treasuresprites become Solid, and the reskin searches in
    /// TreasureSpawn no longer find them.
    /// </summary>
    public void treasuretosolidtag()
    {
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Treasuresprites");
        foreach (GameObject child in spawns)
        {
            child.tag = "Solid";
        }
    }

    /// <summary>
    /// For each Treasure marker it places a pedestal and parents the loot to it, then picks a
    /// sprite family from the treasuretype preference. A treasuretype of 0 or above 6 leaves the
    /// prefab's sprite.
    /// </summary>
    public void TreasureSpawn()
    {
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Treasure");

        

        foreach (GameObject child in spawns)
        {

            GameObject pedistal1 = Instantiate(pedistal, (new Vector3(child.transform.position.x + 7.5f, child.transform.position.y + 12, child.transform.position.z)), child.transform.rotation);
            // Example: a marker at y = 100 puts the pedestal at y = 112, giving order -113. The
            // loot at y = 124 gets -125.
            pedistal1.GetComponent<SpriteRenderer>().sortingOrder = -(int)pedistal1.transform.position.y - 1;




            GameObject loot = Instantiate(Treasure, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 24, child.transform.position.z)), child.transform.rotation);
            loot.transform.parent = pedistal1.transform;

            loot.GetComponent<SpriteRenderer>().sortingOrder = -(int)loot.transform.position.y - 1;
            if (PlayerPrefs.GetInt("treasuretype") == 1) {
                // Random.Range(1,5) yields 1..4, one per sprite in this family. The other families
                // use 1..8 for seven sprites, 1..4 for three and 1..3 for two.
                int treasureskin = Random.Range(1, 5);

                if (treasureskin == 1)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/emeraldOne", typeof(Sprite)) as Sprite;

                    // The chosen sprite goes on every object in the scene tagged Treasuresprites,
                    // not just this loot, so with several markers the last marker's roll decides
                    // all of them.
                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 2)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/emeraldTwo", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 3)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/emeraldThree", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 4)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/emeraldFour", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
            }
            if (PlayerPrefs.GetInt("treasuretype") == 2)
            {
                int treasureskin = Random.Range(1, 5);

                if (treasureskin == 1)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/rubyOne", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 2)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/rubyTwo", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 3)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/rubyThree", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 4)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/rubyFour", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
            }
            if (PlayerPrefs.GetInt("treasuretype") == 3)
            {
                int treasureskin = Random.Range(1, 5);

                if (treasureskin == 1)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/sapphireOne", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 2)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/sapphireTwo", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 3)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/sapphireThree", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 4)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/sapphireFour", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
            }
            if (PlayerPrefs.GetInt("treasuretype") == 4)
            {
                int treasureskin = Random.Range(1, 8);

                if (treasureskin == 1)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/treasureOne", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 2)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/treasureTwo", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 3)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/treasureThree", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 4)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/treasureFour", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 5)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/treasureFive", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 6)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/treasureSix", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 7)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/treasureSeven", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
            }
            if (PlayerPrefs.GetInt("treasuretype") == 5)
            {
                int treasureskin = Random.Range(1, 4);

                if (treasureskin == 1)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/wineBottle", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 2)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/wineBottleTwo", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 3)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/wineTreasure", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
               
            }
            if (PlayerPrefs.GetInt("treasuretype") == 6)
            {
                int treasureskin = Random.Range(1, 3);

                if (treasureskin == 1)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/greenOpal", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
                if (treasureskin == 2)
                {
                    Sprite treasuresprite = Resources.Load("Treasures/redOpal", typeof(Sprite)) as Sprite;

                    GameObject[] spawnss = GameObject.FindGameObjectsWithTag("Treasuresprites");
                    foreach (GameObject childs in spawnss)
                    {
                        childs.transform.GetComponent<SpriteRenderer>().sprite = treasuresprite;
                    }
                }
              

            }


            // Runs once per Treasure marker. After the first pass, Find returns whatever
            // Treasure_tile object remains.
            Destroy(GameObject.Find("Treasure_tile"));

            

        }
		
	}
	/// <summary>
	/// Places a door at (+8, +8) on every Door marker, whether from entitytagging's roll or
	/// treasuretagging. Treasure_tile is destroyed on each pass.
	/// </summary>
	public void DoorSpawn() {
		

		GameObject[] spawns = GameObject.FindGameObjectsWithTag("Door");


		foreach (GameObject child in spawns)
		{
			Instantiate(Door, (new Vector3(child.transform.position.x+8 , child.transform.position.y+8 , child.transform.position.z)), child.transform.rotation);
			Destroy (GameObject.Find("Treasure_tile"));

		}
	}

    /// <summary>
    /// Always uses FrogSpawns, never the FrogSpawns2 variant EnemySpawn mixes in. Afterwards the
    /// FrogSpawn parent is removed.
    /// </summary>
    public void FrogSpawn()
    {


        spawns = GameObject.FindGameObjectsWithTag("frogspawn");

        foreach (GameObject child in spawns)
        {



            Instantiate(FrogSpawns, (new Vector3(child.transform.position.x + 8, child.transform.position.y + 16, child.transform.position.z)), child.transform.rotation);
        }

        Destroy(GameObject.Find("FrogSpawn"));

    }
}
