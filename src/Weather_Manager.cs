/*
 * Reads the current level's season, sets the matching background sprite and spawns that season's
 * weather prefab from Resources under this object. It then calls the prefab's Initilize to start
 * its weather loop. Fall and winter also activate NardeRoot. Awake stores this object in the
 * static instance field ahead of Start.
 */
using UnityEngine;

public class Weather_Manager : MonoBehaviour {
    
    Transform WeatherPrefab;
    public SpriteRenderer SeasonBack;
    public GameObject NardeRoot;
    public static Weather_Manager instance;
    
    void Awake()
    {
        instance=this;
    }

	void Start () {
        // A season outside the four cases leaves the background unchanged and spawns no weather.
        Levels.Season season = Levels.Instance.GetSeason();
       Transform weather;
        switch (season)
        { 
            case Levels.Season.spring:
                
                WeatherPrefab = (Transform)Resources.Load("Weather_Spring", typeof(Transform));
                SeasonBack.sprite = Resources.Load<Sprite>("BackGround/0");
                // The prefab is spawned at the world origin; assigning parent afterwards keeps
                // that world position rather than re-basing it on this object.
                weather = (Transform)Instantiate(WeatherPrefab, Vector2.zero, Quaternion.identity);
                weather.parent=this.transform;
                Weather_Spring spring = weather.GetComponent<Weather_Spring>();
                 // The weather classes have no Start of their own, so without this call the
                 // spawned prefab stays idle.
                 spring.Initilize();
            break;
            case Levels.Season.summer:
                SeasonBack.sprite = Resources.Load<Sprite>("BackGround/1");
                WeatherPrefab = (Transform)Resources.Load("Weather_Summer", typeof(Transform));
                weather = (Transform)Instantiate(WeatherPrefab, Vector2.zero, Quaternion.identity);
                weather.parent = this.transform;
                Weather_Summer summer = weather.GetComponent<Weather_Summer>();
                summer.Initilize();
            break;
            case Levels.Season.fall:
                SeasonBack.sprite = Resources.Load<Sprite>("BackGround/2");
                    NardeRoot.SetActive(true);
                WeatherPrefab = (Transform)Resources.Load("Weather_Fall", typeof(Transform));
                weather = (Transform)Instantiate(WeatherPrefab, Vector2.zero, Quaternion.identity);
                weather.parent = this.transform;
                Weather_Fall Fall = weather.GetComponent<Weather_Fall>();
                Fall.Initilize();
            break;
            case Levels.Season.winter:
                    NardeRoot.SetActive(true);
                SeasonBack.sprite = Resources.Load<Sprite>("BackGround/3");
                WeatherPrefab = (Transform)Resources.Load("Weather_Winter", typeof(Transform));
                weather = (Transform)Instantiate(WeatherPrefab, Vector2.zero, Quaternion.identity);
                weather.parent = this.transform;
                Weather_Winter Winter = weather.GetComponent<Weather_Winter>();
                Winter.Initilize();
            break;

        }

	}
	
	// Update is called once per frame
	void Update () {
	}
}
