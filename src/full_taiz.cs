/*
 * Fires two bursts, one and three seconds after start. Each burst spawns four blt copies 0.1
 * seconds apart, alternating between the blt1 and blt2 positions with yaw 1 degree left and right
 * of this object, and plays firee for every shot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class full_taiz : MonoBehaviour
{
    public GameObject blt;
    public GameObject blt1;
    public GameObject blt2;
    public AudioClip firee;

    public IEnumerator Start()
    {
        yield return new WaitForSeconds(1); 
        // StartCoroutine runs the burst only up to its first wait, so the 2-second delay overlaps
        // it: the second burst starts at 3 seconds, after the first one's 0.3 seconds.
        StartCoroutine(fire_burst());

        yield return new WaitForSeconds(2);
        StartCoroutine(fire_burst());
    }

    public IEnumerator fire_burst()
    {
        GetComponent<AudioSource>().PlayOneShot(firee);
        Instantiate(blt, blt1.transform.position, Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y - 1, transform.eulerAngles.z));
        
        yield return new WaitForSeconds(0.1f);

        GetComponent<AudioSource>().PlayOneShot(firee);
        Instantiate(blt, blt2.transform.position, Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + 1, transform.eulerAngles.z));
        yield return new WaitForSeconds(0.1f);
        GetComponent<AudioSource>().PlayOneShot(firee);
        Instantiate(blt, blt1.transform.position, Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y - 1, transform.eulerAngles.z));
        
        yield return new WaitForSeconds(0.1f);

        GetComponent<AudioSource>().PlayOneShot(firee);
        Instantiate(blt, blt2.transform.position, Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + 1, transform.eulerAngles.z));
    }

    public void Main()
    {
        
    }

}
