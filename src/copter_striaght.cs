 /*
  * Moves the object 500 units per second along its own forward axis, or backward when ulta is set.
  * deltaTime makes the speed independent of frame rate.
  */
 using UnityEngine;
 
 [System.Serializable]
 public class copter_striaght : MonoBehaviour {
     public bool ulta;
     // Use this for initialization
     public virtual void Start () {
     }

    public virtual void Update () {
         if (ulta) {
             this.transform.position += this.transform.TransformDirection (Vector3.back) * Time.deltaTime * 500f;
         }
         else {
             this.transform.position += this.transform.TransformDirection (Vector3.forward) * Time.deltaTime * 500f;
         }
     }

    public virtual void Main () {
     }
 }
