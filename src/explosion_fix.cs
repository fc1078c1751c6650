 /*
  * Removes its object one second after it starts. Invoke counts scaled time, so the removal is
  * delayed while timeScale is 0.
  */
 using UnityEngine;
 
 [System.Serializable]
 public class explosion_fix : MonoBehaviour {
     // Use this for initialization
     public virtual void Start () {
         Invoke ("des", 1.0f);
     }

    public virtual void des () {
         Destroy (this.gameObject);
     }

    public virtual void Main () {
     }
 }
