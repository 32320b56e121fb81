/*
 * Shows the first tutorial object only when the scene at build index 1 is loaded.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour 
{
    public GameObject tutorial1;
    
   
    // Use this for initialization
	void Start ()
    {
        if (Application.loadedLevel == 1)
        {
            if ( tutorial1 != null)
            {
                    tutorial1.SetActive(true);
              
            }
        }
	}


}
