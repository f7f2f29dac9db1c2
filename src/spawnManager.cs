using System.Collections.Generic;
using UnityEngine;

/*
Script attached to a blank instanced object that holds all of the object spawning scripts
Will create the objectScripts to be used

Also mediates the var updates through calling the phaseStart() methods of its spawns
*/

public class spawnManager : MonoBehaviour
{
    public List<SpawnObjectElement> spawns;

    // Start is called before the first frame update
    void Start()
    {
        // This is the preset's own list, not a copy, so later edits to the preset show up here.
        spawns = SettingsScript.Instance.currPreset.spawns;

        foreach (SpawnObjectElement x in spawns)
        {
            // Names with no matching case are skipped without warning, so a new spawner type needs
            // its own case here.
            switch (x.name)
            {
                // name will be regarding the c# script class name

                case "basicWalls":
                    // Each spawner is added to this same object and given it as its container, so
                    // spawned obstacles become children that pullVars can reach.
                    obsSpawnBasicWalls tempScriptWall = this.gameObject.AddComponent<obsSpawnBasicWalls>();
                    tempScriptWall.classInfo = x;
                    tempScriptWall.obstacleContainer = this.gameObject;
                    break;

                case "growBomb":
                    obsSpawnGrowBomb tempScriptGrow = this.gameObject.AddComponent<obsSpawnGrowBomb>();
                    tempScriptGrow.classInfo = x;
                    tempScriptGrow.obstacleContainer = this.gameObject;
                    break;

                case "spikeBomb":
                    obsSpawnSpikeBomb tempScriptSpike = this.gameObject.AddComponent<obsSpawnSpikeBomb>();
                    tempScriptSpike.classInfo = x;
                    tempScriptSpike.obstacleContainer = this.gameObject;
                    break;

                case "crusher":
                    obsSpawnCrusher tempScriptCrush = this.gameObject.AddComponent<obsSpawnCrusher>();
                    tempScriptCrush.classInfo = x;
                    tempScriptCrush.obstacleContainer = this.gameObject;
                    break;

                case "tower":
                    obsSpawnTower tempScriptTower = this.gameObject.AddComponent<obsSpawnTower>();
                    tempScriptTower.classInfo = x;
                    tempScriptTower.obstacleContainer = this.gameObject;
                    break;

                default:
                    break;
            }
        }

        // Kept at the origin so children positioned relative to this container land in world
        // coordinates.
        this.transform.position = new Vector3(0f, 0f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Refreshes the spawners first and then every spawned child, so both pick up the current
    /// preset values; passing false marks this as a refresh rather than the initial start.
    /// </summary>
    public void pullVars()
    {
        IGameObstacle[] scripts = this.gameObject.GetComponents<IGameObstacle>();

        foreach (IGameObstacle x in scripts)
        {
            // Find returns null when no spawn in the preset has this tag, and that null is passed
            // on to setClassInfo.
            SpawnObjectElement classInfo = SettingsScript.Instance.currPreset.spawns.Find(y => y.tag == x.getObstacleTag());
            x.setClassInfo(classInfo);
            x.phaseStart(false);
        }

        Debug.Log("\tSpawn Manager: PhastStart() on all current spawn scripts");

        for (int x = 0; x < this.transform.childCount; x++)
        {
            GameObject temp = this.transform.GetChild(x).gameObject;
            Debug.Log(string.Format("Updating child: {0}", temp.name));
            // Throws if a child lacks an IGameObstacle component.
            temp.GetComponent<IGameObstacle>().phaseStart(false);
        }
    }
}
