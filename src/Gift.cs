using UnityEngine;
using System;

/// <summary>
/// The gift timer. The next gift time is saved in PlayerPrefs "TimeGift"; with none saved a gift
/// is ready now.
/// </summary>
public class Gift : MonoBehaviour {
	public static Gift instan;

	[SerializeField] private TextMesh textTimeRemain;
	[SerializeField] private int minuteWait = 180;
	[SerializeField] private int minuteDecrease = 30;

	void Awake () {
		if (instan == null) {
			instan = this;
		}
	}

	DateTime GetTimeTarget () {
		long ticks;
		if (long.TryParse (PlayerPrefs.GetString ("TimeGift"), out ticks)) {
			return new DateTime (ticks);
		}
		return DateTime.Now;
	}

	public TimeMobie GetTimeRemain () {
		TimeSpan remain = GetTimeTarget () - DateTime.Now;
		if (remain < TimeSpan.Zero) {
			remain = TimeSpan.Zero;
		}
		TimeMobie time = new TimeMobie ();
		time.hour = (int)remain.TotalHours;
		time.minute = remain.Minutes;
		time.second = remain.Seconds;
		return time;
	}

	public void DisplayTexTimeRemain () {
		TimeMobie time = GetTimeRemain ();
		textTimeRemain.text = string.Format ("{0:00}:{1:00}:{2:00}", time.hour, time.minute, time.second);
	}

	public void SetXGcoin (int x) {
		GameData.xGcoin = x;
	}

	/// <summary>
	/// A negative value starts a full wait from now; otherwise the target comes that many minutes
	/// nearer.
	/// </summary>
	public void NextTimeTarget (int minute) {
		DateTime target = minute < 0 ? DateTime.Now.AddMinutes (minuteWait) : GetTimeTarget ().AddMinutes (-minute);
		PlayerPrefs.SetString ("TimeGift", target.Ticks.ToString ());
	}

	public void DegreaseTimeWait () {
		NextTimeTarget (minuteDecrease);
	}
}
