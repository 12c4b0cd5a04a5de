/*
 * Raises its UnityEvents when the object is enabled or disabled, and when a 2D trigger entry or
 * exit involves the object named in Name.
 */
using UnityEngine;
using UnityEngine.Events;


//This component Exectue our events corresponding to the states

public class MyEvents : MonoBehaviour 
{
	public UnityEvent Enable;
	public UnityEvent Disable;
	public string Name;
	public bool CheckOthers;
	public UnityEvent TriggerEvent;
	public UnityEvent TriggerExit;
	public UnityEvent TriggerEnterWrong;

    void Awake() 
	{
		Disable.AddListener (EmptyListener);
		TriggerEvent.AddListener (EmptyListener);
		TriggerExit.AddListener (EmptyListener);
	}
    void OnEnable () 
	{
        Enable.Invoke();
        
	}
    void EmptyListener()
    {

    }

    void OnDisable () 
	{
        Disable.Invoke();
	}

	/// <summary>
	/// Matching uses the exact GameObject name. Other objects fire TriggerEnterWrong only when
	/// CheckOthers is set, and their exits fire nothing.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == Name) 
		{
			TriggerEvent.Invoke();
		} 
		else if(CheckOthers)
		{
			TriggerEnterWrong.Invoke();
		}

	}

	void OnTriggerExit2D(Collider2D other) 
	{
		if (other.gameObject.name == Name) 
		{
			TriggerExit.Invoke();
		} 
	}
}
