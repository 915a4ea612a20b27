/*
 * Starts an asynchronous load of the scene named by the static LevelName, then saves the database.
 */
using UnityEngine;
using System.Collections;

public class LoadingLEvel : MonoBehaviour {

    public static string LevelName;
    AsyncOperation async;
    void Start()
    {
        StartCoroutine(LoadALevel(LevelName));
        DataBase.SaveDataBase();
    }

    IEnumerator LoadALevel(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        yield return async;
    }
    
}
