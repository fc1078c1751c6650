/*
 * Rotates its object by x, y and z degrees on every frame.
 */
using UnityEngine ;

[System.Serializable]
public class ah : MonoBehaviour {
  public float x ;
  public float y ;
  public float z ;
  public virtual void  Start ()
{
}
  public virtual void  Update ()
{
		transform. Rotate( x,  y,  z) ;
}
}
