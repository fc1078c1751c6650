 /*
  * Spins the object about y at 800 degrees per second. Scaled deltaTime makes it stop when
  * timeScale is 0.
  */
 using UnityEngine;
 
 [System.Serializable]
 public class roro : MonoBehaviour {
     // Use this for initialization
     public virtual void Start () {
     }

    public virtual void Update () {
         Vector3 angles = this.transform.eulerAngles;
         angles.y += Time.deltaTime * 800;
         this.transform.eulerAngles = angles;
     }

    public virtual void Main () {
     }
 }
