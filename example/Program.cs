/*
 * Builds a level from the command line and dumps the result: args[0] names the scene, and every
 * later argument is a key=value pref that LevelScene.Load splits on '=' and parses as an int, so a
 * malformed pref throws before any frame runs. After the frames, the active scene's roots are
 * walked depth first, and each object's line lists only the components it actually has.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

// dotnet run --project example -- <scene> [pref=value ...]
// Loads the scene as Unity would, runs 250 frames, then prints the scene and the prefs given.
string[] prefs = args[1..];
LevelScene.Load(args[0], prefs);
// At the 0.02 step, 250 frames move the clock 5 seconds, long enough on Main for both carried-over
// songs to fade out and be destroyed.
for (int frame = 0; frame < 250; frame++)
{
    PlayerLoop.RunFrame();
}
foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
{
    Print(root.transform, "");
}
foreach (string pref in prefs)
{
    // Each value is read after the frames, so any pref the scripts changed or cleared shows its
    // new value.
    string key = pref.Split('=')[0];
    System.Console.WriteLine($"pref {key}={PlayerPrefs.GetInt(key)}");
}

// Recurses through direct children, adding two spaces of indent per level, so the printout mirrors
// the hierarchy under each root.
static void Print(Transform transform, string indent)
{
    GameObject gameObject = transform.gameObject;
    string line = $"{indent}{gameObject.name} [{gameObject.tag}] {transform.position} x{transform.localScale.x}";
    if (!gameObject.activeSelf) line += " inactive";
    if (gameObject.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) line += $" sprite={sprite.sprite?.name} order={sprite.sortingOrder} color={sprite.color}";
    if (gameObject.GetComponent<MeshRenderer>() is MeshRenderer mesh) line += $" material={mesh.sharedMaterial.name}";
    if (gameObject.GetComponent<AudioSource>() is AudioSource audio) line += $" clip={audio.clip?.name} volume={audio.volume}";
    if (gameObject.GetComponent<Toggle>() is Toggle toggle) line += $" isOn={toggle.isOn}";
    if (gameObject.GetComponent<ScreenOverlay>() is ScreenOverlay overlay) line += $" overlay enabled={overlay.enabled}";
    // Relies on each Enemy_v2 having a blood object with a SpriteRenderer, as LevelScene gives the
    // linked enemies.
    if (gameObject.GetComponent<Enemy_v2>() is Enemy_v2 enemy) line += $" blood={enemy.blood.GetComponent<SpriteRenderer>().color}";
    if (gameObject.GetComponent<Globals>() is Globals globals) line += $" levelloading={globals.levelloading}";
    System.Console.WriteLine(line);
    foreach (Transform child in transform)
    {
        Print(child, indent + "  ");
    }
}
