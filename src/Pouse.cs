using UnityEngine;

/// <summary>
/// Pouse.
/// because most of the games have global audios
/// and shit like that and pouse the game is simple but 
/// we have to route through every thing and sometimes 
/// its no possible ,so i  sholue to use this,write this down 
/// and include it every where.
/// 
/// </summary>
public class Pouse : MonoBehaviour {

	public static Pouse Instance;

	public AudioSource EXport;
	public AudioSource Import;


	// Use this for initialization
	void Awake () {
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Audio is paused before time stops; timeScale 0 halts scaled time but not AudioSource
	/// playback.
	/// </summary>
	public void PPouseLogic()
	{
		Import.Pause ();
		EXport.Pause ();

		Time.timeScale = 0f;
	}

	public void ResumeLogic()
	{
        Time.timeScale = 1f;

        // Only sources whose playback position is not zero are resumed, so a clip that never
        // started stays silent.
        if (Import.time != 0)
        { Import.Play(); }

        if (EXport.time != 0)
        { EXport.Play(); }

	
	}
}
