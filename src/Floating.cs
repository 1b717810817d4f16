/*
 * Bobs a transform around a stored start position, moving x along a sine and y along a cosine of
 * angles that grow with frame time. RandomizeStart picks a mirror sign and, optionally, random
 * starting angles. UpdateStartPosition has to be called again after the object is moved elsewhere,
 * or the motion snaps back to the old centre.
 */
using UnityEngine;

public class Floating : MonoBehaviour
{
	public bool floatingEnabled = true;
	
	/// <summary>
	/// Only radiusY and floatSpeedY get initial values here; radiusX and floatSpeedX start at 0
	/// unless set in the inspector.
	/// </summary>
	public float radiusX, radiusY = 0.02f;
	public float floatSpeedX, floatSpeedY = 2.5f;
	
	private float angleX, angleY, sign;
	private Vector3 startPosition;

	public float x,y;
	
	public bool randomizeAngle = false;

	public void RandomizeStart()
	{
		// A sign of -1 mirrors the whole path through the start position.
		sign = Random.Range(0,2) == 1 ? -1 : 1;
		
		if (randomizeAngle)
		{
			// Random phase offsets of 0 to 2 radians.
			if (radiusX != 0) angleX = Random.Range(0f,2f);
			
			if (radiusY != 0) angleY = Random.Range(0f,2f);
		}
	}
	
	void Start ()
	{
		RandomizeStart();
		
		UpdateStartPosition();
	}
	
	public void ResetAngles ()
	{
		angleX = 0;
		angleY = 0;
	}
	
	public void FlipSign ()
	{
		sign = sign * -1;
	}
	
	public void UpdateStartPosition ()
	{
		startPosition = transform.localPosition;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!floatingEnabled)  return;
		
		transform.localPosition = CalculatePosition();
	}
	
	public Vector3 CalculatePosition ()
	{
		float floatX = floatSpeedX;
		float floatY = floatSpeedY;
		
		// At half time scale the speeds double, so the bobbing keeps its real-time pace.
		if (Time.timeScale == 0.5f)
		{
			floatX *= 2;
			floatY *= 2;
		}
		
		x = 0;
		y = 0;
		if (floatX != 0)
		{
			angleX = angleX+floatX*Time.deltaTime;
			x = radiusX*Mathf.Sin(angleX);
		}
		if (floatY != 0)
		{
			angleY = angleY+floatY*Time.deltaTime;
			// With angleY near 0, y is close to radiusY (0.02), so the object starts offset from
			// its centre rather than on it.
			y = radiusY*Mathf.Cos(angleY);
		}
		
		Vector3 pos = transform.localPosition;
		
		// An axis with zero speed keeps its current coordinate.
		if (floatSpeedY != 0) pos.y = startPosition.y+y*sign;
		if (floatSpeedX != 0) pos.x = startPosition.x+x*sign;
		
		return pos;
	}
}
