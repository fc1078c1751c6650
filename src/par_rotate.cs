 /*
  * Turns the object 20 degrees about its up axis each frame, but only while timeScale is exactly
  * 1, so the speed depends on frame rate.
  */
 using UnityEngine;
 
 [System.Serializable]
 public class par_rotate : MonoBehaviour {
     // Use this for initialization
     public virtual void Start () {
     }

    public virtual void Update () {
         if (Time.timeScale == 1) {
             this.transform.Rotate (Vector3.up * 20);
         }
     }

    public virtual void Main () {
     }
 }
