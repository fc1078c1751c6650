/*
 * On each left-click press, casts a ray from this object's camera through the mouse position and
 * spawns explosionPrefab, unrotated, at the first collider hit.
 */
using UnityEngine;
 
// This is a example script to spawn explosions when you left click.
 
[System.Serializable]
public class ExplosionAtPoint : MonoBehaviour
{
	public Transform explosionPrefab;
    public float rate;
    public float nextCopy;

    public void Update()
    {
        if (Input.GetKeyDown("mouse 0")) 
        {
            nextCopy = Time.time + rate;

            var ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit=new RaycastHit();
            // A click that hits no collider spawns nothing.
            if (Physics.Raycast(ray, out hit)) 
            {
                Instantiate(explosionPrefab, hit.point, Quaternion.identity);
            }
        }
    }
}
