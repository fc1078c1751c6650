/*
 * Steers this object through the children of waypoint_parent in child order, turning toward the
 * current one and moving forward at speed each frame. Awake and swp copy the children into an
 * array and restart at the first. pause and resume set the flag that Update checks first, and
 * reaching the end of a non-looping path sets the same flag.
 */
using UnityEngine;

[System.Serializable]
public class asli_wp : MonoBehaviour
{
    public GameObject waypoint_parent;
    public float speed;

    float distance;

    int point = 0;
    int i;

    public bool loop;
    bool cyrovel = false;

    Transform[] waypoint_transform;

    public void Awake()
    {
        point = 0;
        waypoint_transform = new Transform[waypoint_parent.transform.GetChildCount()];
        for (i = 0; i < waypoint_parent.transform.GetChildCount(); i++)
        {

            waypoint_transform[i] = waypoint_parent.transform.GetChild(i).transform;
        }
    }

    public void swp(GameObject go)
    {
        waypoint_parent = go;
        point =0;
        waypoint_transform = new Transform[waypoint_parent.transform.GetChildCount()];
        for (i = 0; i < waypoint_parent.transform.GetChildCount(); i++)
        {

            waypoint_transform[i] = waypoint_parent.transform.GetChild(i).transform;
        }
    }

    public void pause()
    {
        cyrovel = true;
    }

    public void resume()
    {
        cyrovel = false;
    }

    public void Update()
    {
        // Paused, or stopped at the last waypoint of a path that doesn't loop.
        if (cyrovel) return;

        // Distance is measured in the XZ plane, so a height difference doesn't keep a waypoint
        // from being reached.
        distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(waypoint_transform[point].position.x, waypoint_transform[point].position.z));

        // Turn rate scales with speed: at speed 130 the Slerp factor is just Time.deltaTime, at 65
        // half that.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(waypoint_transform[point].position - transform.position), speed / 130 * Time.deltaTime);

        transform.position = transform.position + transform.forward * speed * Time.deltaTime;

        // Within 20 units the target advances; the end check uses the live child count, not the
        // array length.
        if (distance < 20)
        {
            if (point == waypoint_parent.transform.GetChildCount() - 1)
            {
                // Without loop, the ship stops at the last waypoint.
                if(loop == false)
                 cyrovel = true;
                else
                 point = 0;
            }

            else
            {
                point = point + 1;
            }
        }
    }
}
