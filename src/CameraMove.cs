/*
 * Pans this object by a single finger and lets it glide after release. Update rebuilds the view's
 * corners from the static half sizes, moves opposite the finger delta only while the view stays
 * within x ±17.8 and y ±10, and keeps that delta in MoveVector. With no touch held, the same
 * bounded step repeats while drage shrinks MoveVector; hitting a bound or zero sets both stop
 * flags until the next touch clears them.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{

    float MinX = -5f;
    float MaxX = 5f;
    public	float speed;
	
	Vector2 MoveVector;
	Vector3 LastMoveVector;
	Vector2 DragVector;
	
	bool IsStopX;
	bool IsStopY;

    bool MousePressed;

	/// <summary>
	/// Half the view's extent in world units, read each frame to place the corners; nothing in this
	/// class assigns them.
	/// </summary>
	public static float camHalfHeight; 
	public static float camHalfWidth;
	
	Vector3 TopLeftPosition;
	Vector3 DownRightPosition;

    Touch touchZero;
	
	void Awake ()
	{
		
	}
	
	
	void Start ()
	{
		// Drag of 2 per second per axis: a glide starting at MoveVector.x = 10 reaches zero after
		// about 5 seconds.
		DragVector=new Vector2(2f,2f);
		speed = 1.5f;
		LastMoveVector=Input.mousePosition; 
	}
	
	
	void Update () 
	{
		// Corners come from the main camera's position, so the checks below test where the view's
		// edges would land after a step.
		TopLeftPosition=new Vector3(-camHalfWidth,camHalfHeight, 0)+Camera.main.transform.position;
		DownRightPosition=new Vector3(camHalfWidth,-camHalfHeight, 0)+Camera.main.transform.position;

        if (Input.touchCount == 1)
        {
            // get the first finger touch
            Touch touchZero = Input.GetTouch(0);

            if (touchZero.phase == TouchPhase.Began)
            {
                MousePressed = true;
            }
            if (touchZero.phase == TouchPhase.Ended)
            {
                MousePressed = false;
                return;
            }

            // Pixel delta since last frame; clearing both stop flags rearms the glide for after
            // release.
            MoveVector = touchZero.deltaPosition;
            IsStopX = false;
            IsStopY = false;
            if (MoveVector.x < 0)
            {
                // Example: delta.x = -20, deltaTime 0.02, speed 1.5 gives a step of +0.6, taken
                // only if the right edge stays below 17.8.
                if (DownRightPosition.x - MoveVector.x * Time.deltaTime * speed < 17.8)
                {
                    transform.Translate(-MoveVector.x * Time.deltaTime * speed, 0f, 0f);
                }
            }
            else
            {
                if (TopLeftPosition.x - MoveVector.x * Time.deltaTime * speed > -17.8)
                {
                    transform.Translate(-MoveVector.x * Time.deltaTime * speed, 0f, 0f);
                }
            }
            if (MoveVector.y < 0)
            {
                if (TopLeftPosition.y - MoveVector.y * Time.deltaTime * speed < 10)
                {
                    transform.Translate(0f, -MoveVector.y * Time.deltaTime * speed, 0f);
                }
            }
            else
            {
                if (DownRightPosition.y - MoveVector.y * Time.deltaTime * speed > -10)
                {
                    transform.Translate(0f, -MoveVector.y * Time.deltaTime * speed, 0f);
                }
            }
        }
		// Glide phase, using the last MoveVector; a step that would cross a bound stops both axes,
		// not just the blocked one.
		if(!MousePressed)
		{
			if(!IsStopX)
			{
				if(MoveVector.x<0)
				{

					if(DownRightPosition.x-MoveVector.x*Time.deltaTime*speed<17.8)
					{
						transform.Translate(-MoveVector.x*Time.deltaTime*speed,0f,0f);
						// Drag follows each step taken, so a frame that moves both axes slows the
						// glide twice.
						drage();
					}
					else
					{
						IsStopX=true;
                        IsStopY = true;
					}
				}
				else
				{
					if(TopLeftPosition.x-MoveVector.x*Time.deltaTime*speed>-17.8)
					{

						transform.Translate(-MoveVector.x*Time.deltaTime*speed,0f,0f);
						drage();
					}
					else
					{
						IsStopX=true;
                        IsStopY = true;
					}
				}
			}
			if(!IsStopY)
			{
                
				if(MoveVector.y<0)
				{	
					if(TopLeftPosition.y-MoveVector.y*Time.deltaTime*speed<10)
					{
						transform.Translate(0f,-MoveVector.y*Time.deltaTime*speed,0f);
						drage();
					}
					else
					{
						IsStopY=true;
                        IsStopX = true;
					}
				}
				else
				{
					if(DownRightPosition.y-MoveVector.y*Time.deltaTime*speed>-10)
					{
						transform.Translate(0f,-MoveVector.y*Time.deltaTime*speed,0f);
						drage();
					}
					else
					{
						IsStopY=true;
                        IsStopX = true;
					}
				}
			}			
		}
	}
	
	/// <summary>
	/// Slows MoveVector toward zero by DragVector per second on each axis, and stops both axes once
	/// either one crosses zero; an axis already at zero (a straight swipe) is left alone.
	/// </summary>
	void drage()
	{

		if(!IsStopX)
		{
			if(MoveVector.x<0)
			{
				MoveVector=new Vector2(DragVector.x*Time.deltaTime+MoveVector.x,MoveVector.y);
				if(MoveVector.x>=0)
				{
					IsStopX=true;
					IsStopY=true;
				}
			}
			else if(MoveVector.x>0)
			{
				MoveVector=new Vector2(-DragVector.x*Time.deltaTime+MoveVector.x,MoveVector.y);
				if(MoveVector.x<=0)
				{
					IsStopX=true;
					IsStopY=true;
				}
			}
		}
		if(!IsStopY)
		{
			if(MoveVector.y<0)
			{

				MoveVector=new Vector2(MoveVector.x,MoveVector.y+DragVector.y*Time.deltaTime);
				if(MoveVector.y>=0)
				{
					IsStopY=true;
					IsStopX=true;
				}
			}
			else if(MoveVector.y>0)
			{
				MoveVector=new Vector2(MoveVector.x,MoveVector.y-DragVector.y*Time.deltaTime);
				if(MoveVector.y<=0)
				{
					IsStopY=true;
					IsStopX=true;
				}
			}		
		}
	}
}
