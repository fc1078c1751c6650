/*
 * Pushes the bullet forward with one force of 30000 when it starts; dess and ssss play the bs and
 * ss clips one-shot.
 */
using UnityEngine;

[System.Serializable]
public class bullet_sript : MonoBehaviour
{
    public AudioClip ss;
    public AudioClip bs;

    public void Start()
    {     
        GetComponent<Rigidbody>().AddForce(transform.TransformDirection(Vector3.forward) * 30000);
    }

    public void dess()
    {
        GetComponent<AudioSource>().PlayOneShot(bs);
    }

    public void ssss()
    {
        GetComponent<AudioSource>().PlayOneShot(ss);
    }
}
