/*
 * Holds a static instance field and empty Unity hooks, including one for application quit.
 */
using UnityEngine;


public class NotificationOffline : MonoBehaviour
{
	public static NotificationOffline notificationOffline;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnApplicationQuit()
	{
	}
}
