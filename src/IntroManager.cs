/*
 * The intro scene: loads the tables, the save and the item prefabs, then opens the stage.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour
{
    public static bool LoadComplete = false;

    void Start()
    {
        CSVManager.LoadCsv();
        DataManager.LoadData();
        ShotManager.Load();
        LoadComplete = true;
        ControlScene.ChangeScene(Scenes.Stage);
    }
}
