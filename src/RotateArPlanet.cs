/*
 * Moves a game object along its own right axis each frame and sets which way it faces by rotating
 * it 0 or 180 degrees about Y and setting the sign of its Z scale. MoveAround runs as a coroutine
 * started by name, and StopMoveAroundn stops it by that same name. IsLEftToright and ISRotate hold
 * facing separately, and GetRotate reads only IsLEftToright.
 */
using UnityEngine;
using System.Collections;

public class RotateArPlanet : MonoBehaviour {
	Transform centre;
	public float radius;
	public float height = 2.0f;
	public float translationSpeed = 10.0f;
	CircleCollider2D planet;
	Vector3 surfaceNormal;

	Transform _transform;

	void Awake()
	{
		_transform = transform;
	}


	private Vector3 Direction;

	public void OrbitInitialization(bool defoult, CircleCollider2D planett, Vector3 Pos)
	{
	}
	public GameObject BuilderRoot;
	
	bool IsLEftToright=true;

	private bool ISRotate;

	float inputmag;

	IEnumerator MoveAround()
	{
		while(true)
		{
			// Scaling by frame time keeps speed frame-rate independent: speed 10 at 0.02 s moves
			// 0.2 units per frame.
			inputmag = translationSpeed * Time.deltaTime;
			_transform.position += _transform.right * inputmag;
			yield return null;
		}
	}

	IEnumerator FixRotation()
	{
		while(true)
		{
			surfaceNormal = _transform.position - centre.position;
			surfaceNormal.Normalize ();
				
			// Turns the up axis onto the outward direction from the centre, keeping the object
			// upright around it.
			transform.rotation = Quaternion.FromToRotation (_transform.up, surfaceNormal) * _transform.rotation;
			
			yield return null;
		}
	}

	public void FlipRotation()
	{
		   _transform.localScale = new Vector3(_transform.localScale.x, _transform.localScale.y ,  _transform.localScale.z * -1);
		
		print("FlipRotation");
		if(ISRotate)
		{
			ISRotate=false;
			_transform.rotation= Quaternion.Euler(0,0,0);
		}
		else
		{
			ISRotate=true;
			_transform.rotation = Quaternion.Euler(0,180,0);
		}
	}
	
	public void SetRightToLEft()
	{
		IsLEftToright=false;
		_transform.rotation= Quaternion.Euler(0,180,0);
		// World scale is read and written back as local scale, with Z forced negative, so repeated
		// calls keep it negative.
		float scaleZ = _transform.lossyScale.z;
		if(scaleZ>0)
		{
			scaleZ *=-1;
		}
		_transform.localScale = new Vector3(_transform.lossyScale.x, _transform.lossyScale.y ,  scaleZ);
	}
	
	public void SetLeftToRight()
	{
		IsLEftToright=true;
		_transform.rotation= Quaternion.Euler(0,0,0);
		
		float scaleZ = _transform.lossyScale.z;
		if(scaleZ<0)
		{
			scaleZ *=-1;
		
		}	
		_transform.localScale = new Vector3(_transform.lossyScale.x, _transform.lossyScale.y ,  scaleZ);
	}

	public bool GetRotate()
	{
		if(IsLEftToright)
			return false;
		else
			return true;
	}

	public void SetRotatation(bool trigger)
	{
		// Flips only when ISRotate differs from the request, so repeating a value does not flip
		// twice.
		if(trigger)
		{
			if(ISRotate)
			{
				_transform.localScale = new Vector3(_transform.lossyScale.x, _transform.lossyScale.y ,  _transform.lossyScale.z * -1);				_transform.Rotate(0,180,0);
			
				ISRotate=false;
			}
		}
		else
		{
			if(!ISRotate)
			{
				_transform.localScale = new Vector3(_transform.lossyScale.x, _transform.lossyScale.y ,  _transform.lossyScale.z * -1);
				_transform.Rotate(0,180,0);
			
				ISRotate=true;
			}
		}
	}
	
	public void StartFixRotation()
	{
	}
	
	public void StartMoveAround()
	{
		// Stopping first keeps a second copy of MoveAround from doubling the speed.
		StopMoveAroundn ();
		StartCoroutine ("MoveAround");
	}
	public void StopFixRotation()
	{
	}
    
	public void StopMoveAroundn()
	{
		StopCoroutine ("MoveAround");
	}

	public void HideBuilder(bool Trigger)
	{
		BuilderRoot.SetActive (Trigger);
	}

}
