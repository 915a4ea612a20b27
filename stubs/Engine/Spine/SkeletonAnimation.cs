// Stand-in for spine-unity's SkeletonAnimation (pre-3.5, global namespace): the component that owns a skeleton and
// its AnimationState and advances the state by the scaled frame time. Nothing is drawn.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour {
	public float timeScale = 1;
	public int SlotCount = 9;	// stand-in skeleton data: every skeleton has this many slots

	Spine.AnimationState _state;
	Spine.Skeleton _skeleton;

	public Spine.AnimationState state { get { Init(); return _state; } }
	public Spine.Skeleton skeleton { get { Init(); return _skeleton; } }

	/// <summary>The current animation of track 0.</summary>
	public string AnimationName { get { return state.CurrentName; } }

	// A clone copies the fields; its Awake gives it its own state and skeleton.
	void Awake() {
		_state = null;
		Init();
	}

	void Init() {
		if (_state != null) return;
		_state = new Spine.AnimationState();
		_skeleton = new Spine.Skeleton(SlotCount);
	}

	void Update() {
		state.Update(Time.deltaTime * timeScale);
	}
}
