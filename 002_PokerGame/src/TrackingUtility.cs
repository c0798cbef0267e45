/*
 * Builds tracking events and sends them as GET requests to a web collector. Callers either fill
 * the shared TrackingData instance and call trackAction, or pass a key-value dictionary to
 * trackData. Both paths end in sendRequest, which appends the session and player IDs, builds the
 * URL from baseURL and the path, and waits on the request in a coroutine that only logs the
 * result. getInstance returns the component set in Start, so it is null until a TrackingUtility
 * has started.
 */
using UnityEngine;
using CommonLibrary;
using System;
using System.Collections;
using System.Collections.Generic;

public class TrackingData{

	/// <summary>
	/// One shared event buffer. trackData resets it after sending, so fields from one event do not
	/// carry into the next.
	/// </summary>
	private static TrackingData instance = new TrackingData();
	
	private string st1 = string.Empty;
	private string st2 = string.Empty;
	private string st3 = string.Empty;
	private string eventName = string.Empty;
	private string value = string.Empty;
	
	private TrackingData() {
		
	}
	public TrackingData (string st1, string st2, string st3, string eventName, string value, string path) {
		setSt1(st1);
		setSt2(st2);
		setSt3(st3);
		setName(eventName);
		setValue(value);
	}
	
	public static TrackingData Instance {
		get {
			return instance;
		}
	}
	
	private string getSt1 () {
		return ("st1=" + st1);
	}
	
	public void setSt1 (string st1) {
		try {
			this.st1 = st1;
		} catch (Exception e) {
			Console.WriteLine("setSt1 Exception : " + e);
		}
	}
	
	private string getSt2 () {
		return ("st2=" + st2);
	}

	public void setSt2 (string st2) {
		try {
			this.st2 = st2;
		} catch (Exception e) {
			Console.WriteLine("setSt2 Exception : " + e);
		}
	}
	
	private string getSt3 () {
		return ("st3=" + st3);
	}
	
	public void setSt3 (string st3) {
		try {
			this.st3 = st3;
		} catch (Exception e) {
			Console.WriteLine("setSt3 Exception : " + e);
		}
	}
	
	private string getName () {
		return ("n=" + eventName);
	}
	
	public void setName (string eventName) {
		try {
			this.eventName = eventName;
		} catch (Exception e) {
			Console.WriteLine("setName Exception : " + e);
		}
	}
	
	private string getValue () {
		return ("v=" + value);
	}
	
	public void setValue (string value) {
		try {
			this.value = value;
		} catch (Exception e) {
			Console.WriteLine("setValue Exception : " + e);
		}
	}
	
	/// <summary>
	/// Always emits all five keys in a fixed order, empty values included, for example
	/// st1=A&amp;st2=B&amp;st3=&amp;n=E&amp;v=.
	/// </summary>
	public string getData () {
		
		return getSt1() + "&" + getSt2() + "&" + getSt3() + "&" + getName() + "&" + getValue();
		
	}
	
	public void reset () {
		st1 = string.Empty;
		st2 = string.Empty;
		st3 = string.Empty;
		eventName = string.Empty;
		value = string.Empty;
	}
	
}

public class TrackingUtility : MonoBehaviour {
	
	private static string baseURL = GameConstants.WEBCOLLECTOR_URL;

	/// <summary>
	/// Read from GameData when the class is first used; setSessionID replaces it when a new session
	/// starts.
	/// </summary>
	private static string sessionID = GameData.Instance.sessionId;	//Session ID for tracking

	public static string ACTION = "/a";
	public static string LAUNCH = "/l";

	public static TrackingUtility instance;

	/// <summary>
	/// Chooses the collector URL by application identifier and makes this component the one
	/// getInstance returns.
	/// </summary>
	void Start () {
		if (Application.identifier.Equals("com.evsanor.ultimaterummy.playstore")) {
			baseURL = GameConstants.UR_WEBCOLLECTOR_URL;
		} else {
			baseURL = GameConstants.WEBCOLLECTOR_URL;
		}
		instance = this;
	}
	
	public static TrackingUtility getInstance () {
		return (instance);
	}

	public static void setBaseURL (string baseURL) {
		TrackingUtility.baseURL = baseURL;
	}



	public static bool hasSessionID () {
		return !string.IsNullOrEmpty (sessionID);
	}

	private static string getSessionID () {
		return "sid=" + sessionID;
	}

	public static void setSessionID (string sessionID) {
		TrackingUtility.sessionID = sessionID;
	}


	private static string getPlayerID () {
		return "uid=" + CommonLibrary.UserData.Instance.playerID;
	}



	public void trackAction (TrackingData data) {
		trackData (data, TrackingUtility.ACTION);
	}

	public void trackData (Dictionary<string, string> data, string trackingPath) {
		try {
			string content = string.Empty;
			foreach (KeyValuePair<string, string> item in data) {
				string value = item.Value;
				// Null or empty values become "na" and spaces become "+", so {a: "x y", b: ""} is
				// sent as a=x+y&b=na.
				if (value == null || value.Length <= 0) {
					value = "na";
				}
				content += item.Key + "=" + value + "&";
			}
			// Drops the trailing "&". An empty dictionary makes Substring throw; the catch logs it
			// and nothing is sent.
			content = content.Substring (0, content.Length - 1);
			content = content.Replace (" ", "+");
			sendRequest (content, trackingPath);

		} catch (Exception e) {
			Console.WriteLine ("trackData Exception : " + e);
		}
	}

	public void trackData (TrackingData data, string trackingPath) {
		try {
			sendRequest (data.getData (), trackingPath);
			data.reset ();
		} catch (Exception e) {
			Console.WriteLine ("trackData2 Exception : " + e);
		}
	}

	private void sendRequest (string content, string trackingPath) {
		// Example: content st1=A&st2=&st3=&n=E&v= with session S and player 42 goes to baseURL +
		// "/a?st1=A&st2=&st3=&n=E&v=&sid=S&uid=42".
		content += "&" + getSessionID () + "&" + getPlayerID ();		//Session ID to be used for tracking
		string url = baseURL + trackingPath + "?" + content;
		WWW www = new WWW (url);	
		StartCoroutine (sendUnityWebRequest(www));
	}

	/// <summary>
	/// Yields until the request completes, then logs the response text or the error; no result
	/// reaches the caller.
	/// </summary>
	IEnumerator sendUnityWebRequest (WWW www) {
		yield return www; 

		if (www.error == null) {
			ParentController.showLog (www.url + "<TrackingUtility : WWW Success " + www.text);
		} else {
			ParentController.showLog (www.url + "<TrackingUtility : WWW error " + www.error);
		}
	}
}
