/*
 * Drives spring weather on a spawned object with rain, splash, thunder, rainbow and rainy wind
 * children. Initilize caches them and starts SpringController, which re-invokes itself every
 * Spring_Weather_Intervals seconds. When no storm is active it rolls for one of three timed
 * sequences, and on a miss it may play one of two bird sounds. Each sequence only queues phase
 * methods with Invoke at summed delays. Finished clears INWeatherMode so the next tick can roll
 * again; rainbow fades go through JuiceUp.
 */
using UnityEngine;

public class Weather_Spring : MonoBehaviour {
    private Transform Rain_Transform;
    private Transform RainSplash_Transform;
    private Transform Thunder_Transform;
    private Transform Rainbow_Transform;
    private Transform  RainyWind_Transform;

    private GameObject RainBox1;
    private GameObject RainBox2;
    private GameObject RainBox3;


    private Transform _transform;
    /// <summary>
    /// Chance out of 10 per tick, raised by ProMulty after each miss.
    /// </summary>
    public int Spring_Weather_Probability;
    public int Spring_Weather_Intervals;
    /// <summary>
    /// Chance out of 10 that a missed tick plays a bird sound.
    /// </summary>
    public int SpetialEffectPro;
    /// <summary>
    /// Grows by 2 only on a miss, and stays at 0 after a storm starts.
    /// </summary>
    private int ProMulty;
    public int Weather_Length;
    private float CloudSpeed;
    private bool INWeatherMode;

    public void Initilize()
    {
        _transform = transform;
        // Expects children named RAIN, Thunder, Rainbow and RainyWind. RAIN's child 1 is the rain,
        // with boxes at its children 1 to 3, and RAIN's child 0 is the splash.
        Rain_Transform = _transform.FindChild("RAIN").GetChild(1);
        RainSplash_Transform = _transform.FindChild("RAIN").GetChild(0);
        RainBox1 = Rain_Transform.GetChild(1).gameObject;
        RainBox2 = Rain_Transform.GetChild(2).gameObject;
        RainBox3 = Rain_Transform.GetChild(3).gameObject;
        Thunder_Transform = _transform.FindChild("Thunder");
        Rainbow_Transform = _transform.FindChild("Rainbow");
        RainyWind_Transform = _transform.FindChild("RainyWind");
        SpringController();
    }

    private void SpringController()
    {
        // Rescheduling comes first, so ticks keep coming during a storm; a busy tick returns
        // without rolling or raising the bonus.
        Invoke("SpringController", Spring_Weather_Intervals);
        if (INWeatherMode)
            return;
        int drp = Random.Range(0, 10);
        // Example: probability 2 after three misses has ProMulty 6, so rolls 0 to 7 hit, 80%.
        if (drp < Spring_Weather_Probability + ProMulty)
        {
            INWeatherMode = true;
            ProMulty = 0;
            int drp2 = Random.Range(0, 10);
            if (drp2 < 4)
                Spring_Type_1();
            else if (drp2 < 7)
                Spring_Type_2();
            else
                Spring_Type_3();
        }
        else
        {
            int drp3 = Random.Range(0, 10);
            if (drp3 < SpetialEffectPro)
            {
                // Range(0, 2) yields 0 or 1, so each bird sound is picked half the time.
                int drp4 = Random.Range(0, 2);
                if(drp4==0)
                AudioManager.Instance.PlayBird(0);
                    else
                    AudioManager.Instance.PlayBird(1);
            }
            ProMulty += 2;
        }

    }
    void Spring_Type_1()
    {
        // The unit is a tenth of Weather_Length; the fixed 2 s thunder comes on top.
        float DrPeper = Weather_Length / 10.0f;
        // With length 50 the unit is 5: Thunder at 10, rain on and thunder off at 12, rainbow and
        // rain shutdown at 42, Sunny and rainbow fade-out at 47, Finished at 57.
        float sunny1 = DrPeper * 2;
        float thunder = 2.0f;
        float rain = DrPeper * 6;
        float rainbow = DrPeper * 1;

        Invoke("Sunny", 0f);
        Invoke("Thunder", sunny1);
        Invoke("Rainy", (sunny1 + thunder));
        Invoke("TunderDeactivator", (sunny1 + thunder));
        Invoke("RainBow", (sunny1 + thunder + rain));
        Invoke("RainDeactivator", (sunny1 + thunder + rain));
        Invoke("Sunny", (sunny1 + thunder + rain + rainbow));
        Invoke("RainBowDeactivator", (sunny1 + thunder + rain + rainbow));
        Invoke("Finished", (sunny1*2 + thunder + rain + rainbow));
    }

