using System.Collections.Generic;
using UnityEngine;

/*
Holds the active save, with the progress made on each level
*/

public class dataManager : MonoBehaviour
{
    public static dataManager Instance;

    public SaveDataClass activeSave;

    void Awake()
    {
        // Set in Awake, so the last dataManager to wake becomes the instance.
        Instance = this;
    }
}

public class SaveDataClass
{
    public List<SaveDataLevelElement> levelProgress;
}

public class SaveDataLevelElement
{
    public int levelid;
    public int numRuns;
    public float personalBest;
}
