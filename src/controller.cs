/*
 * Drives one player craft through timed waves. Awake freezes time, shows the help object and
 * parents this object under a randomly picked aic prefab with the matching p clip. Update then
 * handles the Escape pause, the lock-on raycast from cams, the sway of the first child, fades
 * through mat's alpha and the countdown. Holding the ray on an object whose name contains
 * dushman_ka_jahaz builds lock_time until a threshold starts the chota_fire burst and the
 * two-second cyrovel cooldown. mc swaps to a different prefab and shortens the next wave's time,
 * while running out of time or the second qualifying collision starts game_over, after which
 * Update reloads the scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class controller : MonoBehaviour {
	private Animation anim;
	private Animation enemy_anim;
	public AnimationClip p1;
	public AnimationClip p2;
	public AnimationClip p3;
	public AnimationClip p4;
	/// <summary>
	/// Reference resolution for OnGUI; every rect is given in these units and scaled to the real
	/// screen.
	/// </summary>
	private float native_width = 1280;
	private float native_height = 800;
	/// <summary>
	/// Seconds of accumulated lock-on; grows at twice real time while the ray stays on a target,
	/// and its ratio to 5 + route sets the progress bar width.
	/// </summary>
	private float lock_time = 0;
	private float time_left;
	private float ax;
	private float ay;
	private float pp = 0;
	private float spp = 0;
	/// <summary>
	/// Seconds left before the scene reloads after game over; counted with unscaled time because
	/// timeScale is zero by then.
	/// </summary>
	private float restart_countdown = 6;
	private float ttime = 0;
	private float tmiles = 0;
	private int route;
	private int rand;
	private int prand;
	private int msn;
	public GameObject rfire;
	public GameObject mfire;
	public GameObject rite_gun;
	public GameObject left_gun;
	public GameObject ex1;
	public GameObject ex2;
	public GameObject ex3;
	public GameObject pointer;
	public GameObject cams;
	private GameObject paic;
	/// <summary>
	/// Four route prefabs; index 0 to 3 pairs with clips p1 to p4, and each prefab's first child
	/// must carry an Animation.
	/// </summary>
	public GameObject[] aic = new GameObject[4];
	public Material mat;
	private bool can_drive;
	private bool tabah;
	private bool brbad;
	private bool fin_fout;
	private bool fade;
	private bool can_fire = false;
	private bool isgo = false;
	private bool isgp = false;
	private bool isp = false;
	private bool ldis;
	private bool pbdis;
	private bool mcdis;
	private bool mcdis2;
	private bool over_started;
	public AudioClip thaa;
	public AudioClip beep;
	public AudioClip firee;
	public AudioClip locked;
	public AudioClip[] voices = new AudioClip[10];
	public Texture go_popup;
	public Texture gp_popup;
	public Texture new_wave;
	public Texture new_wave2;
	public Texture score_bg;
	public Texture kala;
	public GUIStyle menu_btn;
	public GUIStyle restart_btn;
	public GUIStyle resume_btn;
	public GUIStyle ss;
	public GUIStyle gos;
	public Text time_txt;
	public Text wave_txt;
	private bool loding = false;
	private GameObject ads;
	private int last_route;
	public Texture gpTxt;
	public Texture title;
	private bool gyro;
	public GameObject helap;
	private bool help_closed;
	private float help_countdown = 5;
	/// <summary>
	/// Maps aValue onto a back-and-forth sweep between aMin and aMax; e.g. PingPong(9, -7.5, 7.5)
	/// gives Mathf.PingPong(9, 15) - 7.5 = 1.5.
	/// </summary>
	public float PingPong(float aValue, float aMin, float aMax) {
		return Mathf.PingPong(aValue, aMax - aMin) + aMin;
	}
	public void Awake () {
		// Time stays frozen until helapOFF runs, either from the help object or after Update's
		// five-second unscaled countdown.
		Time.timeScale = 0;
		helap.SetActive(true);
		isgp = false;
		ttime = 0;
		if(SystemInfo.supportsGyroscope){gyro=true;}else{gyro=false;}
		anim = (Animation)GetComponent("Animation");
		route = 0;
		// Range with int arguments excludes the maximum, so prand is 0 to 3.
		prand = UnityEngine.Random.Range(0,4);
		last_route = prand;
		paic = Instantiate(aic[prand]);
		enemy_anim = (Animation)paic.transform.GetChild(0).gameObject.GetComponent("Animation");
		// Parenting makes this object follow the route prefab as it moves.
		transform.parent = paic.transform;
		if(prand ==0){anim.clip = p1;}else if(prand ==1){anim.clip = p2;}else if(prand ==2){anim.clip = p3;}else if(prand ==3){anim.clip = p4;}
		anim.Play();
	}
	public void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		fade_out();
		time_left = 61;
		// Plays a random voice line starting after 2 seconds; the 5 to 7 second interval is drawn
		// once, not per call.
		InvokeRepeating("awaz_hi_awaz",2,UnityEngine.Random.Range(5,8));
	}
	public void helapOFF(){
		Time.timeScale = 1;
		help_closed = true;
		helap.SetActive(false);
	}
	public void awaz_hi_awaz(){
		// voices needs all ten slots filled since the index runs 0 to 9.
		GetComponent<AudioSource>().PlayOneShot(voices[UnityEngine.Random.Range(0,10)]);
	}
	/// <summary>
	/// Sets the overlay opaque; Update then lowers alpha by 0.01 per frame, about 100 frames to
	/// clear.
	/// </summary>
	public void fade_out () {
		Color i = mat.color;
		i.a = 1;
		mat.color = i;
		fin_fout = false;
		fade = true;
	}
	/// <summary>
	/// Sets the overlay transparent; Update then raises alpha by 0.075 per frame, reaching opaque
	/// in about 14 frames.
	/// </summary>
	public void fade_in () {
		Color i = mat.color;
		i.a = 0;
		mat.color = i;
		fin_fout = true;
		fade = true;
	}
	public IEnumerator mc () {
		GetComponent<AudioSource>().PlayOneShot(thaa);
		yield return new WaitForSeconds(1.5f);
		mcdis = true;
		fade_in();
		yield return new WaitForSeconds(1);
		fade_out();
		anim.Stop();
		 msn+=1;
		if(paic !=null){
			// Unparenting first keeps this object from being destroyed along with the old prefab.
			transform.parent = null;
 			Destroy(paic);
		}
		// Rerolls until the route differs from the previous one, so consecutive waves never share
		// a route.
		while(last_route == prand){
		prand = UnityEngine.Random.Range(0,4);
		}
		last_route = prand;
		paic = Instantiate(aic[prand]);
		enemy_anim = (Animation)paic.transform.GetChild(0).gameObject.GetComponent("Animation");
		transform.parent = paic.transform;
		if(prand ==0){anim.clip = p1;}else if(prand ==1){anim.clip = p2;}else if(prand ==2){anim.clip = p3;}else if(prand ==3){anim.clip = p4;}
		anim.Play();
		print("Misson Complete");
		route +=1;
		// After the third completion route is 3, giving 60 - 10 = 50 seconds; from route 9 on the
		// clamp holds it at 20.
		time_left =  60 - (route-1)*5;
		time_left = Mathf.Clamp(time_left,20,60);
		mcdis = false;
		// mcdis shows the first banner during the fade, mcdis2 the second for one second after the
		// swap.
		mcdis2 =true;
		yield return new WaitForSeconds(1);
		mcdis2 =false;
	}
	public void Update () {
		// Unscaled time is needed because timeScale is zero while the help is shown.
		if(help_countdown >0){help_countdown -= Time.unscaledDeltaTime;}else{
			if(!help_closed){helapOFF();print("asffffffffffffffffffffffffffffffff");}
		}
		// Escape toggles pause by disabling both Animation components instead of changing
		// timeScale; ads only receives messages once the tagged object has been found below.
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(isgp){
				if(ads != null)ads.SendMessage("hideNativeAd");
				anim.enabled = true;
				enemy_anim.enabled =true;
				isgp =false;}
			else{
				if(ads != null){ads.SendMessage("InterstitialAD");ads.SendMessage("showNativeAd");}
				anim.enabled = false;
				enemy_anim.enabled =false;
				isgp =true;
				}
		}
		// While paused nothing below runs, including the countdown and lock-on.
		if(isgp){return;}
		if(ads == null) ads = GameObject.FindGameObjectWithTag("ishtehaar");
		if(isgo){
			if(restart_countdown <=0){Application.LoadLevel(Application.loadedLevelName);}
			else{restart_countdown -= Time.unscaledDeltaTime;}
		}
		// Child 2 of pointer is the locked marker; children 0 and 1 form the bar shown while a
		// lock builds.
		if(ldis){
			pointer.transform.GetChild(0).gameObject.SetActive(false);
			pointer.transform.GetChild(1).gameObject.SetActive(false);
			pointer.transform.GetChild(2).gameObject.SetActive(true);
		}else{pointer.transform.GetChild(2).gameObject.SetActive(false);}
		if(pbdis){
			pointer.transform.GetChild(0).gameObject.SetActive(true);
			pointer.transform.GetChild(1).gameObject.SetActive(true);
		}else{
			pointer.transform.GetChild(0).gameObject.SetActive(false);
			pointer.transform.GetChild(1).gameObject.SetActive(false);
		}
		Vector3 scale = pointer.transform.GetChild(0).gameObject.transform.localScale;
		// Bar width is lock_time over 5 + route; e.g. route 1 with lock_time 3 gives 0.5, and x
		// becomes 5 - 0.5 * 5 = 2.5.
		scale.x = 1f/(5+route)*lock_time;
		pointer.transform.GetChild(0).gameObject.transform.localScale = scale;
		Vector3 bar_position = pointer.transform.GetChild(0).gameObject.transform.localPosition;
		bar_position.x = 5 - scale.x*5;
		pointer.transform.GetChild(0).gameObject.transform.localPosition = bar_position;
		if(!isgp){
		// pp and spp advance a fixed step per frame; the first child swings between -7.5 and 7.5
		// and the clip speed between 2.0 and 2.4.
		pp += 0.2f;
		Vector3 body_position = transform.GetChild(0).gameObject.transform.localPosition;
		body_position.x = PingPong(pp,-7.5f,7.5f);
		transform.GetChild(0).gameObject.transform.localPosition = body_position;
		spp +=0.05f;
		anim[anim.clip.name].speed = PingPong(spp,2.00f,2.4f);
		}
		// Euler angles arrive as 0 to 360, so values above 270 are shifted negative; e.g. 350
		// becomes -10.
		if(cams.transform.localEulerAngles.x <=270){ax = cams.transform.localEulerAngles.x;}else{ax = cams.transform.localEulerAngles.x-360;}if(cams.transform.localEulerAngles.y <=270){ay = cams.transform.localEulerAngles.y;}else{ay = cams.transform.localEulerAngles.y-360;}
		// isp marks the camera as aimed outside the allowed window, which blocks lock-on below.
		if(ax < -14 || ax > 9.5f || ay < -33 || ay > 33 ){isp=true;}else{isp=false;}
		if(fade){
			if(fin_fout){
				if(mat.color.a >= 1){fade = false;}else{
					Color c = mat.color;
					c.a += 0.075f;
					mat.color =c;}
			}else{
				if(mat.color.a <= 0){fade = false;} else {
					Color c2 = mat.color;
					c2.a -= 0.01f;
					mat.color =c2;}
			}
		}
		if(!isgo && !isgp){
			// ttime stops advancing once isgo is set, so OnGUI shows the survival time.
			ttime = Time.timeSinceLevelLoad;
			tmiles += 0.001f;
			// Once time_left drops below 1, over_started ensures game_over starts only once.
			if(time_left > 1 && !isgp && !isgo){time_left -= Time.deltaTime;}else{
				if(time_left < 1 && !over_started){over_started = true;StartCoroutine("game_over");}
			}
		}
		// Lock-on only runs before game over sets can_drive and before the first collision sets
		// tabah.
		if(!can_drive && !tabah){
			RaycastHit hit;
			Debug.DrawRay(cams.transform.position, cams.transform.TransformDirection(Vector3.forward) * 1000, Color.green);
			Physics.Raycast(cams.transform.position, cams.transform.TransformDirection(Vector3.forward), out hit,1000);
			if(hit.transform !=null && !isp){
				// can_fire blocks a new lock until cyrovel clears it.
				if(hit.transform != null && hit.collider.transform.gameObject.name.Contains("dushman_ka_jahaz") && !can_fire){
					lock_time += Time.deltaTime*2;
					pbdis = true;
					// Gyro devices need lock_time above 5 + route, others above 3 + route; at
					// double rate, route 1 with gyro locks after 3 real seconds.
					if(gyro){
						if(lock_time > 5+route){
					    	GetComponent<AudioSource>().PlayOneShot(locked);
						lock_time = 0;
						can_fire = true;
						ldis =true;
						pbdis = false;
						StartCoroutine("chota_fire");
						StartCoroutine("cyrovel");}
					}else{
						if(lock_time > 3+route){
					    	GetComponent<AudioSource>().PlayOneShot(locked);
						lock_time = 0;
						can_fire = true;
						ldis =true;
						pbdis = false;
						StartCoroutine("chota_fire");
						StartCoroutine("cyrovel");}
					}
				}
			}else{pbdis=false;}
		}
		// time_left shows as minutes and seconds; e.g. 75.4 gives 1 and 15, printed TIME : 01:15,
		// with a leading zero added for seconds under 10.
		if(Mathf.FloorToInt(time_left % 60) <10){time_txt.text = "TIME : 0" + (Mathf.FloorToInt(time_left / 60)).ToString ( "F0") + ":0" + (Mathf.FloorToInt(time_left % 60)).ToString ( "F0");}
		else{time_txt.text = "TIME : 0" +(Mathf.FloorToInt(time_left / 60)).ToString ( "F0") + ":" + (Mathf.FloorToInt(time_left % 60)).ToString ( "F0");}
		// The displayed wave is msn + 1, padded to two digits.
		if(msn >9){wave_txt.text = "WAVE : "+(msn+1).ToString();}else{wave_txt.text = "WAVE : 0"+(msn+1).ToString();}
	}
	public IEnumerator cyrovel(){
		yield return new WaitForSeconds(2);
		can_fire = false;
		ldis = false;
	}
	public void takkar(){
	}
	public void barbad(){
		Instantiate(ex1,transform.position,Quaternion.identity);
	}
	/// <summary>
	/// First contact with an object named exactly dushman_ka_jahaz sets tabah and notifies both
	/// sides; a later contact with any other object spawns ex1 and starts game_over, once thanks to
	/// brbad.
	/// </summary>
	public void OnCollisionEnter (Collision other) {
	    if(other.gameObject.name.Equals ("dushman_ka_jahaz") && !tabah){
	    	tabah = true;
	    	takkar();
	    	other.gameObject.SendMessage("takkar");
	    }else if(tabah && !brbad && !other.gameObject.name.Equals("dushman_ka_jahaz")){
	    	brbad = true;
	    	barbad();
	    	StartCoroutine("game_over");
	    }
	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so timeScale is set to zero only after the one-second wait.
	/// </summary>
	public IEnumerator game_over(){
		fade_in();
		yield return new WaitForSeconds(1);
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().mute = true;
		can_drive = true;
		isgo = true;
		Time.timeScale = 0;
	}
	/// <summary>
	/// Fires four mfire shots alternating right and left guns 0.1 seconds apart, yawed -1 degree
	/// from the right gun and +1 from the left.
	/// </summary>
	public IEnumerator chota_fire () {
		GetComponent<AudioSource>().PlayOneShot(firee);
		Instantiate(mfire,rite_gun.transform.position,Quaternion.Euler(transform.eulerAngles.x,transform.eulerAngles.y-1,transform.eulerAngles.z));
		yield return new WaitForSeconds(.1f);
		GetComponent<AudioSource>().PlayOneShot(firee);
		Instantiate(mfire,left_gun.transform.position,Quaternion.Euler(transform.eulerAngles.x,transform.eulerAngles.y+1,transform.eulerAngles.z));
		yield return new WaitForSeconds(.1f);
		GetComponent<AudioSource>().PlayOneShot(firee);
		Instantiate(mfire,rite_gun.transform.position,Quaternion.Euler(transform.eulerAngles.x,transform.eulerAngles.y-1,transform.eulerAngles.z));
		yield return new WaitForSeconds(.1f);
		GetComponent<AudioSource>().PlayOneShot(firee);
		Instantiate(mfire,left_gun.transform.position,Quaternion.Euler(transform.eulerAngles.x,transform.eulerAngles.y+1,transform.eulerAngles.z));
	}
	/// <summary>
	/// Spawns one rfire from each gun with this object's rotation.
	/// </summary>
	public void bara_fire () {	
		Instantiate(rfire,rite_gun.transform.position,Quaternion.Euler(transform.eulerAngles.x,transform.eulerAngles.y,transform.eulerAngles.z));
		Instantiate(rfire,left_gun.transform.position,Quaternion.Euler(transform.eulerAngles.x,transform.eulerAngles.y,transform.eulerAngles.z));
	}
	public void OnGUI () {
		// Scaling GUI.matrix lets rects use 1280 by 800 units; on a 1920 by 1200 screen both
		// factors are 1.5.
		float rx = Screen.width/native_width;
		float ry = Screen.height/native_height;
       GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (rx,ry, 1));
		if(isgo){
			// Game-over panel and stats are drawn twice, at x offsets 0 and 640, one copy per
			// screen half.
			GUI.DrawTexture(new Rect(0  , 0 , 640 , 800),go_popup);
			GUI.DrawTexture(new Rect(640  , 0 , 640 , 800),go_popup);
			if(Mathf.FloorToInt(ttime % 60) <10){GUI.Label(new Rect(362,340,200,40), "0" +(Mathf.FloorToInt(ttime / 60)).ToString ( "F0")+ ":0" + (Mathf.FloorToInt(ttime % 60)).ToString ( "F0"),gos);
				GUI.Label(new Rect(1002,340,200,40), "0" +(Mathf.FloorToInt(ttime / 60)).ToString ( "F0")+ ":0" + (Mathf.FloorToInt(ttime % 60)).ToString ( "F0"),gos);}	
			else{GUI.Label(new Rect(362,340,200,40), "0" +(Mathf.FloorToInt(ttime / 60)).ToString ( "F0")+ ":" + (Mathf.FloorToInt(ttime % 60)).ToString ( "F0"),gos);
				GUI.Label(new Rect(1002,340,200,40), "0" +(Mathf.FloorToInt(ttime / 60)).ToString ( "F0")+ ":" + (Mathf.FloorToInt(ttime % 60)).ToString ( "F0"),gos);}	
			// tmiles grows 0.001 per unpaused frame and shows one decimal.
			GUI.Label(new Rect(362,395,200,40), tmiles.ToString ( "F1"),gos);
			GUI.Label(new Rect(1002,395,200,40), tmiles.ToString ( "F1"),gos);
			GUI.Label(new Rect(362,450,200,40), msn.ToString ("00"),gos);
			GUI.Label(new Rect(1002,450,200,40), msn.ToString ("00"),gos);
			GUI.Label(new Rect(362,505,200,40), restart_countdown.ToString ( "F0") +" Secs",gos);
			GUI.Label(new Rect(1002,505,200,40), restart_countdown.ToString ( "F0") +" Secs",gos);
			// Menu sends ads its hide and banner messages, sets loding and loads scene 0.
			if(GUI.Button(new Rect(288 , 590 ,64,52), "", menu_btn)){if(ads !=null){ads.SendMessage("hideNativeAd");ads.SendMessage("showAdmobBanner");}loding =true;Application.LoadLevel(0);}	
			if(GUI.Button(new Rect(928 , 590 ,64,52), "", menu_btn)){if(ads !=null){ads.SendMessage("hideNativeAd");ads.SendMessage("showAdmobBanner");}loding =true;Application.LoadLevel(0);}	
		}else if(isgp){
			GUI.DrawTexture(new Rect(0 , 0 , native_width , native_height),kala);
			GUI.DrawTexture(new Rect(648,88,625,625),gp_popup);
			GUI.DrawTexture(new Rect(689,150,543,74),gpTxt);
			GUI.DrawTexture(new Rect(15,250,575,250),title);
			if(GUI.Button(new Rect(800 , 460 ,90,80), "", menu_btn)){if(ads !=null){ads.SendMessage("hideNativeAd");ads.SendMessage("showAdmobBanner");}loding =true;Application.LoadLevel(0);}	
			// Resume undoes the Escape pause the same way Update does.
			if(GUI.Button(new Rect(1040 , 460 ,90,80), "", resume_btn)){
				if(ads != null)ads.SendMessage("hideNativeAd");
				anim.enabled = true;
				enemy_anim.enabled =true;
				isgp =false;
			}
		}else{
			if(mcdis){GUI.DrawTexture(new Rect(118 , 380 , 404 , 41),new_wave);GUI.DrawTexture(new Rect(758 , 380 , 404 , 41),new_wave);}
			if(mcdis2){GUI.DrawTexture(new Rect(118 , 380 , 404 , 41),new_wave2);GUI.DrawTexture(new Rect(758 , 380 , 404 , 41),new_wave2);}
		}
		if(loding){GUI.Label(new Rect(570,650,200,40), "LOADING...",gos);}
	}
}
