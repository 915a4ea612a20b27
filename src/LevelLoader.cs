/*
 * After Timee seconds, stores LevelName in LoadingLEvel and loads that scene.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour
{

    public string LevelName;
    public int Timee;
    void Start()
    {
        Invoke("NextLeavel", Timee);
    }

    void NextLeavel()
    {
        LoadingLEvel.LevelName = LevelName;
        Application.LoadLevel(LevelName);
       
    }
}
