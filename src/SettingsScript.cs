using System.Collections.Generic;
using UnityEngine;

/*
Holds the preset of the current phase; the other scripts read their values from it
*/

public class SettingsScript : MonoBehaviour
{
    public static SettingsScript Instance;

    public PresetClass currPreset;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// "scoreMode" gives the phase mode; any other name gives the preset's float var of that label.
    /// </summary>
    public object GetCalculation(string name)
    {
        if (name == "scoreMode")
        {
            return currPreset.GetPhaseMode();
        }
        return currPreset.vars.f.Find(x => x.label == name).value;
    }
}

public class PresetClass
{
    public string phaseMode;
    public PresetVarsClass vars;
    public List<SpawnObjectElement> spawns;

    public string GetPhaseMode()
    {
        return phaseMode;
    }
}

public class PresetVarsClass
{
    public List<PresetFloatElement> f;
    public List<PresetBoolElement> b;
}

public class PresetFloatElement
{
    public string label;
    public float value;
}

public class PresetBoolElement
{
    public string label;
    public bool value;
}

public class SpawnObjectElement
{
    // name is the spawner that spawnManager adds, tag the key that later presets find it by
    public string name;
    public string tag;
}
