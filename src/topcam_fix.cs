 /*
  * Keeps this object on myc's position and heading every frame, while leaving its own pitch and
  * roll alone. myc must be assigned.
  */
 using UnityEngine;
 
 [System.Serializable]
 public class topcam_fix : MonoBehaviour {
     public GameObject myc;
     // Use this for initialization
     public virtual void Start () {
     }

    public virtual void Update () {
         this.transform.position = myc.transform.position;
         Vector3 angles = this.transform.eulerAngles;
         angles.y = myc.transform.eulerAngles.y;
         this.transform.eulerAngles = angles;
     }

    public virtual void Main () {
     }
 }
