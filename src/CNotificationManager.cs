using UnityEngine;

/// <summary>
/// Local notifications, set up while the game loads. The game schedules none of its own, so Init
/// only marks the start of the service.
/// </summary>
public class CNotificationManager : MonoBehaviour
{
	public void Init()
	{
		Debug.Log("Notification Init");
	}
}
