/*
 * Keeps this transform's local pitch within min_x..max_x and yaw within min_y..max_y, and zeroes
 * roll. The same pass runs in FixedUpdate and in LateUpdate, so the limits are applied after
 * physics steps and again after each frame's Update.
 */
using UnityEngine;
using System.Runtime;

[System.Serializable]
public class clamp_angle : MonoBehaviour 
{
   
    float angle_x;
    float angle_y;

    public float min_x;
    public float max_x;

    public float min_y;
    public float max_y;

	public void Start () 
    {
	
	}

    public void FixedUpdate()
    {
        angle_x = transform.localEulerAngles.x;
   	    angle_y = transform.localEulerAngles.y;
 
	    // Euler angles read back as 0..360, so values above 180 are shifted into -180..180 to let
	    // negative limits work: 350 becomes -10 before clamping.
	    if(angle_y > 180f) angle_y -=360f;
	    if(angle_x > 180f) angle_x -=360f;
 
	    Vector3 angles = transform.localEulerAngles;
	    angles.x = Mathf.Clamp(angle_x, min_x, max_x);
	    transform.localEulerAngles = angles;
	    // Each axis is written back before the next is read, so later steps see the clamped
	    // rotation.
	    angles = transform.localEulerAngles;
	    angles.y = Mathf.Clamp(angle_y, min_y, max_y);
	    transform.localEulerAngles = angles;
	    angles = transform.localEulerAngles;
	    angles.z = 0;
	    transform.localEulerAngles = angles;
    }

    public void LateUpdate()
    {
        angle_x = transform.localEulerAngles.x;
   	    angle_y = transform.localEulerAngles.y;
 
	    if(angle_y > 180f) angle_y -=360f;
	    if(angle_x > 180f) angle_x -=360f;
 
	    Vector3 angles = transform.localEulerAngles;
	    angles.x = Mathf.Clamp(angle_x, min_x, max_x);
	    transform.localEulerAngles = angles;
	    angles = transform.localEulerAngles;
	    angles.y = Mathf.Clamp(angle_y, min_y, max_y);
	    transform.localEulerAngles = angles;
	    angles = transform.localEulerAngles;
	    angles.z = 0;
	    transform.localEulerAngles = angles;
    }

    public void Main()
    {
    
    }
}
