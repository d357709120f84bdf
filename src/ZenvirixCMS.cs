using UnityEngine;
using System;
using UnityEngine.UI;

using System.Security.Cryptography;
using UnityEngine.SceneManagement;

/// <summary>
/// Bridge between the game and the Android activity. Calls go out through
/// UnityPlayer.currentActivity, and the private handlers below are reached by name through messages
/// from the native side.
/// </summary>
public class ZenvirixCMS : MonoBehaviour
{
	/// <summary>
	/// Set only by OnCMSReady, from the "true" or "false" message.
	/// </summary>
	public static bool CMSinitialized = false;

	//namestio singleton COM
	static ZenvirixCMS instance;
	public static ZenvirixCMS Instance
	{
		get
		{
			if (instance == null)
			{
				// Lazy lookup of the scene copy. This stays null if no ZenvirixCMS object exists.
				instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
			}
			return instance;
		}
	}
	//KRAJ singleton

	private string optionID, fieldID;

	//Flag koji govori da je application pokrenut
	//Posle pokretanja application-a, ne prikazujemo vise Start Interstitial!!!
	public static bool bannerReady, startInterstitialShown;

	void Awake()
	{
		// Cleared on every Awake, including any second copy created when a scene reloads.
		startInterstitialShown = false;
		// Native messages are addressed by object name, so the name must stay "ZenvirixCMS" for the
		// handlers to be found.
		gameObject.name = this.GetType().Name;
		//dodao da se ne bi unistio prilikom svakog load-a scene.
		DontDestroyOnLoad(gameObject);
	}

	//Initialization

	void Start()
	{
	}






