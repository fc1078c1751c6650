 /*
  * Drives an enemy helicopter that bobs its model and collider slightly and varies its rotor
  * animation speed. It dies from three normal bullets or one rocket, and falls spinning when
  * takkar is sent to it. Update also looks up the object tagged "myc", which mc notifies on death.
  */
 using UnityEngine;
 
 [System.Serializable]
 public class dushman_helicopter : MonoBehaviour {
     private float pre;
     public GameObject exp;
     private GameObject myc;
     private float pp;
     private float spp;
     private int goli_counter;
     private Animation anim;
     private CapsuleCollider col;
     // Use this for initialization
     public virtual void Start () {
         col = (CapsuleCollider)(this.GetComponent ("CapsuleCollider"));
         anim = (Animation)(this.GetComponent ("Animation"));
     }

    /// <summary>
    /// Drops the craft under gravity and spins it with a very large torque on the y and z axes.
    /// </summary>
    public virtual void takkar () {
         this.GetComponent<Rigidbody> ().useGravity = true;
         this.GetComponent<Rigidbody> ().AddTorque (0, 99999999, 99999999);
     }

    /// <summary>
    /// Uses myc, which Update fills in, so the first Update must run before this. After notifying
    /// it, the method spawns an explosion and deactivates this object.
    /// </summary>
    public virtual void mc () {
         myc.SendMessage ("mc");
         Object.Instantiate (this.exp, this.transform.position, Quaternion.identity);
         this.gameObject.SetActive (false);
     }

    public virtual void OnCollisionEnter (Collision other) {
         // Names end in "(Clone)" because Instantiate names its copies that way. Normal bullets
         // are counted, and the third hit kills.
         if (other.gameObject.name.Equals ("bullet_normal(Clone)")) {
             Debug.Log ("Chota Fire lag gya");
             goli_counter++;
             if (goli_counter >= 3) {
                 mc ();
             }
         }
         else {
             if (other.gameObject.name.Equals ("bullet_rocket_Low(Clone)")) {
                 Debug.Log ("Bara Fire lag gya");
                 mc ();
             }
         }
     }

    /// <summary>
    /// Shifts Mathf.PingPong into [aMin, aMax]. For example, PingPong(0.1, -0.075, 0.075) is
    /// Mathf.PingPong(0.1, 0.15) - 0.075 = 0.025.
    /// </summary>
    public virtual float PingPong (float aValue, float aMin, float aMax) {
         return Mathf.PingPong (aValue, (aMax - aMin)) + aMin;
     }

    public virtual void Update () {
         // The motion advances only when timeScale is exactly 1, so it stops when the game is
         // paused. Steps are counted per frame, not per second.
         if (Time.timeScale == 1) {
             pp += 0.000001f;
             Vector3 childPosition = this.transform.GetChild (0).gameObject.transform.localPosition;
             childPosition.x = PingPong (pp, -0.075f, 0.075f);
             this.transform.GetChild (0).gameObject.transform.localPosition = childPosition;
             childPosition = this.transform.GetChild (0).gameObject.transform.localPosition;
             childPosition.y = PingPong ((pp / 1.5f), -0.05f, 0.05f);
             this.transform.GetChild (0).gameObject.transform.localPosition = childPosition;
             // The collider center follows the model on a smaller range so hits roughly track the
             // visible bob.
             Vector3 center = col.center;
             center.x = PingPong (pp, -0.05f, 0.05f);
             col.center = center;
             center = col.center;
             center.y = PingPong ((pp / 1.5f), -0.03f, 0.03f);
             col.center = center;
             // spp grows 0.05 per frame, so the animation speed sweeps between 2 and 2.5 every 10
             // frames.
             spp += 0.05f;
             anim [anim.clip.name].speed = PingPong (spp, 2f, 2.5f);
         }
         if (myc == null) {
             myc = GameObject.FindGameObjectWithTag ("myc");
         }
     }

    public virtual void Main () {
     }
 }
