/*
 * Cycles four prefabs, with each new instance replacing the previous one. one shows for 5 seconds,
 * two for 11, three for 7 and four for 5, then the cycle restarts, so a full round takes 28
 * seconds.
 */
using System.Collections.Generic;
 using UnityEngine;
 using System.Collections;
 
 [System.Serializable]
 public class menu_control : MonoBehaviour {
     public GameObject one;
     public GameObject two;
     public GameObject three;
     public GameObject four;
     public GameObject p_one;
     public GameObject p_two;
     public GameObject p_three;
     public GameObject p_four;
     // Use this for initialization
     public virtual void Start () {
         StartCoroutine (ins ());
     }

    public virtual IEnumerator ins () {
         // On a restart, the last instance from the previous round is removed here.
         if (p_four != null) {
             Destroy (p_four);
         }
         p_one = Object.Instantiate (one);
         yield return  new WaitForSeconds (5);
         p_two = Object.Instantiate (two);
         Destroy (p_one);
         yield return  new WaitForSeconds (11);
         p_three = Object.Instantiate (three);
         Destroy (p_two);
         yield return  new WaitForSeconds (7);
         p_four = Object.Instantiate (four);
         Destroy (p_three);
         yield return  new WaitForSeconds (5);
         part_two ();
     }

    /// <summary>
    /// Starts a fresh coroutine. The calling one ends right after, so only one cycle runs at a
    /// time.
    /// </summary>
    public virtual void part_two () {
         StartCoroutine (ins ());
     }

    public virtual void Main () {
     }
 }
