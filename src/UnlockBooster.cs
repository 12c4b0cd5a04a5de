/*
 * Hides its own object once the pref named after the object is 1, checking on enable and then
 * every second until it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockBooster : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update () 
	{	
	}

	void OnEnable()
	{
		if(PlayerPrefs.GetInt(gameObject.name,0) == 1)
		{
			gameObject.SetActive(false);
		}
		  
		Invoke("UnlockAll", 1.0f);
	}

	public void UnlockAll()
    {
		if(PlayerPrefs.GetInt(gameObject.name,0) == 1)
		{
			gameObject.SetActive(false);
		}
		else
		{
			Invoke("UnlockAll", 1.0f);
		}
	}
}