    void Spring_Type_2()
    {
        // The unit is a thirteenth of Weather_Length, here and in type 3.
        float DrPeper = Weather_Length / 13.0f;
        float sunny1 = DrPeper * 1;
        float thunder = 2.0f;
        float rain = DrPeper * 4;
        float rainbow = DrPeper * 1;
        float RainyWind = DrPeper * 6;
        CloudSpeed = RainyWind;
        print(CloudSpeed);
        Invoke("Sunny", 0f);
        Invoke("Rainy", sunny1);
        Invoke("Thunder", (sunny1 + rain));
        Invoke("WindyRainy", (sunny1 + rain + thunder));
        Invoke("TunderDeactivator", (sunny1 + rain + thunder));
        Invoke("RainBow", (sunny1 + thunder + rain + RainyWind));
        Invoke("RainDeactivator", (sunny1 + thunder + rain + RainyWind));
        Invoke("Sunny", (sunny1 + thunder + rain + RainyWind + rainbow));
        Invoke("RainBowDeactivator", (sunny1 + thunder + rain + RainyWind + rainbow));
        Invoke("Finished", (sunny1*2 + thunder + rain + RainyWind + rainbow));
    }

    void Spring_Type_3()
    {
        // Two rain spells, each closed by a rainbow. With length 65: Rainy at 5, first rainbow at
        // 25, its fade-out and Thunder at 30, Rainy again with wind at 32, second rainbow at 62,
        // Sunny at 67, Finished at 72. That is 14 units plus the 2 s thunder, because rainbow is
        // counted twice.
        float DrPeper = Weather_Length / 13.0f;
        float sunny1 = DrPeper * 1;
        float thunder = 2.0f;
        float rain = DrPeper * 4;
        float rainbow = DrPeper * 1;
        float RainyWind = DrPeper * 6;
        CloudSpeed = RainyWind;

        Invoke("Sunny", 0f);
        Invoke("Rainy", sunny1);
        Invoke("RainBow", (sunny1 + rain));
        Invoke("RainDeactivator", (sunny1 + rain));
        Invoke("Thunder", (sunny1 + rain + rainbow));
        Invoke("RainBowDeactivator", (sunny1 + rain + rainbow));
           
        Invoke("WindyRainy", (sunny1 + rain + rainbow+thunder));
        Invoke("Rainy", (sunny1 + rain + rainbow+thunder));
        Invoke("TunderDeactivator", (sunny1 + rain + rainbow+thunder));
        Invoke("RainBow", (sunny1 + rain + rainbow + thunder + RainyWind));
        Invoke("RainDeactivator", (sunny1 + rain + rainbow + thunder + RainyWind));
        Invoke("Sunny", (sunny1 + rain + rainbow + thunder + RainyWind + rainbow));
        Invoke("RainBowDeactivator", (sunny1 + rain + rainbow + thunder + RainyWind + rainbow));

        Invoke("Finished", (sunny1*2 + rain + rainbow + thunder + RainyWind + rainbow));
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only clears the flag; the spring sound switch happens in RainDeactivator instead.
    /// </summary>
    void Finished()
    {
        INWeatherMode = false;
    }
    private void Sunny()
    {
        print("sunny");
        // Deactivator here leaves the rainbow on, so only RainBowDeactivator hides it.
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
        // Stopping thunder is also where the rain ambience is called again.
        AudioManager.Instance.PlayRainAmb();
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
        RainyWind_Transform.GetChild(0).GetComponent<Animator>().speed = 1f / (CloudSpeed-1);
        RainyWind_Transform.gameObject.SetActive(true);
    }

    private void RainBow()
    {
        print("RainBow");
        Rainbow_Transform.gameObject.SetActive(true);
        var rainbow01 = Rainbow_Transform.GetChild(0).GetComponent<SpriteRenderer>();
        print(rainbow01.name);
        // Keeps the sprite's RGB and passes ColorTo alpha 0 as start and alpha 1 as end, with 5f
        // and true.
        JuiceUp.Instance.ColorTo(rainbow01, new Color(rainbow01.color.r, rainbow01.color.g, rainbow01.color.b, 0), new  Color(rainbow01.color.r, rainbow01.color.g, rainbow01.color.b, 1), 5f, true);

    }

    private void RainBowDeactivator()
    {
        print("RainBowDeactivator");
        var rainbow01 = Rainbow_Transform.GetChild(0).GetComponent<SpriteRenderer>();
        JuiceUp.Instance.ColorTo(rainbow01, new Color(rainbow01.color.r, rainbow01.color.g, rainbow01.color.b, 1), new Color(rainbow01.color.r, rainbow01.color.g, rainbow01.color.b, 0), 5f, true);
        // The hide waits 6, one more than the 5f given to ColorTo.
        MyTime.IInvoke(() =>
        {
            Rainbow_Transform.gameObject.SetActive(false);
        }, 6f);
    }

    void Deactivator()
    {
        Rain_Transform.gameObject.SetActive(false);
        RainSplash_Transform.gameObject.SetActive(false);
        Thunder_Transform.gameObject.SetActive(false);
        RainyWind_Transform.gameObject.SetActive(false);

    }

    /// <summary>
    /// Rain pieces go to MyTime.IInvoke in steps: box 3 at 0.5, box 1 at 1.0, box 2 at 1.5, splash
    /// at 2.0.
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

    private void RainDeactivator()
    {

        print("RainDeactivator");
        // Rain shutdown also switches audio back through PlaySpring and AmibientOff, and hides the
        // splash at once.
        AudioManager.Instance.PlaySpring();
        AudioManager.Instance.AmibientOff();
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