	/// <summary>
	/// Joins the three parts with '#', so a '#' inside any part shifts the fields on the native
	/// side. Any failure is swallowed without a log.
	/// </summary>
	public void FlurryEvent(string eventName, string key, string parameter)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("FlurryEvent", eventName + "#" + key + "#" + parameter);
				}
			}
		}
		catch (Exception e)
		{
		}
	}


	/// <summary>
	/// Only the exact strings "true" and "false" change the flag. Anything else leaves it as it
	/// was.
	/// </summary>
	void OnCMSReady(string msg)
	{
		switch (msg)
		{
			case "true":
			Debug.Log("CMS je inicijalizovan :)");
			CMSinitialized = true;
			break;
			case "false":
			Debug.Log("Doslo je do greske, CMS jos uvek nije inicijalizovan!");
			CMSinitialized = false;
			break;
			default:
			Debug.Log("GRESKA. Lose prosledjena poruka f-ji OnCMSReady");
			break;
		}
	}

	void ShowMessage(string msg)
	{
		Debug.Log("showMessage " + msg);
	}

	/// <summary>
	/// Expects "value#optionID#fieldID", for example "42#10#83". With fewer than three parts the
	/// indexing throws. Only option 10 with field 83 is handled.
	/// </summary>
	void ReturnedValueFromServer(string msg)
	{
		string[] tokens = msg.Split('#');
		string returnedValue = tokens[0];
		// This local shadows the optionID field, so the button-set value is left untouched.
		string optionID = tokens[1];
		string fieldID = tokens[2];

		switch (optionID)
		{
			case "10":
			switch (fieldID)
			{
				case "83":
				Debug.Log("Procitana vrednost sa servera je: " + returnedValue + " , za optionID: " + optionID + " , za fieldID: " + fieldID);
				break;
				default:
				Debug.Log("GRESKA. Lose prosledjena field_ID f-ji ReturnedValueFromServer iz Native dela");
				break;
			}
			break;
			default:
			Debug.Log("GRESKA. Lose prosledjena option_ID f-ji ReturnedValueFromServer iz Native dela");
			break;
		}
	}

	void BannerStatus(string message)
	{
		switch (message)
		{
			// On "Ready" the flag is set and banner 1 is shown at once, with no separate show call
			// needed.
			case "Ready":
			Debug.Log("BANNER READY");

			//Postavljam flag banner-a na true, i pritom ga i prikazem!
			bannerReady = true;

			ShowBanner(1);
			break;
			case "NotReady":
			Debug.Log("BANNER UNAVAILABLE");
			break;
			case "BannerShown":
			break;
			default:
			Debug.Log("GRESKA. Lose prosledjena poruka f-ji BannerStatus");
			break;
		}
	}

	/// <summary>
	/// Expects "message#ID". Only ID 5 is handled, and "Reward" currently does nothing.
	/// </summary>
	void VideoRewardStatus(string fullMessage)
	{
		string[] tokens = fullMessage.Split('#');
		string videoRewardMessage = tokens[0];
		string ID = tokens[1];

		switch (ID)
		{
			case "5":
			switch (videoRewardMessage)
			{
				case "Ready":
				Debug.Log("VIDEO IS READY ID " + ID);
				break;
				case "NotReady":
				Debug.Log("VIDEO IS NOT READY ID " + ID);
				break;
				case "Started":
				Debug.Log("VIDEO AD STARTED");
				break;
				case "Ended":
				Debug.Log("VIDEO AD ENDED");
				break;
				case "Reward":
				break;
				default:
				Debug.Log("Losa poruka prosledjena VideoADAlert-u za ID: " + ID);
				break;
			}
			break;
			default:
			Debug.Log("Lose prosledjen ID " + ID + " VideoADAlert-u");
			break;
		}
	}

	void ADstatus(string fullMessage)
	{
		// Same "message#ID" format. A message without '#' throws at tokens[1].
		string[] tokens = fullMessage.Split('#');
		string message = tokens[0];
		string ID = tokens[1];

		switch (message)
		{
			case "Ready":
			Debug.Log("Reklama sa ID: " + ID + " je spremna");
			break;
			case "NotReady":
			Debug.Log("Reklama sa ID: " + ID + " nije spremna");
			break;
			default:
			Debug.Log("GRESKA. Lose prosledjena poruka f-ji ADstatus");
			break;
		}
	}

	void InterstitialStatus(string fullMessage)
	{
		string[] tokens = fullMessage.Split('#');
		string message = tokens[0];
		string ID = tokens[1];

		switch (message)
		{
			case "Ready":
			// A "Ready" for interstitial 3 shows the start interstitial, once after the application starts.
			if (ID == "3" && !startInterstitialShown)
			{
				ShowStartInterstitial(3);	
				startInterstitialShown = true;
			}
			Debug.Log("Interstitial sa ID-jem: " + ID + " je dostupan");
			break;
			case "NotReady":
			Debug.Log("Interstitial sa ID-jem: " + ID + " nije dostupan");
			break;
			default:
			Debug.Log("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
			break;
		}
	}

	void StickeeStatus(string fullMessage)
	{
		string[] tokens = fullMessage.Split('#');
		string message = tokens[0];
		string ID = tokens[1];

		switch (message)
		{
			case "Ready":
			Debug.Log("StickeeAd sa ID-jem: " + ID + " je dostupan");
			// int.Parse throws if the ID part is not numeric.
			ShowStickeeAds(int.Parse(ID));
			break;
			case "NotReady":
			Debug.Log("StickeeAd sa ID-jem: " + ID + " nije dostupan");
			break;
			default:
			Debug.Log("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
			break;
		}
	}

	void CurrentTime(string date)
	{
		Debug.Log("Trenutno vreme na serveru je: " + date);
	}

	//############ METODE KOJE OMOGUCAVAJU POZIV ANDROID METODAMA, ODNOSNO JAVA INTERFEJSU ############



	/// <summary>
	/// Ova metoda proverava da li banner sa prosledjenim ID-ijem postoji.
	/// </summary>
	/// <param name="ID"> Parametar tipa int, ID koji je potreban za prikaz odredjenog banera </param>
	public void IsBannerAvailable(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// The ID crosses as a string. The Java method is matched by name and argument
					// types, so these must agree with the activity.
					obj.Call("IsBannerAvailable", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			// Every bridge call only logs failures, so callers never learn a call failed. Results
			// come back later through the handlers above.
			Debug.Log("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Prikazuje banner sa zeljenim ID-jem.
	/// </summary>
	/// <param name="ID"> Parametar tipa int, ID koji je potreban za prikaz odredjenog banera</param>
	public void ShowBanner(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("ShowBanner", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Iskljucuje aktivni banner
	/// </summary>
	public void HideBanner()
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("HideBanner");
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Ova metoda proverava da li interstitial sa prosledjenim ID-ijem postoji.
	/// </summary>
	/// <param name="ID"> Parametar tipa int, ID odredjenog interstitial-a </param>
	public void IsInterstitialAvailable(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("IsInterstitialAvailable", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	public void ShowInterstitial(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("ShowInterstitial", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	public void ShowStartInterstitial(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("ShowStartInterstitial", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}


	/// <summary>
	/// Metoda koja proverava da li je Video reklama dostupna.
	/// </summary>
	public void IsVideoRewardAvailable(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("IsVideoRewardAvailable", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Metoda koja dozvoljava prikazivanje Video reklame.
	/// </summary>
	public void ShowVideoReward(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("ShowVideoReward", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Metoda koja dozvoljava prikazivanje StickeeAds.
	/// </summary>
	public void ShowStickeeAds(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("ShowStickeeAds", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Metoda koja dozvoljava skrivanje StickeeAds-a (ukoliko je StickeeAds aktiviran).
	/// </summary>
	public void HideStickeeAds(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("HideStickeeAds", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	public void IsStickeeAdsAvailable(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("IsStickeeAdsAvailable", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	/// <summary>
	/// The answer arrives in CurrentTime.
	/// </summary>
	public void GetCurrentTimeFromServer()
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("GetCurrentTimeFromServer");
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	/// <summary>
	/// The answer arrives in ReturnedValueFromServer.
	/// </summary>
	public void GetValueFromServer(int serverOptionID, int serverFieldID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Lower-case "getValueFromServer", unlike the other names. Java method lookup
					// is case-sensitive.
					obj.Call("getValueFromServer", serverOptionID.ToString(), serverFieldID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	public void GetValueFromServerByButton()
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Uses the values from SetOptionIDByButton and SetFieldIDByButton. If either
					// was never set, ToString on null throws and only the log remains.
					obj.Call("getValueFromServer", optionID.ToString(), fieldID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	public void SetOptionIDByButton(int option_ID)
	{
		optionID = option_ID.ToString();
	}

	public void SetFieldIDByButton(int field_ID)
	{
		fieldID = field_ID.ToString();
	}

	/// <summary>
	/// Provera da li su video ili interstitial reklame za zadati ID spremne za prikaz.
	/// </summary>
	/// <param name="ID"> ID Interstitial-a ili Video reklame </param>
	public void IsADreadyForActionForID(int ID)
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("IsADreadyForActionForID", ID.ToString());
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Contacting Android!");
		}
	}
}
