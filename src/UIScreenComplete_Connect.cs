/*
 * Fills the completion screen from the current LevelsParser selection and runs the progress bar in
 * mode 0 or mode 1.
 */
using UIWordGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIScreenComplete_Connect : UIScreen_WordGame
{
    [Space]
    [SerializeField] private Image categoryIconImage;
    [SerializeField] private Text categoryNameText;
    [SerializeField] private Text categoryLevelText;
    [SerializeField] private GameObject plusOneHintText;
    [SerializeField] private NProgressComplete progress;

    public void Showing(Sprite icon, string catName)
    {
        progress.SetUp();
        categoryIconImage.sprite= LevelsParser.levelParser.iconImage[LevelsParser.selectedWorld];
        // The label is the world node's title plus the one-based level number; for example, title
        // Forest with selectedLevel 2 gives "Forest 3".
        categoryLevelText.text=LevelsParser.levelParser.packs[LevelsParser.selectedPack].ChildNodes[LevelsParser.selectedWorld].Attributes["title"].Value + " "+ (LevelsParser.selectedLevel+1);
        // Mode 0 runs when the selected level comes before the saved last unlocked world and
        // level; otherwise mode 1 runs. For example, with unlocked world 2 level 5, selecting
        // world 2 level 5 gives 1 and selecting level 3 gives 0.
        if(PlayerPrefs.GetInt("LastUnlockedWorld",0)>LevelsParser.selectedWorld){
            progress.Run(0);
        }else if(PlayerPrefs.GetInt("LastUnlockedWorld",0)==LevelsParser.selectedWorld){
            if( PlayerPrefs.GetInt("LastUnlockedLevel",0)>LevelsParser.selectedLevel){
                progress.Run(0);
            }else{
                progress.Run(1);
            }
        }else{
            progress.Run(1);
        }
    }

    public void GoHome()
    {
        NTransition.Instance.GoHome(true);
    }
}
