using TMPro;
using UnityEngine;
using UnityEngine.UI;

/*
    Script for updating the text objects on the world map level select screen
    Also updates the level graphics upon selection
*/

public class uiWorldMap : MonoBehaviour
{
    public TextMeshProUGUI textLevelName;
    public TextMeshProUGUI textLevelDescrip;
    public TextMeshProUGUI textLevelStatus;
    public TextMeshProUGUI textBestScore;
    public GameObject panelBestScore;
    public GameObject panelLevelInfo;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void UpdateText(LevelClass level)
    {

        // Zero x and z scale make this object invisible right away; anything that shows it again
        // must scale it back.
        this.transform.localScale = new Vector3(0f, 1f, 0f);
        this.textLevelName.text = level.displayName;
        this.textLevelDescrip.text = level.description;
        this.panelLevelInfo.SetActive(true);

        // Levels with no saved progress hide the best-score panel rather than showing zero.
        if(dataManager.Instance.activeSave.levelProgress.Exists(x => x.levelid == level.levelid))
        {
            panelBestScore.SetActive(true);
            // If several entries share this level id, only the first one found is shown.
            SaveDataLevelElement temp = dataManager.Instance.activeSave.levelProgress.Find(x => x.levelid == level.levelid);
            this.textLevelStatus.text = temp.numRuns.ToString() + " attempts";
            // "F3" shows the best score with three decimals, so 12.5 appears as "12.500".
            this.textBestScore.text = temp.personalBest.ToString("F3");
        }
        else
        {
            panelBestScore.SetActive(false);
        }
    }

    public void HideLevelInfo()
    {
        panelBestScore.SetActive(false);
        panelLevelInfo.SetActive(false);
    }
}
