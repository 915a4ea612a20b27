/*
 * Runs a winter weather cycle on a spawned object with snow, snowy wind, thunder and wind
 * children. Initilize caches them and starts SpringController, which re-invokes itself every
 * Weather_Intervals seconds. When no storm is active, it rolls for one of three timed sequences.
 * Each sequence queues phase methods and sound helpers with Invoke. StopWind at the closing Sunny
 * calls AmibientOff, and so does Finished after it; Finished also clears INWeatherMode.
 */
using UnityEngine;

public class Weather_Winter : MonoBehaviour {
    
    private Transform Snow_Transform;
    private Transform Snow_Wind_Transform;
    private Transform Thunder_Transform;
    private Transform Wind_Transform;
 
    private Transform _transform;
    public int Weather_Probability;
    public int Weather_Intervals;
    private int ProMulty;
    public int Weather_Length;
    private float SnowSpeed;
    private float SnowWindSpeed;
    private float WindSpeed;
    private bool INWeatherMode;

	public void Initilize () 
    {
        _transform = transform;
        Snow_Wind_Transform = _transform.FindChild("SnowWind");
        Snow_Transform = _transform.FindChild("Snow");
        Thunder_Transform = _transform.FindChild("Thunder");
        Wind_Transform = _transform.FindChild("Wind");
        SpringController();
	}
    
    private void SpringController()
    {
        Invoke("SpringController",Weather_Intervals);
        if (INWeatherMode)
            return;
        int drp = Random.Range(0, 10);
        
        print(drp);
        if (drp < Weather_Probability + ProMulty)
        {
            INWeatherMode = true;
            ProMulty = 0;
            int drp2 = Random.Range(0, 10);
            
            print(drp2);
            if (drp2 < 4)
                Spring_Type_1();
            else if (drp2 < 7)
                Spring_Type_2();
            else
                Spring_Type_3();
        }
        // This also runs right after a storm starts, so ProMulty restarts from 2, not 0.
        ProMulty += 2;

    }
    
    void Spring_Type_1()
    {

        // With length 50 the unit is 5: Wind at 5, Snow at 20, Sunny at 45, Finished at 50. The
        // wind animator gets 1 / 14 and the snow animator 1.33 / 24.
        float DrPeper = Weather_Length / 10.0f;
        float sunny1 = DrPeper * 1;
        float Wind = DrPeper * 3;
        float Snow = DrPeper * 5; 
        WindSpeed = Wind;
        SnowSpeed = Snow;
      
        Invoke("Sunny", 0f);
        Invoke("Wind", sunny1);
        Invoke("Snow", (sunny1 + Wind));
        Invoke("PlaySnow", (sunny1 + Wind));
        Invoke("Sunny", (sunny1 + Wind+Snow));
        Invoke("StopWind", (sunny1 + Wind + Snow));
        Invoke("Finished", (sunny1*2 + Wind + Snow));
    }

    void Spring_Type_2()
    {
       
        // With length 64 the unit is 8: Snow at 8, snowy wind and its ambience at 32, Sunny at 56,
        // Finished at 64.
        float DrPeper = Weather_Length / 8.0f;
        float sunny1 = DrPeper * 1;
        float Snow = DrPeper * 3;
        float SnowWind = DrPeper * 3;
        SnowSpeed =Snow;
        SnowWindSpeed= SnowWind;
        Invoke("Sunny", 0f);
        Invoke("Snow", sunny1);
        Invoke("PlaySnow", sunny1);
        Invoke("SnowWind", (sunny1 + Snow));
        Invoke("PlayWind", (sunny1 + Snow));
        Invoke("Sunny", (sunny1 + Snow + SnowWind ));
        Invoke("StopWind", (sunny1 + Snow + SnowWind));
        Invoke("Finished", (sunny1*2 + Snow + SnowWind));
    }

    void Spring_Type_3()
    {
        float DrPeper = Weather_Length / 11.0f;
        float sunny1 = DrPeper * 1;
        float thunder = 2.0f;
        float Wind = DrPeper * 6;
        float SnowWind = DrPeper * 3;
        // The names cross: WindSpeed takes the 18 s wait before Thunder and SnowWindSpeed the 36 s
        // from SnowWind to Sunny, for length 66 (unit 6). Wind starts at 6 and stays on until
        // Sunny at 62; Finished comes at 68.
        SnowWindSpeed = Wind;
        WindSpeed = SnowWind;

        Invoke("Sunny", 0f);
        Invoke("Wind", sunny1);
        Invoke("Thunder", (sunny1 + SnowWind));
        
        Invoke("SnowWind", (sunny1 + SnowWind + thunder));
        Invoke("PlayWind", (sunny1 + SnowWind + thunder));
        Invoke("TunderDeactivator", (sunny1 + SnowWind + thunder));
        Invoke("Sunny", (sunny1 + SnowWind + thunder + Wind));
        Invoke("StopWind", (sunny1 + SnowWind + thunder + Wind));
        Invoke("Finished", (sunny1*2 + SnowWind + thunder + Wind));
    }

    /// <summary>
    /// Runs sunny1 after the last Sunny.
    /// </summary>
    private void Finished()
    {
        AudioManager.Instance.AmibientOff();
        INWeatherMode = false;
    }

    private void Sunny()
    {
        print("sunny");
        Deactivator();
    }
    
    private void Thunder()
    {
        print("Thunder");
        AudioManager.Instance.PlayThunder();
        
        MyTime.IInvoke(() =>
        {
            Thunder_Transform.gameObject.SetActive(true);
        }, 0.5f);
        
    }

    private void TunderDeactivator()
    {
        print("TunderDeactivator");
        Thunder_Transform.gameObject.SetActive(false);
    }

    private void SnowWind()
    {
        print("SnowWind");
        // Snow animations use 1.33 over (span - 1), for example 1.33 / 23 for a 24 s phase.
        Snow_Wind_Transform.GetChild(0).GetComponent<Animator>().speed = 1.33f / (SnowWindSpeed-1);
        Snow_Wind_Transform.gameObject.SetActive(true);
    }

    private void Snow()
    {
        print("Snow");
        Snow_Transform.gameObject.SetActive(true);
        Snow_Transform.GetChild(0).GetComponent<Animator>().speed = 1.33f / (SnowSpeed-1);
    }
    private void Wind()
    {
        print("SnowWind");
        Wind_Transform.GetChild(0).GetComponent<Animator>().speed = 1f / (WindSpeed - 1);
        Wind_Transform.gameObject.SetActive(true);
    }
    void Deactivator()
    {
        print("Deactivator");
        Snow_Transform.gameObject.SetActive(false);
        Snow_Wind_Transform.gameObject.SetActive(false);
        Thunder_Transform.gameObject.SetActive(false);
        Wind_Transform.gameObject.SetActive(false);
    }

    void PlayWind()
    {
        AudioManager.Instance.PlayWind_Winter_Amb();
    }
    /// <summary>
    /// Queued with each closing Sunny; it turns the ambience off and calls PlayWinter.
    /// </summary>
    void StopWind()
    {
        AudioManager.Instance.AmibientOff();
        AudioManager.Instance.PlayWinter();
    }

    void PlaySnow()
    {
        AudioManager.Instance.PlaySnow();
    }

    void PlayWinter()
    {
        AudioManager.Instance.PlayWinter();
    }
   
}
