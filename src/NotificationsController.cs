/*
 * Schedules one local notification when the app pauses, timed for when income should cover the
 * next park the player can buy. It cancels all notifications when the app resumes or regains
 * focus.
 */
using UnityEngine;
using Dordevel;

public class NotificationsController : MonoBehaviour
{
	private enum NotificationId
	{
		HaveCoinsToUnlockPark2
	}

	[SerializeField]
	private Texture2D notificationIcon;

	private void OnApplicationFocus(bool hasFocus)
	{
		if (hasFocus)
		{
			CancelAll();
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			CancelAll();
			return;
		}
		Schedule();
	}

	private void CancelAll()
	{
		LocalNotification.CancelAllNotifications();
	}

	private void Schedule()
	{
		long timeToEnoughtMoney = GetTimeToEnoughtMoney();
		if (timeToEnoughtMoney > 0)
		{
			LocalNotification.SendNotification(0, timeToEnoughtMoney, Localizator.localized("notification_park_money_title"), Localizator.localized("notification_park_money_text"), LocalNotification.AndroidSmallIcon.Info, notificationIcon, true, false);
		}
	}

	/// <summary>
	/// Adds up income from every park, then looks only at the first park that has a price, is
	/// unbought and is unlocked. If coins already cover that park, it returns 0 and nothing is
	/// scheduled. For example, a price of 10000, 4000 coins and 50 coins per second give 120.
	/// </summary>
	private long GetTimeToEnoughtMoney()
	{
		ParkInfo[] parksCollection = ServiceLocator.Instance.ResourceLoader.GetParksCollection();
		float coinsPerSecond = 0f;
		for (int i = 0; i < parksCollection.Length; i++)
		{
			coinsPerSecond += parksCollection[i].GetCoinsPerSeconds();
		}
		for (int j = 0; j < parksCollection.Length; j++)
		{
			if (parksCollection[j].Price <= 0 || parksCollection[j].GetSaveInfo().IsBuyed || (parksCollection[j].OpenAfterLevel != null && !parksCollection[j].OpenAfterLevel.GetSaveInfo().IsCompleted))
			{
				continue;
			}
			long missingCoins = parksCollection[j].Price - PlayerData.Coins;
			if (missingCoins > 0)
			{
				return Mathf.RoundToInt(missingCoins / coinsPerSecond);
			}
			break;
		}
		return 0L;
	}
}
