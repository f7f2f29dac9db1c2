/// <summary>
/// levelid is matched against SaveDataLevelElement.levelid to find saved progress.
/// </summary>
public class LevelClass
{
    public int levelid;
    public string displayName;
    public string description;
}
