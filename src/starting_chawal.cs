 /*
  * Sweeps the object back and forth along z between -3059 and -2859 at 10 units per second. While
  * moving, it yaws 1 degree per second, in opposite directions on each leg.
  */
 using UnityEngine;
 
 [System.Serializable]
 public class starting_chawal : MonoBehaviour {
     /// <summary>
     /// Starts false, so the first leg moves toward -3059. Each 200-unit leg takes 20 seconds and
     /// turns the object about 20 degrees.
     /// </summary>
     private bool idr_udr;
     // Use this for initialization
     public virtual void Start () {
     }

    public virtual void Update () {
         if (idr_udr) {
             if (!(this.transform.position.z >= -2859)) {
                 Vector3 position = this.transform.position;
                 position.z += Time.deltaTime * 10;
                 this.transform.position = position;
                 Vector3 angles = this.transform.eulerAngles;
                 angles.y -= Time.deltaTime * 1;
                 this.transform.eulerAngles = angles;
             }
             else {
                 idr_udr = false;
             }
         }
         else {
             if (!(this.transform.position.z <= -3059)) {
                 Vector3 position = this.transform.position;
                 position.z -= Time.deltaTime * 10;
                 this.transform.position = position;
                 Vector3 angles = this.transform.eulerAngles;
                 angles.y += Time.deltaTime * 1;
                 this.transform.eulerAngles = angles;
             }
             else {
                 idr_udr = true;
             }
         }
     }

    public virtual void Main () {
     }
 }
