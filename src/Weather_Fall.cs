/*
 * Runs a random autumn weather cycle on a spawned object whose children hold rain, splash,
 * thunder, leaves and rainy wind. Initilize caches those children and starts SpringController.
 * SpringController re-invokes itself every Weather_Intervals seconds and, when no storm is
 * running, rolls whether to start one of three timed sequences. Each sequence only queues phase
 * methods with Invoke at summed delays; those methods toggle objects, set animator speeds and call
 * AudioManager. INWeatherMode is set when a storm starts and cleared by Finished, so a new storm
 * cannot begin until the previous one's Finished has run.
 */
using UnityEngine;

public class Weather_Fall : MonoBehaviour {
    
    private Transform Rain_Transform;
    private Transform RainSplash_Transform;
    private Transform Thunder_Transform;
    private Transform Leaves_Transform;
    private Transform RainyWind_Transform;
    
    private GameObject RainBox1;
    private GameObject RainBox2;
    private GameObject RainBox3;
    
    private Transform _transform;
    /// <summary>
    /// Chance out of 10 per tick: a roll from 0 to 9 that is below Weather_Probability + ProMulty
    /// starts a storm, so 3 alone means 30%.
    /// </summary>
    public int Weather_Probability;
    public int Weather_Intervals;
    /// <summary>
    /// Bonus added to the chance. It grows by 2 on each tick that isn't skipped. It is zeroed when
    /// a storm starts, but the += 2 after that branch leaves it at 2.
    /// </summary>
    private int ProMulty;
    public int Weather_Length;
    /// <summary>
    /// Span in seconds of the current wind or leaves phase; WindyRainy and Leaves turn it into an
    /// animator speed of 1 / (span - 1).
    /// </summary>
    private float CloudSpeed;
    private float LeavesSpeed;
    private bool INWeatherMode;
    
	public void Initilize () 
    {
        _transform = transform;
        // Requires children named RAIN, Thunder, Leaves and RainyWind. RAIN's child 1 is the rain
        // and its child 0 the splash; the rain's children 1 to 3 are the staggered boxes.
        Rain_Transform = _transform.FindChild("RAIN").GetChild(1);
        RainSplash_Transform = _transform.FindChild("RAIN").GetChild(0);
        RainBox1 = Rain_Transform.GetChild(1).gameObject;
        RainBox2 = Rain_Transform.GetChild(2).gameObject;
        RainBox3 = Rain_Transform.GetChild(3).gameObject;
        Thunder_Transform = _transform.FindChild("Thunder");
        Leaves_Transform = _transform.FindChild("Leaves");
        RainyWind_Transform = _transform.FindChild("RainyWind");
        SpringController();
	}
    
    private void SpringController()
    {
        // Rescheduling comes before the busy check so the loop keeps ticking during a storm; a
        // tick that finds INWeatherMode set changes nothing.
        Invoke("SpringController",Weather_Intervals);
        if (INWeatherMode)
            return;
        int drp = Random.Range(0, 10);
        
        print(drp);
        // Example: probability 3 with a bonus of 4 gives a limit of 7, so rolls 0 to 6 start a
        // storm, 70%.
        if (drp < Weather_Probability + ProMulty)
        {
            INWeatherMode = true;
            ProMulty = 0;
            int drp2 = Random.Range(0, 10);
            
            print(drp2);
            // Rolls 0 to 3 pick type 1 (40%), 4 to 6 type 2 (30%), 7 to 9 type 3 (30%).
            if (drp2 < 4)
                Spring_Type_1();
            else if (drp2 < 7)
                Spring_Type_2();
            else
                Spring_Type_3();
        }
        ProMulty += 2;

    }
    
    void Spring_Type_1()
    {
        // The unit is a twelfth of Weather_Length: 60 gives 5, and 65 about 5.42.
        float DrPeper = Weather_Length / 12.0f;
        // With length 60: Leaves at 5, Thunder at 30, rain starts while leaves and thunder stop at
        // 32, Sunny and rain shutdown at 57, Finished at 62. The run is Weather_Length plus the 2
        // s thunder, and the leaves animator gets 1 / 24.
        float sunny1 = DrPeper * 1;
        float thunder = 2.0f;
        float rain = DrPeper * 5;
        float leaves = DrPeper * 5;
        LeavesSpeed = leaves;

        Invoke("Sunny", 0f);
        Invoke("Leaves", sunny1);
        Invoke("Thunder", (sunny1 + leaves));
        Invoke("Rainy", (sunny1 + leaves + thunder));
        Invoke("LeavesDeactivator", (sunny1 + leaves + thunder));
        Invoke("TunderDeactivator", (sunny1 + leaves + thunder));
        Invoke("Sunny", (sunny1 + leaves + thunder + rain));
        Invoke("RainDeactivator", (sunny1 + leaves + thunder + rain));
        Invoke("Finished", (sunny1*2 + leaves + thunder + rain));
    }

