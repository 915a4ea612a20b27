/*
 * Plays pooled one-shot poof effects: Start fills the pool, and Poof places an object at the given
 * x and y with z -4.2, plays the poof clip once and hides it 0.51 seconds later.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public static EffectManager Instance;
	private void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		PoolManager.Instance.FillPool_PoofEffect();
	}

	public void Poof(Vector3 pos){

		Transform temp = PoolManager.Instance.GetPool_PoolEffect();

		temp.position = new Vector3(pos.x,pos.y,-4.2f);

		SkeletonAnimation skeleton = temp.GetComponent<SkeletonAnimation>();
		skeleton.state.SetAnimation(0,"poof",false);
		MyTime.IInvoke(()=>{
			temp.gameObject.SetActive(false);
		},0.51f);

	}
}
