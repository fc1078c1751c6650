/*
 * Shows the main menu with immediate-mode GUI laid out on a 1280x800 grid scaled to the screen.
 * sind selects the screen: 0 for the main menu, -1 for the quit dialog. The Escape key and the No
 * button switch between them. The object tagged "ishtehaar" is looked up in Update and receives
 * show and hide messages. Play shows a loading image and loads level "4" five seconds later, and
 * nothing is drawn while pp is true.
 */
using System.Collections.Generic;
 using UnityEngine;
 using System.Collections;
 
 [System.Serializable]
 public class menu : MonoBehaviour {
     private float native_width = 1280;
     private float native_height = 800;
     private int sind;
     private bool loding;
     public Texture quitTxt;
     public Texture logoo;
     public Texture title;
     public Texture quit_bg;
     public Texture kala;
     public Texture loading;
     public GUIStyle ls;
     public GUIStyle play_btn;
     public GUIStyle s_off;
     public GUIStyle s_on;
     public GUIStyle more_btn;
     public GUIStyle rate_btn;
     public GUIStyle yes;
     public GUIStyle no;
     private GameObject ads;
     /// <summary>
     /// When true, set by showPP, OnGUI draws nothing so ppCanvas is shown alone.
     /// </summary>
     private bool pp;
     public GameObject ppCanvas;
     public GUIStyle iii;
     // Use this for initialization
     public virtual void Start () {
         Time.timeScale = 1f;
         Camera.main.gameObject.SendMessage ("telterel_screen");
     }

    /// <summary>
    /// Keeps the canvas state and pp in step, so the GUI hides exactly while the canvas is active.
    /// </summary>
    public virtual void showPP (bool val) {
         ppCanvas.SetActive (val);
         pp = val;
     }

    public virtual void Update () {
         if (ads == null) {
             ads = GameObject.FindGameObjectWithTag ("ishtehaar");
         }
         // Escape swaps between the main menu and the quit dialog, swapping the two ad messages to
         // match.
         if (Input.GetKeyUp (KeyCode.Escape)) {
             if (sind == 0) {
                 ads.SendMessage ("showNativeAd");
                 ads.SendMessage ("HideAdmobbanner");
                 sind = -1;
             }
             else {
                 if (sind == -1) {
                     ads.SendMessage ("hideNativeAd");
                     ads.SendMessage ("showAdmobBanner");
                     sind = 0;
                 }
             }
         }
     }

    /// <summary>
    /// WaitForSeconds counts scaled time; Start sets timeScale to 1 so the wait is not stuck.
    /// </summary>
    public virtual IEnumerator lod_lvl () {
         yield return new WaitForSeconds (5);
         Application.LoadLevel ("4");
     }

    public virtual void OnGUI () {
         float resolution_x_ratio = Screen.width / native_width;
         float resolution_y_ratio = Screen.height / native_height;
         GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (resolution_x_ratio, resolution_y_ratio, 1));
         if (!pp) {
             // Once loding is set, only the loading image is drawn until the level changes.
             if (loding) {
                 GUI.DrawTexture (new Rect (0, 0, this.native_width, this.native_height), this.loading);
             }
             else {
                 if (sind == 0) {
                     GUI.DrawTexture (new Rect (352, 110, 575, 250), this.title);
                     GUI.DrawTexture (new Rect (0, 763, 1280, 37), this.logoo);
                     if (GUI.Button (new Rect (417, 420, 445, 192), string.Empty, play_btn)) {
                         if (ads != null) {
                             ads.SendMessage ("HideAdmobbanner");
                             ads.SendMessage ("AdmobInterstital");
                         }
                         loding = true;
                         StartCoroutine (lod_lvl ());
                     }
                     if (GUI.Button (new Rect (1190, 5, 85, 85), string.Empty, iii)) {
                         showPP (true);
                     }
                     // A stored 0, which is also the default when the key is missing, means sound
                     // is on and shows s_on. Pressing it stores 1 and mutes. This code changes the
                     // volume only on a press.
                     if (PlayerPrefs.GetInt ("sound") == 0) {
                         if (GUI.Button (new Rect (1190, 675, 80, 68), string.Empty, s_on)) {
                             PlayerPrefs.SetInt ("sound", 1);
                             AudioListener.volume = 0;
                         }
                     }
                     else {
                         if (GUI.Button (new Rect (1190, 675, 80, 68), string.Empty, s_off)) {
                             PlayerPrefs.SetInt ("sound", 0);
                             AudioListener.volume = 1;
                         }
                     }
                 }
                 else {
                     if (sind == -1) {
                         GUI.DrawTexture (new Rect (0, 0, this.native_width, this.native_height), kala);
                         GUI.DrawTexture (new Rect (648, 88, 625, 625), quit_bg);
                         GUI.DrawTexture (new Rect (735, 150, 450, 76), quitTxt);
                         GUI.DrawTexture (new Rect (15, 250, 575, 250), this.title);
                         if (GUI.Button (new Rect (800, 460, 80, 80), string.Empty, yes)) {
                             ads.SendMessage ("hideNativeAd");
                             Application.Quit ();
                         }
                         if (GUI.Button (new Rect (1040, 460, 80, 80), string.Empty, no)) {
                             ads.SendMessage ("hideNativeAd");
                             ads.SendMessage ("showAdmobBanner");
                             sind = 0;
                         }
                     }
                 }
             }
         }
     }

    public virtual void Main () {
     }
 }
