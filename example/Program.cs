// The start: builds one level scene as a scene file would, plays it through the stand-in's engine
// loop doing the engine's part, then shows the world map, and prints what each job gave.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using static System.Console;

// Each spawn's tag equals its name, so obstacles found by tag line up with spawners chosen by
// name.
PresetClass Preset(string mode, bool fallingTiles, params string[] spawnNames) => new PresetClass
{
    phaseMode = mode,
    spawns = spawnNames.Select(x => new SpawnObjectElement { name = x, tag = x }).ToList(),
    vars = new PresetVarsClass
    {
        f = new[] { ("worldSize", 40f), ("scoreArea", 0.5f), ("tileSize", 10f), ("tileFallDelay", 2f), ("tileSpawnDelay", 3f) }.Select(x => new PresetFloatElement { label = x.Item1, value = x.Item2 }).ToList(),
        b = new List<PresetBoolElement> { new PresetBoolElement { label = "enableFallingTiles", value = fallingTiles } },
    },
};
T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
// A null name prints as "none", so entries a new preset dropped still show in the list.
string Names<T>(IEnumerable<T> items, System.Func<T, string> name) => string.Join(", ", items.Select(x => name(x) ?? "none"));

// The level scene
SceneManager.LoadScene("sss");
SettingsScript settings = Add<SettingsScript>("Settings");
// The order matters: the crusher set on the obstacle below is spawns[3].
settings.currPreset = Preset("timeArea", true, "basicWalls", "growBomb", "spikeBomb", "crusher", "tower", "laser");
Collider player = Add<BoxCollider>("Player");
ScoreController score = Add<ScoreController>("ScoreController");
GroundController ground = Add<GroundController>("Ground");
// All tiles share one default material and switch to the second one while touched.
Material defaultMaterial = new Material { name = "default" }, secondMaterial = new Material { name = "touched" };
tileGroundScript[] tiles = new tileGroundScript[4];
for (int i = 0; i < tiles.Length; i++)
{
    Transform tile = Add<BoxCollider>("Tile").transform;
    tile.gameObject.AddComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
    tile.parent = ground.transform;
    tiles[i] = Add<tileGroundScript>("Trigger");
    tiles[i].transform.parent = tile;
    (tiles[i].defaultMaterial, tiles[i].secondMaterial, tiles[i].scoreController) = (defaultMaterial, secondMaterial, score.gameObject);
    tiles[i].delayIndicator = new GameObject("DelayIndicator");
    tiles[i].delayIndicator.transform.parent = tile;
}
scoreAreaScript area = Add<scoreAreaScript>("ScoreArea");
scriptJumpProgContainer jumps = Add<scriptJumpProgContainer>("JumpProgContainer");
(jumps.jumpProgressPrefab, jumps.player) = (Add<JumpProgressScript>("JumpProgress").gameObject, player.gameObject);
spawnManager manager = Add<spawnManager>("SpawnManager");
obstacleScript obstacle = Add<obstacleScript>("crusher");
// This fixes the tag the obstacle searches for at each later phase start.
obstacle.setClassInfo(settings.currPreset.spawns[3]);
obstacle.transform.parent = Add<scriptObstacleContainer>("ObstacleContainer").transform;
uiScript ui = Add<uiScript>("UI");
(ui.panelScore, ui.panelProgress, ui.panelControls, ui.levelLoader) = (new GameObject("Score"), new GameObject("Progress"), new GameObject("Controls"), Add<LevelLoader>("LevelLoader"));
// Two frames: the first adds the spawners, and the second lets them spawn their obstacles.
EngineLoop.Frame(0.02f);
EngineLoop.Frame(0.02f);

// SendMessage with the player's collider takes the place of a physics trigger.
area.gameObject.SendMessage("OnTriggerEnter", player);
bool inside = area.playerInside;
area.gameObject.SendMessage("OnTriggerExit", player);
WriteLine($"Score area: scale {area.transform.localScale}, player inside {inside}, after exit {area.playerInside}");
JumpProgressScript[] indicators = jumps.GetComponentsInChildren<JumpProgressScript>();
WriteLine($"Jump progress at {Names(indicators, x => x.transform.position.ToString())}, player set {indicators.All(x => x.player == player.gameObject)}");
WriteLine($"Spawners {Names(manager.gameObject.GetComponents<obsSpawnScript>(), x => x.GetType().Name)}");
WriteLine($"Obstacles {Names(manager.GetComponentsInChildren<obstacleScript>(), x => x.name)}");

