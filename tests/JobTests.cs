using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene is static: these tests run one at a time, each from an empty scene.
public class JobTests
{
    /// <summary>
    /// Assertions compare these materials by reference, so every tile must share them.
    /// </summary>
    static readonly Material defaultMaterial = new Material(), secondMaterial = new Material();
    static readonly string[] spawnerNames = { "basicWalls", "growBomb", "spikeBomb", "crusher", "tower" };

    /// <summary>
    /// The scene is static, so each test starts by loading a fresh one.
    /// </summary>
    public JobTests() => SceneManager.LoadScene("test");

    /// <summary>
    /// Tags carry a "Tag" suffix, which keeps lookups by tag apart from lookups by name.
    /// </summary>
    static PresetClass Preset(string mode, bool fallingTiles, params string[] spawnNames) => new PresetClass
    {
        phaseMode = mode,
        spawns = spawnNames.Select(x => new SpawnObjectElement { name = x, tag = x + "Tag" }).ToList(),
        vars = new PresetVarsClass
        {
            f = new[] { ("worldSize", 40f), ("scoreArea", 0.5f), ("tileSize", 1f), ("tileFallDelay", 2f), ("tileSpawnDelay", 3f) }.Select(x => new PresetFloatElement { label = x.Item1, value = x.Item2 }).ToList(),
            b = new List<PresetBoolElement> { new PresetBoolElement { label = "enableFallingTiles", value = fallingTiles } },
        },
    };

    static void Settings(string mode, bool fallingTiles, params string[] spawnNames) => Add<SettingsScript>().currPreset = Preset(mode, fallingTiles, spawnNames);

