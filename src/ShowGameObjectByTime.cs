using UnityEngine;

public class ShowGameObjectByTime : MonoBehaviour {	
		
	/// <summary>
	/// Seconds after Start before the object is activated again.
	/// </summary>
	public float ShowDelayTime;

	// Use this for initialization
	void Start () {
			gameObject.SetActive(false);
			// Show is looked up by name, so renaming it silently breaks this call.
			Invoke("Show",ShowDelayTime);		
	}		
	
	void  Show ()
	{
			gameObject.SetActive(true);
	}
	
}
