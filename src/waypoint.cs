/*
 * Moves an object through the children of waypoint_parent in child order, turning toward and
 * flying at the current point. Awake and swp cache the child transforms and restart at the first
 * point. pause and resume toggle a flag that stops Update. At the last point, movement stops
 * unless loop is set, in which case it wraps to the first point.
 */
using UnityEngine ;

[System.Serializable]
public class waypoint : MonoBehaviour {
  public GameObject waypoint_parent ;
  public float speed ;
  private float nspeed ;
  private float temp_angle ;
  private float distance ;
  private float distance2 ;
  private float pre ;
  private int point ;
  private int i ;
  public bool loop ;
  private bool cyrovel ;
  private bool rol ;
  private bool speed_red ;
  private Transform[] waypoint_transform ;
  public virtual void  Awake (){
    point = 0;
    waypoint_transform = new Transform[waypoint_parent.transform.GetChildCount()];
    for(i = 0; i < waypoint_parent.transform.GetChildCount(); i++)
      waypoint_transform[i] = waypoint_parent.transform.GetChild(i).transform;
  }
  public virtual void  swp ( GameObject go  ){
    waypoint_parent = go;
    point = 0;
    waypoint_transform = new Transform[waypoint_parent.transform.GetChildCount()];
    for(i = 0; i < waypoint_parent.transform.GetChildCount(); i++)
      waypoint_transform[i] = waypoint_parent.transform.GetChild(i).transform;
  }
  public virtual void  pause ()
{
      cyrovel = true;
}
  public virtual void  resume ()
{
      cyrovel = false;
}
  public virtual void  FixedUpdate (){
  }
  public virtual void  Update (){
    if(cyrovel == false && waypoint_parent != null)
    {
      // Closes about 3 × deltaTime of the gap to nspeed each frame, roughly 5% at 60 fps.
      speed = Mathf.Lerp(speed, nspeed, Time.deltaTime * 3);
      if(point == 0) distance2 = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(waypoint_transform[0].position.x, waypoint_transform[0].position.z));
      else distance2 = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(waypoint_transform[point - 1].position.x, waypoint_transform[point - 1].position.z));
      // Slows to 10 within 7 of the previous point or 15 of the current one, using last frame's
      // distance; otherwise it draws a random target from 22 to 27 each frame.
      if(distance2 < 7 || distance < 15) nspeed = 10;
      else nspeed = Random.Range(22,28);
      distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(waypoint_transform[point].position.x, waypoint_transform[point].position.z));
      // The turn rate scales with speed; at speed 20 the slerp fraction is 2 × deltaTime.
      transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(waypoint_transform[point].position - transform.position),speed  / 10 * Time.deltaTime);
      transform.position+= transform.forward * speed  * Time.deltaTime;
      if(distance < 5){
        if(point == waypoint_parent.transform.GetChildCount() - 1)
          if(loop == false)
            cyrovel = true;
          else point = 0;
        else point++;
      }
    }
  }
  public virtual void  lolo ()
{
    if(rol == true)
      transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, -12);
    else
      transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 12);
}
}
