/*
 * Sets global listener volume each frame: 0 while Time.timeScale is 0, otherwise 1 when the
 * "sound" preference is 0 or unset, and 0 for any other value.
 */
using UnityEngine;

[System.Serializable]
public class audio_controller : MonoBehaviour 
{
    AudioListener al;

    public void Start()
    {
        al = (AudioListener)GetComponent("Audio Listener");
    }

	public void Update () 
	{

        if (Time.timeScale == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                AudioListener.volume = 1;
            }

            else
            {
                AudioListener.volume = 0;
            }
        }
	}

    public void Main()
    {

    }
}