    void Spring_Type_2()
    {
        // With length 64 the unit is 8: Thunder at 8, rain and wind with thunder off at 10, rain
        // shutdown at 33.8, Leaves at 34, Sunny at 58, Finished at 66.
        float DrPeper = Weather_Length / 8.0f;
        float sunny1 = DrPeper * 1;
        float thunder = 2.0f;
        float rain = DrPeper * 3;
        float RainyWind = DrPeper * 3;
        LeavesSpeed = rain;
        CloudSpeed = RainyWind;
        Invoke("Sunny", 0f);
        Invoke("Thunder", sunny1);
        Invoke("Rainy", (sunny1 + thunder));
        Invoke("WindyRainy", (sunny1 + thunder));
        Invoke("TunderDeactivator", (sunny1 + thunder));
        Invoke("Leaves", (sunny1 + thunder+RainyWind));
        Invoke("RainDeactivator", (sunny1 + thunder+RainyWind-0.2f));

        Invoke("Sunny", (sunny1 + thunder+RainyWind+rain));
        Invoke("Finished", (sunny1*2 + thunder+RainyWind+rain));
    }

    void Spring_Type_3()
    {
       
        // With length 66 the unit is 6: Leaves at 6, Rainy at 24, leaves off at 25, WindyRainy at
        // 42, Sunny and rain shutdown at 60, Finished at 66, so the 11 units fill the whole
        // length.
        float DrPeper = Weather_Length / 11.0f;
        float sunny1 = DrPeper * 1;
        float Leav = DrPeper * 3;
        float rain = DrPeper * 3;
        float RainyWind = DrPeper * 3;
        LeavesSpeed = rain;
        CloudSpeed = RainyWind;
        Invoke("Sunny", 0f);
        Invoke("Leaves", sunny1);
        Invoke("Rainy", (sunny1 + rain));
        Invoke("LeavesDeactivator", (sunny1 + rain+1f));
        Invoke("WindyRainy", (sunny1 + rain + Leav));
        
        Invoke("Sunny", (sunny1 + rain + Leav+RainyWind));
        Invoke("RainDeactivator", (sunny1 + rain + Leav + RainyWind));
        Invoke("Finished", (sunny1*2 + rain + Leav + RainyWind));
    }

    /// <summary>
    /// Runs sunny1 after the closing Sunny; clearing INWeatherMode lets the next SpringController
    /// tick roll again.
    /// </summary>
    private void Finished()
    {
        AudioManager.Instance.PlayFall();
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
        
        // The thunder sound is called now, while the object's activation goes to MyTime.IInvoke
        // with 0.5.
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
    private void Rainy()
    {
        print("Rainy");
        Rain_Transform.gameObject.SetActive(true);
        RainActivator();
    }

    private void WindyRainy()
    {
        print("WindyRainy");
        // CloudSpeed comes from the type that queued this call: 24 for type 2 at length 64 gives 1
        // / 23.
        RainyWind_Transform.GetChild(0).GetComponent<Animator>().speed = 1f / (CloudSpeed-1);
        RainyWind_Transform.gameObject.SetActive(true);
    }

    private void Leaves()
    {
        print("Leaves");
        
        Leaves_Transform.gameObject.SetActive(true);
        AudioManager.Instance.PlayWind_Fall_Amb();
        Leaves_Transform.GetChild(0).GetComponent<Animator>().speed = 1f / (LeavesSpeed-1);
    }

    private void LeavesDeactivator()
    {
        print("LeavesDeactivator");
        Leaves_Transform.gameObject.SetActive(false);
    }

    void Deactivator()
    {
        print("Deactivator");
        Rain_Transform.gameObject.SetActive(false);
        RainSplash_Transform.gameObject.SetActive(false);
        Thunder_Transform.gameObject.SetActive(false);
        Leaves_Transform.gameObject.SetActive(false);
        RainyWind_Transform.gameObject.SetActive(false);
        
    }

    /// <summary>
    /// Rain pieces are handed to MyTime.IInvoke in steps: box 3 at 0.5, box 1 at 1.0, box 2 at 1.5
    /// and the splash at 2.0.
    /// </summary>
    private void RainActivator()
    {
        print("RainActivator");
        AudioManager.Instance.PlayRain();
        AudioManager.Instance.PlayRainAmb();
        MyTime.IInvoke(() =>
        {
            RainBox3.SetActive(true);
        }, 0.5f);

        MyTime.IInvoke(() =>
        {
            RainBox1.gameObject.SetActive(true);
        }, 1.0f);

        MyTime.IInvoke(() =>
        {
            RainBox2.gameObject.SetActive(true);
        }, 1.5f);

        MyTime.IInvoke(() =>
        {
            RainSplash_Transform.gameObject.SetActive(true);
        }, 2.0f);
    }

    /// <summary>
    /// Reverse of RainActivator: the splash is hidden at once, then boxes 3, 1 and 2 and finally
    /// the whole rain object go to MyTime.IInvoke at 0.5 to 2.0.
    /// </summary>
    private void RainDeactivator()
    {

        print("RainDeactivator");
        AudioManager.Instance.PlayFall();
        MyTime.IInvoke(() =>
        {
            RainBox3.SetActive(false);
        }, 0.5f);

        MyTime.IInvoke(() =>
        {
            RainBox1.SetActive(false);
        }, 1.0f);

        MyTime.IInvoke(() =>
        {
            RainBox2.SetActive(false);
        }, 1.5f);

        MyTime.IInvoke(() =>
        {
            Rain_Transform.gameObject.SetActive(false);
        }, 2.0f);

        RainSplash_Transform.gameObject.SetActive(false);
    }
}
