/*
 * Controls a rate-us panel. Each button plays a click sound and either starts rating, hides the
 * panel, or stores "2" under DataBase.Keys.GiveRate and then hides it. Show makes the panel
 * visible again.
 */
using UnityEngine;

public class RateUseManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnRateUsClicked()
    {
        Share.Instance.Send_Rate_Bazar();
        AudioManager.Instance.ButtonDown();
    }

    public void OnRemindMeLaterCLicked()
    {
        Close();
        AudioManager.Instance.ButtonDown();
    }

    public void OnNeverRemoindMeCLicked()
    {
        DataBase.SetSecureString(DataBase.Keys.GiveRate, "2", MainMenu.FinalAppleId);
        AudioManager.Instance.ButtonDown();
        Close();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    void Close()
    {
        gameObject.SetActive(false);
    }
}
