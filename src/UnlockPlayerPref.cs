/*
 * Hides its object's first child once either the UnLockAll pref or the pref named after the object
 * is 1, checking on enable and then every second until one of them is.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockPlayerPref : MonoBehaviour 
{
	void Start()
	{
	}
	
	void Update () 
	{	
	}

	void OnEnable()
	{
		if(PlayerPrefs.GetInt(Constants.UnLockAll,0) == 1)
		{
			this.transform.GetChild(0).gameObject.SetActive(false);
		}
		else if(PlayerPrefs.GetInt(gameObject.name,0) == 1)
		{
			Debug.Log("Here");
			this.transform.GetChild(0).gameObject.SetActive(false);
		}
		  
		Invoke("UnlockAll", 1.0f);
	}

	public void UnlockAll()
    {
		if(PlayerPrefs.GetInt(Constants.UnLockAll,0) == 1 || PlayerPrefs.GetInt(gameObject.name,0) == 1)
		{
			this.transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			Invoke("UnlockAll", 1.0f);
		}
	}
}
