/*
 * Flies the player helicopter, fades a screen overlay in and out, fires at enemies, and handles
 * crashing. Each frame, Update first steps the overlay fade started by fade_out or fade_in. While
 * the craft is neither crashed nor in free fall, it then steers from the keyboard axes in the
 * editor or the accelerometer on a device. It also casts a ray ahead and auto-fires after two
 * seconds of accumulated aim on an enemy. A first collision with an enemy runs takkar, which drops
 * the craft under gravity. The next collision with anything else explodes it, fades the overlay
 * back in and freezes time.
 */
using System.Collections.Generic;
 using System.Linq;
 using UnityEngine;
 using System.Collections;
 
 [System.Serializable]
 public class controller1 : MonoBehaviour {
     /// <summary>
     /// Reference layout size in pixels, which OnGUI scales to the real screen.
     /// </summary>
     private float native_width = 1280;
     private float native_height = 800;
     private float speed = 5f;
     /// <summary>
     /// Seconds the forward ray has spent on an enemy, summed over frames. It is reset only after a
     /// shot, so separate sightings add up.
     /// </summary>
     private float lock_time;
     private float pre;
     public GameObject rfire;
     public GameObject mfire;
     public GameObject rite_gun;
     public GameObject left_gun;
     public GameObject ex1;
     public GameObject ex2;
     public GameObject ex3;
     public Material mat;
     /// <summary>
     /// Set by takkar. Any true value among this and tabah stops steering and aiming in Update.
     /// </summary>
     private bool can_drive;
     private bool tabah;
     /// <summary>
     /// Guards the final crash so it runs at most once.
     /// </summary>
     private bool brbad;
     /// <summary>
     /// Fade direction: true raises the overlay alpha toward 1, false lowers it toward 0.
     /// </summary>
     private bool fin_fout;
     /// <summary>
     /// True while a fade is in progress; Update clears it once alpha reaches its end value.
     /// </summary>
     private bool fade;
     public GUIStyle ls;
     public AudioClip beep;
     // Use this for initialization
     public virtual void Start () {
         Time.timeScale = 1f;
         fade_out ();
     }

    /// <summary>
    /// Starts the overlay fully opaque and lets Update clear it at 0.010 per frame, so a full fade
    /// takes about 100 frames.
    /// </summary>
    public virtual void fade_out () {
         Color color = mat.color;
         color.a = 1;
         mat.color = color;
         fin_fout = false;
         fade = true;
     }

    /// <summary>
    /// Starts the overlay transparent and lets Update raise it at 0.075 per frame, so it is opaque
    /// after about 14 frames.
    /// </summary>
    public virtual void fade_in () {
         Color color = mat.color;
         color.a = 0;
         mat.color = color;
         fin_fout = true;
         fade = true;
     }

    public virtual void Update () {
         Debug.Log (omni.range);
         if (fade) {
             if (fin_fout) {
                 if (!(mat.color.a < 1)) {
                     fade = false;
                 }
                 else {
                     Color color = mat.color;
                     color.a += 0.075f;
                     mat.color = color;
                 }
             }
             else {
                 if (!(mat.color.a > 0)) {
                     fade = false;
                 }
                 else {
                     Color color = mat.color;
                     color.a -= 0.010f;
                     mat.color = color;
                 }
             }
         }
         if ((!can_drive && !tabah)) {
             // Vertical axis at 1 lifts the craft 0.25 units per frame and pitches it 4 degrees.
             // Horizontal axis at 1 rolls the model child -16 degrees and shifts it 10 units
             // sideways.
             if (Application.isEditor) {
                 Vector3 position = this.transform.position;
                 position.y += Input.GetAxis ("Vertical") / 4;
                 this.transform.position = position;
                 Vector3 angles = this.transform.eulerAngles;
                 angles.x = Input.GetAxis ("Vertical") * 4;
                 this.transform.eulerAngles = angles;
                 Vector3 childAngles = this.transform.GetChild (0).gameObject.transform.localEulerAngles;
                 childAngles.z = Input.GetAxis ("Horizontal") * 16 * -1;
                 this.transform.GetChild (0).gameObject.transform.localEulerAngles = childAngles;
                 Vector3 childPosition = this.transform.GetChild (0).gameObject.transform.localPosition;
                 childPosition.x = Input.GetAxis ("Horizontal") * 10;
                 this.transform.GetChild (0).gameObject.transform.localPosition = childPosition;
             }
             else {
                 // On a device the normalized tilt drives the same controls more strongly: roll up
                 // to 40 degrees and climb up to 0.5 units per frame.
                 Vector3 childAngles = this.transform.GetChild (0).gameObject.transform.localEulerAngles;
                 childAngles.z = Input.acceleration.normalized.x * 40 * -1;
                 this.transform.GetChild (0).gameObject.transform.localEulerAngles = childAngles;
                 Vector3 childPosition = this.transform.GetChild (0).gameObject.transform.localPosition;
                 childPosition.x = Input.acceleration.normalized.x * 10;
                 this.transform.GetChild (0).gameObject.transform.localPosition = childPosition;
                 Vector3 angles = this.transform.eulerAngles;
                 angles.x = Input.acceleration.normalized.z * 4;
                 this.transform.eulerAngles = angles;
                 Vector3 position = this.transform.position;
                 position.y += Input.acceleration.normalized.z / 2;
                 this.transform.position = position;
             }
             RaycastHit hit;
             Debug.DrawRay (this.transform.GetChild (0).gameObject.transform.position, this.transform.TransformDirection (Vector3.forward) * 200, Color.green);
             // If nothing is within 200 units, hit keeps its default value and hit.transform is
             // null, which the next test relies on. This check uses Contains, while the collision
             // check uses Equals on the exact name.
             Physics.Raycast (this.transform.GetChild (0).gameObject.transform.position, this.transform.TransformDirection (Vector3.forward), out hit, 200);
             if (((hit.transform != null) && hit.collider.transform.gameObject.name.Contains ("dushman_ka_jahaz"))) {
                 lock_time += Time.deltaTime;
                 if (lock_time > 2) {
                     lock_time = 0;
                     bara_fire ();
                 }
             }
         }
     }

    /// <summary>
    /// Handles the first enemy collision. Setting can_drive ends steering in Update, and gravity
    /// makes the craft fall. Children 1 and 2 are switched before child 0 is detached, because
    /// detaching shifts the child indexes.
    /// </summary>
    public virtual void takkar () {
         Object.Instantiate (this.ex1, this.transform.position, Quaternion.identity);
         this.can_drive = true;
         this.GetComponent<Rigidbody> ().useGravity = true;
         this.transform.GetChild (1).gameObject.SetActive (false);
         this.transform.GetChild (2).gameObject.SetActive (true);
         this.transform.GetChild (0).gameObject.transform.parent = null;
         this.GetComponent<AudioSource> ().clip = beep;
         this.GetComponent<AudioSource> ().Play ();
     }

    public virtual void barbad () {
         Object.Instantiate (this.ex1, this.transform.position, Quaternion.identity);
     }

    /// <summary>
    /// Runs as a coroutine, which Unity allows for collision messages. After the final crash,
    /// WaitForSeconds counts scaled time, so the freeze lands one second later because timeScale is
    /// still 1.
    /// </summary>
    public virtual IEnumerator OnCollisionEnter (Collision other) {
         if ((other.gameObject.name.Equals ("dushman_ka_jahaz") && !tabah)) {
             tabah = true;
             takkar ();
             other.gameObject.SendMessage ("takkar");
         }
         else {
             if ((tabah && !brbad)) {
                 if (!other.gameObject.name.Equals ("dushman_ka_jahaz")) {
                     brbad = true;
                     barbad ();
                     fade_in ();
                     this.GetComponent<AudioSource> ().Stop ();
                     yield return new WaitForSeconds (1);
                     Time.timeScale = 0;
                 }
             }
         }
     }

    public virtual IEnumerator chota_fire () {
         // The shots copy the craft's yaw and roll but negate its pitch. The left gun fires one
         // second after the right.
         Object.Instantiate (this.mfire, rite_gun.transform.position, Quaternion.Euler (-this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z));
         yield return  new WaitForSeconds (1);
         Object.Instantiate (this.mfire, this.left_gun.transform.position, Quaternion.Euler (-this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z));
     }

    /// <summary>
    /// Fires a rocket from each gun in the same frame.
    /// </summary>
    public virtual void bara_fire () {
         Object.Instantiate (this.rfire, rite_gun.transform.position, Quaternion.Euler (-this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z));
         Object.Instantiate (this.rfire, this.left_gun.transform.position, Quaternion.Euler (-this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z));
     }

    public virtual void OnGUI () {
         // Screen size is an int divided by a float, so the ratio stays fractional; a 1920x1200
         // screen gives 1.5 on both axes.
         float resolution_x_ratio = Screen.width / native_width;
         float resolution_y_ratio = Screen.height / native_height;
         GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (resolution_x_ratio, resolution_y_ratio, 1));
     }

    public virtual void Main () {
     }
 }
