using UnityEngine;

/// <summary>
/// Scene controller for the credits screen; Escape and the back button both return to the main menu
/// through the loading scene.
/// </summary>
public class CreditManager : MonoBehaviour
{
	public static CreditManager Instance;
	public AudioClip CreditClip;

	private void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			OnBackClicked();
		}
	}

	public void OnBackClicked(){
		AudioManager.Instance.ButtonDown();
		AudioManager.Instance.SavePlaybackTime();
		// Must be set before loading "Loading", which reads it to know which scene to open next.
		LoadingLEvel.LevelName = "MainMenu";
		Application.LoadLevel("Loading");
	}
}
