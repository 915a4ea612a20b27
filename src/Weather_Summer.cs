/*
 * Runs a summer weather cycle that has only wind and leaves effects. Initilize caches the Leaves
 * and Wind children and starts SpringController, which re-invokes itself every Weather_Intervals
 * seconds. When no sequence is active it rolls for one of three timed sequences; on a miss it may
 * play a bird sound and raises ProMulty by 2. Finished clears INWeatherMode so the next roll can
 * happen.
 */
using UnityEngine;

public class Weather_Summer : MonoBehaviour {


    private Transform Leaves_Transform;
    private Transform Wind_Transform;
 
    private Transform _transform;
    public int Weather_Probability;
    public int Weather_Intervals;
    public int SpetialEffectPro;
    private int ProMulty;
    public int Weather_Length;
    private float CloudSpeed;
    private float LeavesSpeed;
    private bool INWeatherMode;


    public void Initilize()
    {
        _transform = transform;
        Leaves_Transform = _transform.FindChild("Leaves");
        Wind_Transform = _transform.FindChild("Wind");
        SpringController();
    }

    private void SpringController()
    {
        Invoke("SpringController", Weather_Intervals);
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
            // Rolls 0 to 2 pick type 1 (30%), 3 to 6 type 2 (40%), 7 to 9 type 3 (30%).
            if (drp2 < 3)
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
        // For example a length of 60 gives a unit of 5, so wind is 20 s and leaves 25 s.
        float DrPeper = Weather_Length / 12.0f;
        float sunny1 = DrPeper * 1;
        float Wind = DrPeper * 4;
        float Leaeves = DrPeper * 5;
        // A Sunny between wind and leaves hides the wind first; the run ends after 12 units,
        // exactly Weather_Length.
        CloudSpeed = Wind;
        LeavesSpeed = Leaeves;
        Invoke("Sunny", 0f);
        Invoke("Wind", sunny1);
        Invoke("Sunny", (sunny1 + Wind));
        Invoke("Leaves", (sunny1*2 + Wind ));
        Invoke("Sunny", (sunny1 * 2 + Wind + Leaeves));
        Invoke("Finished", (sunny1 * 3 + Wind + Leaeves));
    }

    void Spring_Type_2()
    {
        // Wind takes 5 of the 7 units.
        float DrPeper = Weather_Length / 7.0f;
        float sunny1 = DrPeper * 1;
        float Wind = DrPeper * 5;
        CloudSpeed = Wind;
        Invoke("Sunny", 0f);
        Invoke("Wind", sunny1);
        Invoke("Sunny", (sunny1 + Wind));
        Invoke("Finished", (sunny1 * 2 + Wind ));
    }

    void Spring_Type_3()
    {
        // Leaves start while the wind is still shown, and both stay until Sunny. With length 60:
        // Wind at 5, Leaves at 20, Sunny at 45, Finished at 50, which is ten of the twelve units.
        float DrPeper = Weather_Length / 12.0f;
        float sunny1 = DrPeper * 1;
        float Wind = DrPeper * 3;
        float Leaeves = DrPeper * 5;
        CloudSpeed = Wind;
        LeavesSpeed = Leaeves;

        Invoke("Sunny", 0f);
        Invoke("Wind", sunny1);
        Invoke("Leaves", (sunny1 + Wind));
        Invoke("Sunny", (sunny1 + Wind + Leaeves));
        Invoke("Finished", (sunny1 * 2 + Wind + Leaeves));
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Finished()
    {
        INWeatherMode = false;
    }
    private void Sunny()
    {
        print("sunny");
        Deactivator();
    }

    private void Wind()
    {
        print("Wind");
        // Speed shrinks as the phase grows; for example, 20 s gives 1 / 19, about 0.053.
        Wind_Transform.GetChild(0).GetComponent<Animator>().speed = 1f / (CloudSpeed - 1);
        Wind_Transform.gameObject.SetActive(true);
    }

    private void Leaves()
    {
        print("Leaves");
        Leaves_Transform.gameObject.SetActive(true);
        Leaves_Transform.GetChild(0).GetComponent<Animator>().speed = 1f / (LeavesSpeed - 1);
    }

    private void LeavesDeactivator()
    {
        print("LeavesDeactivator");
        Leaves_Transform.gameObject.SetActive(false);
    }

    void Deactivator()
    {
        print("Deactivator");
        // Sunny calls this to hide both effects at each phase boundary.
        Leaves_Transform.gameObject.SetActive(false);
        Wind_Transform.gameObject.SetActive(false);
    }
}
