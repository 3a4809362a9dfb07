/*
 * Scene-surviving component that keeps the player's coins, unlocked game indexes and last daily
 * bonus time. It loads them from PlayerPrefs in Awake and saves them on pause and on destroy.
 * Separately, Initial starts AppsFlyer with this object's name as the receiver of its callbacks.
 * When conversion data arrives, didReceiveConversionData copies selected fields into the static
 * data dictionary, builds a compact user string from them and passes it to the stored callback
 * with the media source and campaign. Initial must run before that callback, because onInit is
 * invoked without a null check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class DataProvider : MonoBehaviour {
	public static DataProvider Instance;
	public static string camp = "none";
	public static string medias = "none";
	static Dictionary<string, string> data = new Dictionary<string, string>();
	/// <summary>
	/// Each key is a segment prefix in the user string, and its array lists the conversion fields
	/// read for that segment, in order.
	/// </summary>
	static Dictionary<string, string[]> mergeData = new Dictionary<string, string[]>{
		{"uts_", new[] {"media_source"}},
		{"utm_", new[] {"af_sub1"}},
		{"ucmp_", new[] {"campaign"}},
		{"ucnt_", new[] {"af_adset", "adset", "af_channel", "adset_id"}},
		{"lid_", new[] {"af_siteid"}},
		{"ofid_", new[] {"af_sub_siteid"}},
		{"key_", new[] {"af_sub2"}},
		{"aid_", new[] {"adgroup", "af_ad"}},
	};
	/// <summary>
	/// Fields whose value is written after this label and a '|'.
	/// </summary>
	static Dictionary<string, string> additionalId = new Dictionary<string, string>{
		{"adset", "aid"},
		{"af_channel", "source"},
		{"adset_id", "as.id"},
	};
	/// <summary>
	/// Segments whose first field, when present, is written alone and ends the segment (see
	/// GetUserInfo).
	/// </summary>
	static Dictionary<string, bool> multiData = new Dictionary<string, bool>{
		{"aid_", true},
		{"ucnt_", true}
	};
	
	[SerializeField] int _startCurrencyAmount;
	[SerializeField] int _dailyBonusAmount;
	[SerializeField] int _dailyBonusPeriod;

	[SerializeField] List<GameConfig> _gamesConfigs;


	public List<GameConfig> GamesConfigs => _gamesConfigs;
	public float CurrencyAmount { get; private set; }
	public List<int> UnlockedIndexes { get; private set; }

	long _dailyBonusLastCollectTime;

	public event Action<float> OnChangeCurrency;
	public event Action<GameConfig> OnUnlockGame;

	private Action<string, string, string> onInit;
	public bool init;
	
	public void Initial(Action<string,string,string> OnInit)
	{
		onInit = OnInit;
		Application.runInBackground = true;
		AppsFlyer.setIsDebug (true);
		
		AppsFlyer.init ("YOUR_APPSFLYER_DEV_KEY", this.gameObject.name);
		AppsFlyer.getConversionData ();
	}

	public void didReceiveConversionData(string conversionData) 
	{
			init = true;
			JSONObject json = JSONObject.Create(conversionData);
			ParseData(json);
			if(json.HasField("campaign"))
			{
				camp = json["campaign"].str;
			}
			if(json.HasField("media_source"))
			{
				medias = json["media_source"].str;
			}
			onInit(GetUserInfo(), medias, camp);
	}

	void ParseData(JSONObject json)
	{
		// Cleared first because Add throws on a key that already exists. Field names are distinct
		// across mergeData, so a single pass never collides.
		data.Clear();
		foreach (var mergeKeyValuePair in mergeData)
		{
			foreach (var key in mergeKeyValuePair.Value)
			{
				if (json.HasField(key))
				{
					data.Add(key, json[key].str);
				}
			}
		}
	}

	/// <summary>
	/// Joins segments with '_' and the values inside a segment with '|', writing 0 for a missing
	/// value. With only media_source=fb and af_adset=s1 present, the result is
	/// uts_fb_utm_0_ucmp_0_ucnt_s1_lid_0_ofid_0_key_0_aid_0.
	/// </summary>
	string GetUserInfo()
	{
		string user = string.Empty;
		foreach (var mergeKeyValuePair in mergeData)
		{
			user += mergeKeyValuePair.Key; // начало ключа
			var isMulti = multiData.ContainsKey(mergeKeyValuePair.Key);
			foreach (var key in mergeKeyValuePair.Value)
			{
				var hasKey = data.ContainsKey(key);
				if (hasKey)
				{
					if(isMulti)
					{
						var prefix = additionalId.ContainsKey(key) ? additionalId[key] + '|' : string.Empty;
						user += prefix + data[key] + '|';
						break;
					}
				}
				// In a multi segment only the first field gets the shortcut. If that field is
				// absent, nothing is written for it and the remaining fields go through the
				// per-field branch. For example, ucnt_ with only adset=x gives ucnt_aid|x|0|0.
				if (isMulti)
				{
					isMulti = false;
				}
				else if (hasKey)
				{
					var prefix = additionalId.ContainsKey(key) ? additionalId[key] + '|' : string.Empty;
					user += prefix + data[key] + '|';
				}
				else
				{
					user += "0|";
				}
			}
			// Drops the last '|' before the segment separator is added.
			user = user.Trim('|');
			user += '_';
		}
		return user.Trim('_');
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		
		Instance = this;

		UnlockedIndexes = new List<int>();

		if (PlayerPrefs.HasKey(SavedPram.UNLOCKED_INDEXES))
		{
			string[] indexStr = PlayerPrefs.GetString(SavedPram.UNLOCKED_INDEXES).Split(',');

			foreach (string str in indexStr)
			{
				int index;

				// TryParse skips the empty entry left by SaveData's trailing comma.
				if (int.TryParse(str, out index))
					UnlockedIndexes.Add(index);
			}
		}

		for (int i = 0; i < _gamesConfigs.Count; i++)
		{
			GameConfig config = _gamesConfigs[i];
			
			// Games priced 0 are unlocked even if they were never saved.
			if (config.price == 0 && !UnlockedIndexes.Contains(i))
				UnlockedIndexes.Add(i);
		}
		print($"UnlockedIndexes:: {UnlockedIndexes}");

		CurrencyAmount = PlayerPrefs.GetFloat(SavedPram.CURRENCY_AMOUNT, _startCurrencyAmount);

		// The default "0" makes the elapsed time huge, so DailyBonusEstimate reports 0 until a
		// bonus is collected.
		_dailyBonusLastCollectTime = Int64.Parse(PlayerPrefs.GetString(SavedPram.DAILY_BONUS_LAST_COLLECT_TIME, "0"));
	}

	void OnApplicationPause(bool pause)
	{
		if (pause == true)
		{
			SaveData();
		}
	}

	void OnDestroy()
	{
		SaveData();
	}


	public void ChangeCurrency(float delta)
	{
		// A zero change raises no event.
		if (delta==0)
			return;
		CurrencyAmount += delta;
		OnChangeCurrency?.Invoke(CurrencyAmount);
	}
	public void SetCurrency(float delta)
	{
		// The argument is the new balance, not a change, and negative values are ignored.
		if (delta < 0)
			return;
		CurrencyAmount = delta;
		OnChangeCurrency?.Invoke(CurrencyAmount);
	}

	public bool TryUnlock(GameConfig data)
	{
		int index = _gamesConfigs.IndexOf(data);
		// A price equal to the balance succeeds; 100 coins buy a game priced 100 and leave 0.
		if (data.price > CurrencyAmount) return false;
		ChangeCurrency(-data.price);
		
		UnlockedIndexes.Add(index);
		OnUnlockGame?.Invoke(data);
		return true;
	}
	
	public long DailyBonusEstimate
	{
		get
		{
			long estimate = _dailyBonusPeriod - (GetNowTime() - _dailyBonusLastCollectTime);
			// Seconds left, clamped to 0..period. With a period of 86400 and the bonus collected
			// 1000 s ago, this gives 85400. Collected long ago gives 0, and a last time later than
			// now gives the full period.
			return estimate<= _dailyBonusPeriod ?  estimate >= 0 ? estimate : 0 : _dailyBonusPeriod;
		}
	}
	
	public  void CollectDailyBonus()
	{
		// Stamps the current time without checking DailyBonusEstimate, so callers decide whether
		// the bonus is due.
		_dailyBonusLastCollectTime = GetNowTime();
		print(_dailyBonusLastCollectTime);
		ChangeCurrency(_dailyBonusAmount);
	}

	long GetNowTime()
	{
		// Whole seconds since DateTime.MinValue in UTC, the same scale as the saved collect time.
		TimeSpan timeSpan = new TimeSpan(DateTime.UtcNow.Ticks);
		return (long)timeSpan.TotalSeconds;
	}

	void SaveData()
	{
		string indexStr = string.Empty;

		for (int i = 0; i < UnlockedIndexes.Count; i++)
		{
			// Produces text such as "0,2," with a trailing comma, which Awake's parsing tolerates.
			indexStr += $"{UnlockedIndexes[i]},";
		}
		print($"SaveData:: {indexStr}");
		PlayerPrefs.SetString(SavedPram.UNLOCKED_INDEXES, indexStr);

		PlayerPrefs.SetFloat(SavedPram.CURRENCY_AMOUNT, CurrencyAmount);
		PlayerPrefs.SetString(SavedPram.DAILY_BONUS_LAST_COLLECT_TIME,_dailyBonusLastCollectTime.ToString());
	}
	
	public bool IsGameUnlocked(GameConfig data)
	{
		return UnlockedIndexes.Contains(_gamesConfigs.IndexOf(data));
	}
}
