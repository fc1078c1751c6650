 using UnityEngine;
 
 [System.Serializable]
 public class roro : MonoBehaviour {
     // Use this for initialization
     public virtual void Start () {
     }

    public virtual void Update () {
         float yaw = this.transform.eulerAngles.y + (Time.deltaTime * 800);
         Vector3 angles = this.transform.eulerAngles;
         angles.y = yaw;
         this.transform.eulerAngles = angles;
     }

    public virtual void Main () {
     }
 }
