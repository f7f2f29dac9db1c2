using UnityEngine;

/*
Base of the spawning scripts that spawnManager adds to its object
Each spawns its obstacle into obstacleContainer and keeps its tag for the preset refresh
*/

public class obsSpawnScript : MonoBehaviour, IGameObstacle
{
    public SpawnObjectElement classInfo;
    public GameObject obstacleContainer;

    // Kept apart from classInfo, which a refresh sets to null when the preset drops the tag.
    string obstacleTag;

    // Start is called before the first frame update
    void Start()
    {
        obstacleTag = classInfo.tag;
        phaseStart(true);
    }

    public void phaseStart(bool initial = false)
    {
        if (initial)
        {
            GameObject obstacle = new GameObject(classInfo.name);
            obstacle.AddComponent<obstacleScript>().setClassInfo(classInfo);
            obstacle.transform.parent = obstacleContainer.transform;
        }
    }

    public string getObstacleTag()
    {
        return obstacleTag;
    }

    public void setClassInfo(SpawnObjectElement info)
    {
        classInfo = info;
    }
}

public class obsSpawnBasicWalls : obsSpawnScript
{
}

public class obsSpawnGrowBomb : obsSpawnScript
{
}

public class obsSpawnSpikeBomb : obsSpawnScript
{
}

public class obsSpawnCrusher : obsSpawnScript
{
}

public class obsSpawnTower : obsSpawnScript
{
}