    static T Add<T>(string name = "Object") where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Each touch uses a new collider, and only the name "Player" counts as the player.
    /// </summary>
    static void Touch(Component target, string name = "Player") => target.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>(name));

    // ground > tile (BoxCollider, MeshRenderer) > trigger (tileGroundScript); two tiles
    static tileGroundScript[] Ground(string mode, bool fallingTiles)
    {
        Settings(mode, fallingTiles);
        GroundController ground = Add<GroundController>();
        GameObject score = Add<ScoreController>().gameObject;
        for (int i = 0; i < 2; i++)
        {
            Transform tile = Add<BoxCollider>().transform;
            tile.gameObject.AddComponent<MeshRenderer>();
            tile.parent = ground.transform;
            tileGroundScript script = Add<tileGroundScript>();
            script.transform.parent = tile;
            (script.defaultMaterial, script.secondMaterial, script.scoreController) = (defaultMaterial, secondMaterial, score);
            script.delayIndicator = new GameObject("Indicator");
        }
        // One frame lets the tiles read the preset before any touch.
        EngineLoop.Frame(0.1f);
        return ground.GetComponentsInChildren<tileGroundScript>();
    }

    // The tile's collider and renderer
    static (bool, bool) Shown(tileGroundScript tile) => (tile.transform.parent.GetComponent<BoxCollider>().enabled, tile.transform.parent.GetComponent<MeshRenderer>().enabled);

    static Material TileMaterial(tileGroundScript tile) => tile.transform.parent.GetComponent<MeshRenderer>().sharedMaterial;

    [Fact]
    public void ScoreAreaTracksThePlayerInTimeAreaMode()
    {
        Settings("timeArea", false);
        scoreAreaScript area = Add<scoreAreaScript>();
        EngineLoop.Frame(0.1f);
        // A collider not named Player never counts as inside.
        Touch(area, "Wall");
        Assert.False(area.playerInside);
        Touch(area);
        Assert.True(area.playerInside);
        area.gameObject.SendMessage("OnTriggerExit", Add<BoxCollider>("Player"));
        Assert.False(area.playerInside);
        // This is the scale expected for worldSize 40 with scoreArea 0.5.
        Assert.Equal(new Vector3(2f, 1f, 2f), area.transform.localScale);
    }

    [Fact]
    public void ScoreAreaIsHiddenAndIgnoresThePlayerInOtherModes()
    {
        Settings("tileTouch", false);
        scoreAreaScript area = Add<scoreAreaScript>();
        EngineLoop.Frame(0.1f);
        Touch(area);
        Assert.False(area.playerInside || area.gameObject.activeSelf);
    }

    [Fact]
    public void JumpProgressIndicatorsAreCopiedOutsideBothWalls()
    {
        Settings("timeArea", false);
        scriptJumpProgContainer container = Add<scriptJumpProgContainer>();
        (container.jumpProgressPrefab, container.player) = (Add<JumpProgressScript>().gameObject, new GameObject("Player"));
        EngineLoop.Frame(0.1f);
        JumpProgressScript[] copies = container.GetComponentsInChildren<JumpProgressScript>();
        // With worldSize 40, the copies sit at x ±23 and y 3.
        Assert.Equal(new[] { new Vector3(23f, 3f, 0f), new Vector3(-23f, 3f, 0f) }, copies.Select(x => x.transform.position));
        Assert.All(copies, x => Assert.Same(container.player, x.player));
    }

    [Fact]
    public void SpawnManagerAddsOneSpawnerPerKnownNameAndEachSpawnsItsObstacle()
    {
        // A name with no spawner type is skipped, so only the first five entries get spawners.
        Settings("tileTouch", false, spawnerNames.Append("unknown").ToArray());
        spawnManager manager = Add<spawnManager>();
        EngineLoop.Frame(0.1f);
        obsSpawnScript[] spawners = manager.gameObject.GetComponents<obsSpawnScript>();
        Assert.Equal(new[] { typeof(obsSpawnBasicWalls), typeof(obsSpawnGrowBomb), typeof(obsSpawnSpikeBomb), typeof(obsSpawnCrusher), typeof(obsSpawnTower) }, spawners.Select(x => x.GetType()));
        Assert.Equal(manager.spawns.Take(5), spawners.Select(x => x.classInfo));
        // Obstacles appear on the second frame, as children named and ordered like the spawner
        // names.
        EngineLoop.Frame(0.1f);
        Assert.Equal(spawnerNames, Enumerable.Range(0, manager.transform.childCount).Select(i => manager.transform.GetChild(i).name));
    }

    [Fact]
    public void PullVarsGivesSpawnersAndObstaclesTheNewPresetAndHidesDroppedTags()
    {
        Settings("tileTouch", false, spawnerNames);
        spawnManager manager = Add<spawnManager>();
        EngineLoop.Frame(0.1f);
        EngineLoop.Frame(0.1f);
        obsSpawnScript[] spawners = manager.gameObject.GetComponents<obsSpawnScript>();
        obstacleScript[] obstacles = manager.GetComponentsInChildren<obstacleScript>();

        PresetClass next = SettingsScript.Instance.currPreset = Preset("tileTouch", false, "tower", "basicWalls");
        manager.pullVars();
        // Spawners keep their original order; tower now maps to spawns[0] and basicWalls to
        // spawns[1].
        SpawnObjectElement[] expected = { next.spawns[1], null, null, null, next.spawns[0] };
        Assert.Equal(expected, spawners.Select(x => x.classInfo));
        Assert.Equal(expected, obstacles.Select(x => x.classInfo));
        Assert.Equal(new[] { true, false, false, false, true }, obstacles.Select(x => x.gameObject.activeSelf));

        // Bringing every name back makes the hidden obstacles active again.
        next = SettingsScript.Instance.currPreset = Preset("tileTouch", false, spawnerNames);
        manager.pullVars();
        Assert.Equal(next.spawns, spawners.Select(x => x.classInfo));
        Assert.All(obstacles, x => Assert.True(x.gameObject.activeSelf));
    }

    [Fact]
    public void ObstacleContainerRefreshesEveryChildFromTheCurrentPreset()
    {
        Settings("tileTouch", false, "crusher");
        obstacleScript obstacle = Add<obstacleScript>();
        obstacle.setClassInfo(SettingsScript.Instance.currPreset.spawns[0]);
        scriptObstacleContainer container = Add<scriptObstacleContainer>();
        obstacle.transform.parent = container.transform;
        // The same tag comes back as a new instance, so Assert.Same shows the child was refreshed.
        PresetClass next = SettingsScript.Instance.currPreset = Preset("tileTouch", false, "crusher");
        container.UpdateChildrenVars();
        Assert.Same(next.spawns[0], obstacle.classInfo);
    }

    [Fact]
    public void EachTileScoresOnceUntilAllAreTouchedAndReset()
    {
        tileGroundScript[] tiles = Ground("tileTouch", false);
        ScoreController score = tiles[0].scoreController.GetComponent<ScoreController>();
        GroundController ground = tiles[0].transform.parent.parent.GetComponent<GroundController>();
        Touch(tiles[0]);
        Touch(tiles[0]);
        // A touch by a non-player collider neither scores nor counts.
        Touch(tiles[1], "Wall");
        Assert.Equal((1f, 1), (score.rawScore, ground.touchCount));
        Assert.Same(secondMaterial, TileMaterial(tiles[0]));

        // Touching the last untouched tile scores it and then resets all tiles and the count.
        Touch(tiles[1]);
        Assert.Equal((2f, 0), (score.rawScore, ground.touchCount));
        Assert.False(tiles[0].playerTouched);
        Assert.Same(defaultMaterial, TileMaterial(tiles[0]));
    }

    [Fact]
    public void TouchedTileDropsAfterItsDelayAndComesBack()
    {
        tileGroundScript tile = Ground("timeArea", true)[0];
        Touch(tile);
        EngineLoop.Frame(1.5f);
        // After 1.5 s of the 2 s fall delay, the indicator scale is 0.75.
        Assert.Equal(0.75f, tile.delayIndicator.transform.localScale.x);
        EngineLoop.Frame(0.5f);
        Assert.Equal((false, false), Shown(tile));
        EngineLoop.Frame(3f);
        Assert.Equal((true, true), Shown(tile));
        Assert.Same(defaultMaterial, TileMaterial(tile));
    }

    [Fact]
    public void DroppedTileInTileTouchModeComesBackOnlyByReset()
    {
        tileGroundScript tile = Ground("tileTouch", true)[0];
        Touch(tile);
        EngineLoop.Frame(2f);
        // In tileTouch mode, even well past tileSpawnDelay the tile does not come back on its own.
        EngineLoop.Frame(10f);
        Assert.Equal((false, false), Shown(tile));
        tile.ResetPlayerTouch();
        Assert.Equal((true, true), Shown(tile));
    }

    [Fact]
    public void TilesDropOnlyWhileThePresetEnablesFallingTiles()
    {
        tileGroundScript tile = Ground("timeArea", false)[0];
        Touch(tile);
        EngineLoop.Frame(5f);
        Assert.Equal((true, true), Shown(tile));
        SettingsScript.Instance.currPreset = Preset("timeArea", true);
        // Without pullVars, the tile would keep the old enableFallingTiles value.
        tile.pullVars();
        // A fresh touch starts the fall, since the first touch happened while falling was off.
        Touch(tile);
        EngineLoop.Frame(2f);
        Assert.Equal((false, false), Shown(tile));
    }

    [Fact]
    public void GameLostShowsThePanelsThenSpaceOrEscapeLoadsAScene()
    {
        // Each key is tried on its own fresh scene.
        foreach ((KeyCode key, string scene) in new[] { (KeyCode.Space, "sss"), (KeyCode.Escape, "levelSelect") })
        {
            SceneManager.LoadScene("test");
            uiScript ui = Add<uiScript>();
            GameObject[] panels = { ui.panelScore = new GameObject("Score"), ui.panelProgress = new GameObject("Progress"), ui.panelControls = new GameObject("Controls") };
            ui.levelLoader = Add<LevelLoader>();
            // Before gameLost runs, neither key loads a scene.
            EngineLoop.Frame(0.1f, KeyCode.Space, KeyCode.Escape);
            Assert.Equal("test", SceneManager.GetActiveScene().name);
            ui.StartCoroutine("gameLost");
            EngineLoop.Frame(1f);
            Assert.All(panels, x => Assert.False(x.activeSelf));
            // The panels turn on between 1 s and 1.5 s.
            EngineLoop.Frame(0.5f);
            Assert.All(panels, x => Assert.True(x.activeSelf));
            EngineLoop.Frame(0.1f, key);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void WorldMapShowsLevelInfoAndBestScoreOnlyWithSavedProgress()
    {
        Add<dataManager>().activeSave = new SaveDataClass { levelProgress = new List<SaveDataLevelElement> { new SaveDataLevelElement { levelid = 2, numRuns = 4, personalBest = 12.5f } } };
        uiWorldMap map = Add<uiWorldMap>();
        TextMeshProUGUI[] texts = { map.textLevelName = Add<TextMeshProUGUI>(), map.textLevelDescrip = Add<TextMeshProUGUI>(), map.textLevelStatus = Add<TextMeshProUGUI>(), map.textBestScore = Add<TextMeshProUGUI>() };
        (map.panelBestScore, map.panelLevelInfo) = (new GameObject("BestScore"), new GameObject("LevelInfo"));
        map.UpdateText(new LevelClass { levelid = 2, displayName = "Canyon", description = "Narrow" });
        // numRuns 4 shows as "4 attempts" and personalBest 12.5 as "12.500".
        Assert.Equal(new[] { "Canyon", "Narrow", "4 attempts", "12.500" }, texts.Select(x => x.text));
        Assert.True(map.panelBestScore.activeSelf && map.panelLevelInfo.activeSelf);

        // Level 3 has no saved progress: the best-score panel hides while the info panel stays.
        map.UpdateText(new LevelClass { levelid = 3 });
        Assert.Equal((false, true), (map.panelBestScore.activeSelf, map.panelLevelInfo.activeSelf));
        map.HideLevelInfo();
        Assert.False(map.panelLevelInfo.activeSelf);
    }
}
