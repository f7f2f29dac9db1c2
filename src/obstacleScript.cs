using UnityEngine;

/*
Script on a spawned obstacle: takes its values from the preset's spawn of its tag, and stays
hidden while the current preset has none
*/

public class obstacleScript : MonoBehaviour, IGameObstacle
{
    public SpawnObjectElement classInfo;

    string obstacleTag;

    public void phaseStart(bool initial = false)
    {
        // The lookup uses the tag kept from setClassInfo, and a preset without that tag leaves
        // classInfo null.
        classInfo = SettingsScript.Instance.currPreset.spawns.Find(x => x.tag == obstacleTag);
        // The obstacle stays hidden until a later preset has its tag again.
        gameObject.SetActive(classInfo != null);
    }

    public string getObstacleTag()
    {
        return obstacleTag;
    }

    /// <summary>
    /// The tag is fixed here, and later presets are matched only by it.
    /// </summary>
    public void setClassInfo(SpawnObjectElement info)
    {
        classInfo = info;
        obstacleTag = info.tag;
    }
}
