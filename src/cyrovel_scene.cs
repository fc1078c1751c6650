/*
 * Flies this object along -Z at 300 units per second while its local x and y oscillate, advanced
 * per frame by fac1 and fac2; its first child is activated three seconds after start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cyrovel_scene : MonoBehaviour
{
    float pp;
    float spp;
    public float fac1;
    public float fac2;

    public IEnumerator Start()
    {
        yield return new WaitForSeconds(3);
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - Time.deltaTime * 300);

        pp += fac1;
        transform.localPosition = new Vector3(PingPong(pp, -180, -140),transform.localPosition.y,transform.localPosition.z);
        spp += fac2;
        transform.localPosition = new Vector3(transform.localPosition.x, PingPong(spp, 580, 620), transform.localPosition.z);
    }

    /// <summary>
    /// Shifts Mathf.PingPong onto aMin..aMax: for -180, -140 and aValue 50, PingPong(50, 40) is 30,
    /// giving -150.
    /// </summary>
    public float PingPong(float aValue, float aMin, float aMax)
    {
        return Mathf.PingPong(aValue, aMax - aMin) + aMin;
    }
}
