using UnityEngine;
using UnityEngine.Advertisements;

public class RewardedVideo : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        	
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public void OnRewardedClick()
    { 
        ads();
    }

    /// <summary>
    /// Closing reaches the same reward call as clicking.
    /// </summary>
    public void OnCrossClicked()
    {       
        ads();
    }

    public void ads()
    {
       // Searched on every call. An AdsManager must exist in the scene.
       FindObjectOfType<AdsManager>().RewardUser();
    }
}
