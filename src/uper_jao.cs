 /*
  * Makes the object rise 100 units per second once it enters a trigger whose object is named
  * "uper". Nothing here clears chalo, so it keeps rising.
  */
 using UnityEngine;
 
 [System.Serializable]
 public class uper_jao : MonoBehaviour {
     private bool chalo;
     public virtual void Update () {
         if (chalo) {
             Vector3 position = this.transform.position;
             position.y += Time.deltaTime * 100;
             this.transform.position = position;
         }
     }

    public virtual void OnTriggerEnter (Collider other) {
         if (other.gameObject.name.Equals ("uper")) {
             chalo = true;
         }
     }

    public virtual void Main () {
     }
 }