tiles[0].gameObject.SendMessage("OnTriggerEnter", player);
// 1.5 s of the 2 s tileFallDelay have passed, leaving 0.5 s.
EngineLoop.Frame(1.5f);
float indicatorScale = tiles[0].delayIndicator.transform.localScale.x;
// Reaching 2 s drops the tile, and its renderer turns off.
EngineLoop.Frame(0.5f);
MeshRenderer renderer = tiles[0].transform.parent.GetComponent<MeshRenderer>();
WriteLine($"Falling tile: indicator {indicatorScale} at 0.5 s left, then renderer {renderer.enabled}");
// After tileSpawnDelay of 3 s the tile is back with the default material.
EngineLoop.Frame(3f);
WriteLine($"After tileSpawnDelay: renderer {renderer.enabled}, material {renderer.sharedMaterial.name}");

// The next phase: its preset keeps basicWalls and crusher, with new entries, and drops the rest
settings.currPreset = Preset("tileTouch", false, "basicWalls", "crusher");
// Spawners whose names were dropped end up with a null classInfo, and their obstacles are hidden.
manager.pullVars();
WriteLine($"Spawners hold {Names(manager.gameObject.GetComponents<obsSpawnScript>(), x => x.classInfo?.name)}");
WriteLine($"Obstacles shown {Names(manager.GetComponentsInChildren<obstacleScript>(), x => x.gameObject.activeSelf ? x.name : null)}");
// This obstacle is not under the spawn manager, so pullVars does not reach it.
obstacle.transform.parent.GetComponent<scriptObstacleContainer>().UpdateChildrenVars();
WriteLine($"Contained obstacle has the new entry: {obstacle.classInfo == settings.currPreset.spawns[1]}");
foreach (tileGroundScript tile in tiles)
{
    // Tiles reread enableFallingTiles, which is off in this preset.
    tile.pullVars();
}
tiles[0].gameObject.SendMessage("OnTriggerEnter", player);
// A second touch on an already touched tile adds no score.
tiles[0].gameObject.SendMessage("OnTriggerEnter", player);
WriteLine($"A tile touched twice: rawScore {score.rawScore}, touchCount {ground.touchCount}");
foreach (tileGroundScript tile in tiles.Skip(1))
{
    // Touching the last tile resets every tile, so touchCount and the touched count return to 0.
    tile.gameObject.SendMessage("OnTriggerEnter", player);
}
WriteLine($"All touched: rawScore {score.rawScore}, touchCount {ground.touchCount}, touched tiles {tiles.Count(x => x.playerTouched)}");

// Before gameLost runs, Escape loads no scene.
EngineLoop.Frame(0.02f, KeyCode.Escape);
WriteLine($"Before game lost: panels shown {ui.panelScore.activeSelf}, scene after Escape {SceneManager.GetActiveScene().name}");
ui.StartCoroutine("gameLost");
// The panels appear only once 1.5 s have passed.
EngineLoop.Frame(1.5f);
bool shown = ui.panelScore.activeSelf && ui.panelProgress.activeSelf && ui.panelControls.activeSelf;
// After game lost, Escape loads levelSelect.
EngineLoop.Frame(0.02f, KeyCode.Escape);
WriteLine($"Game lost: panels shown {shown}, scene after Escape {SceneManager.GetActiveScene().name}");

// The world map, in the level select scene
Add<dataManager>("DataManager").activeSave = new SaveDataClass { levelProgress = new List<SaveDataLevelElement> { new SaveDataLevelElement { levelid = 1, numRuns = 7, personalBest = 12.5f } } };
uiWorldMap map = Add<uiWorldMap>("WorldMap");
TextMeshProUGUI[] texts = { map.textLevelName = Add<TextMeshProUGUI>("Name"), map.textLevelDescrip = Add<TextMeshProUGUI>("Description"), map.textLevelStatus = Add<TextMeshProUGUI>("Status"), map.textBestScore = Add<TextMeshProUGUI>("BestScore") };
(map.panelBestScore, map.panelLevelInfo) = (new GameObject("BestScorePanel"), new GameObject("LevelInfoPanel"));
map.UpdateText(new LevelClass { levelid = 1, displayName = "Canyon", description = "Narrow walls" });
WriteLine($"World map, level 1: {Names(texts, x => x.text)}; best-score panel {map.panelBestScore.activeSelf}");
// Level 2 has no save entry, so the best-score panel hides while the info panel stays.
map.UpdateText(new LevelClass { levelid = 2, displayName = "Pit" });
bool levelInfo = map.panelLevelInfo.activeSelf;
map.HideLevelInfo();
WriteLine($"World map, level 2, unplayed: best-score panel {map.panelBestScore.activeSelf}, info panel {levelInfo}, hidden {!map.panelLevelInfo.activeSelf}");
