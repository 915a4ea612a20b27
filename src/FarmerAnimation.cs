/*
 * Drives two Spine skeletons, a body and a second one, and each public method pairs a body
 * animation with a second-skeleton animation whose names come from inspector strings.
 */
using UnityEngine;

public class FarmerAnimation : MonoBehaviour {
    public  SkeletonAnimation _animation;
	public SkeletonAnimation _animation2;
    public string Kasht;
    public string Bardasht;
	public string TreeBardasht;
    public string Run;
	public string Bil;
	public string Das;
	public string Sabad;
	public string Idle0;

	public string CharecterIdle1;
	public string CharecterIdle2;

    /// <summary>
    /// Remembers the body's clip so repeating a request does not restart it; the second skeleton
    /// has no such check and restarts each time.
    /// </summary>
    private string currentAnimation = string.Empty;
	private string currentAnimation2 = string.Empty;

    void Start()
    {
    }

    void Update()
    {

    }

    public void FarmerRun() {
        SetAnimation(Run, true);
		SetAnimation2 (Idle0, false);
    }

    public void GoIdle()
    {
        // Range with int bounds excludes 2, so rng is 0 or 1, picking each idle about half the
        // time.
        int rng = UnityEngine.Random.Range(0, 2);
        if (rng == 0)
        {
            SetAnimation(CharecterIdle1, true);
        }
        else
        {
            SetAnimation(CharecterIdle2, true);
        }
		SetAnimation2(Idle0, false);
    }

    public void FarmerKasht() {
        SetAnimation(Kasht, true);
		SetAnimation2 (Bil, true);
    }

    public void FArmerBardasht()
    {
        SetAnimation(Bardasht, true);
		SetAnimation2 (Das, true);
    }

	public void FarmerBardashtTree( Color FroutColor )
    {
        SetAnimation(TreeBardasht, true);
		SetAnimation2 (Sabad, true);
		SetColor2 ( FroutColor );
    }



    private void SetAnimation(string anim, bool loop)
    {
        if (currentAnimation != anim)
        {
            _animation.state.SetAnimation(0, anim, loop);
            currentAnimation = anim;
        }
    }

	private void SetAnimation2(string anim, bool loop)
	{
		_animation2.gameObject.SetActive (true);
		_animation2.state.SetAnimation(0, anim, loop);
		currentAnimation2 = anim;
	}
	/// <summary>
	/// Tints slots 6, 7 and 8 of the second skeleton, which must therefore have at least nine
	/// slots.
	/// </summary>
	void SetColor2( Color color ) {
		_animation2.skeleton.Slots [6].SetColor (color);
		_animation2.skeleton.Slots [7].SetColor (color);
		_animation2.skeleton.Slots [8].SetColor (color);
	}
}
