/*
 * Moves an object forward along its local z axis every frame and sideways on request, banking a
 * separate model toward the side it moves. Speeds ramp toward targets set by IncreaseSpeed, and a
 * boost flag multiplies forward motion. Hangar mode replaces all of this with a 90 degrees per
 * second spin of the model.
 */
using UnityEngine;

[System.Serializable]
public class Motor : MonoBehaviour
{
	public float forwardSpeed;
	public float sidewaysSpeed;
	public float maxRotationAngle;
	public Transform modelToRotate;
	public float leftViewportBound;
	public float rightViewportBound;
	private float slerpTime;
	public float boostMultiplier;
	
	private bool applyBoost;
	
	public float timeToReachNewSpeed;
	private float expectedForwardSpeed;
	private float expectedSidewaysSpeed;
	private float forwardSpeedIncrement;
	private float sidewaysSpeedIncrement;
	private bool hangarMode;
	public Motor()
	{
		maxRotationAngle = 45;
		slerpTime = 0.1f;
		boostMultiplier = 1.0f;
		timeToReachNewSpeed = 2.0f;
		
	}
	
	public void Start()
	{		
		// Movement here is done with Translate, so a non-kinematic Rigidbody is reported as an
		// error.
		if ( GetComponent<Rigidbody>().isKinematic == false )
			Debug.LogError("Script must be attached to kinematic rigidbody only.");
	}
	
	public void Update()
	{	
		if ( hangarMode == false )
		{
			// Example: at speed 10, IncreaseSpeed(20, ...) stores an increment of 10, so 5 units
			// per second are added and 20 is reached after about 2 seconds. A target below the
			// current speed is never approached.
			if ( forwardSpeed < expectedForwardSpeed  )
			{
				// gradually increase the speed using forwardspeed increment stored at IncreaseSpeed call.
				forwardSpeed += (forwardSpeedIncrement*Time.deltaTime) / timeToReachNewSpeed;
			}
	
			if ( sidewaysSpeed < expectedSidewaysSpeed )
			{
				// gradually increase the speed using sidewaysSpeedIncrement stored at IncreaseSpeed call. 
				sidewaysSpeed += (sidewaysSpeedIncrement*Time.deltaTime) / timeToReachNewSpeed;
			}
	
			if ( applyBoost == true )
			{
				// A multiplier under 1 is treated as 1, so boosting never slows the object.
				float boost = boostMultiplier >= 1.0f ? boostMultiplier : 1;
				Debug.Log("Applying boost " + boost);
				transform.Translate( 0, 0, boost * forwardSpeed * Time.deltaTime, Space.Self );
			}
			else
				transform.Translate( 0, 0, forwardSpeed * Time.deltaTime, Space.Self );	
		}
		else
			RotateForHangarMode();
	}
	
	private void RotateForHangarMode()
	{
		modelToRotate.Rotate( 0,0,90*Time.deltaTime, Space.Self );
	}
	
	public void StartHangarMode() { hangarMode = true; }
	public void StopHangarMode() { hangarMode = false; }
	
	public void MoveLeft()
	{
		if ( WithinLeftBoundary() == true )
			transform.Translate( -sidewaysSpeed * Time.deltaTime, 0, 0, Space.Self );
			
		// Builds a rotation with only z set to maxRotationAngle, then Slerps 0.1 of the way toward
		// it on each call. Repeated calls bank the model ever closer to the limit.
		Quaternion maxLeftRotation = Quaternion.identity;
		Vector3 maxLeftAngles = maxLeftRotation.eulerAngles;
		maxLeftAngles.z = maxRotationAngle;
		maxLeftRotation.eulerAngles = maxLeftAngles;
		modelToRotate.rotation = Quaternion.Slerp( modelToRotate.rotation,maxLeftRotation,slerpTime );
		
	}
	
	public void MoveRight()
	{
		if ( WithinRightBoundary() == true )
			transform.Translate( sidewaysSpeed * Time.deltaTime, 0, 0, Space.Self );
		
		Quaternion maxRightRotation = Quaternion.identity;
		Vector3 maxRightAngles = maxRightRotation.eulerAngles;
		maxRightAngles.z = -maxRotationAngle;
		maxRightRotation.eulerAngles = maxRightAngles;
		modelToRotate.rotation = Quaternion.Slerp( modelToRotate.rotation,maxRightRotation,slerpTime );
	}
	
	public void ResetRotation()
	{
		// Leaves an Euler z of exactly 0 alone. Otherwise the model eases 0.1 of the way back to
		// identity per call.
		if ( modelToRotate.rotation.eulerAngles.z != 0 )
		{
			Quaternion defaultRotation = Quaternion.identity;
			modelToRotate.rotation = Quaternion.Slerp( modelToRotate.rotation,defaultRotation,slerpTime );
		}
	}
	
	public void ApplyBoost()
	{
		applyBoost = true;
	}
	
	public void StopApplyingBoost()
	{
		applyBoost = false;
	}
	
	public bool IsApplyingBoost()
	{
		return applyBoost;
	}
	
	/// <summary>
	/// Viewport x runs from 0 at the main camera's left edge to 1 at its right edge, so the bounds
	/// are fractions of the screen width.
	/// </summary>
	private bool WithinLeftBoundary() { return Camera.main.WorldToViewportPoint( transform.position ).x > leftViewportBound; }
	private bool WithinRightBoundary() { return Camera.main.WorldToViewportPoint( transform.position ).x < rightViewportBound; }
	
	public void IncreaseSpeed( float newForwardSpeed, float newSidewaysSpeed )
	{
		expectedForwardSpeed = newForwardSpeed;
		expectedSidewaysSpeed = newSidewaysSpeed;
		// Increments are measured from the speeds at the time of the call, so Update covers the
		// whole gap in timeToReachNewSpeed seconds.
		forwardSpeedIncrement = newForwardSpeed - forwardSpeed;
		sidewaysSpeedIncrement = newSidewaysSpeed- sidewaysSpeed;
		
	}
}
