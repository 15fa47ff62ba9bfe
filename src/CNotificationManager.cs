using UnityEngine;

/// <summary>
/// Local notifications, set up while the game loads. No notification service is on this device,
/// so Init schedules nothing and says so.
/// </summary>
public class CNotificationManager : MonoBehaviour
{
	public void Init()
	{
		Debug.Log("Notification Init : no local notification service, nothing scheduled");
	}
}
