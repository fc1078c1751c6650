using UnityEngine;
 
// This script implements a select and click setup where you can select an effect from a list and trigger it with the left mouse button.
 
[System.Serializable]
public class GUIEffectPicker : MonoBehaviour
{
	public Transform[] FX;
 
 	private int i;
    private ExplosionAtPoint eap;
    
	/// <summary>
	/// Needs an ExplosionAtPoint on the same object. Each button swaps the prefab it spawns.
	/// </summary>
	public void Start () 
	{
        eap = (ExplosionAtPoint)GetComponent("ExplosionAtPoint");
    }
	
	public void  OnGUI ()
	{
		for (i=0;i<FX.Length;i++)
		{
            // One 120x80 button per effect in a single row, so button i starts at x = 120*i. Every
            // FX entry must be set.
            if(GUI.Button (new Rect(120*i,0,120,80), FX [i].gameObject.name))
            {
                eap.explosionPrefab=FX [i];
            }    
		}
        // Full-width speed slider from 0 to 15. Setting it to 0 pauses the game, which also mutes
        // audio_controller.
        Time.timeScale=GUI.HorizontalSlider (new Rect (0, 130, Screen.width, 10),Time.timeScale, 0, 15);
	}

    public void Main()
    {

    }
}
