/*
 * Keeps one scene-surviving component that holds chip sprites indexed by game ID and starts store
 * payments with its own GameObject when it wakes.
 */
using UnityEngine;
using System.Collections.Generic;
using CommonLibrary;
using System;
using Facebook.Unity;

public class UtilLayer : MonoBehaviour {

	[SerializeField] private List<Sprite> chipIcons;

	[SerializeField] private List<Sprite> chipIconsPaymentWindow;

	private static UtilLayer instance;

	void Awake() {
		instance=this;
		DontDestroyOnLoad (this);
		PaymentUtils.Instance.initStorePayments (this.gameObject);
	}

	public static UtilLayer Instance {
		get {
			return instance;
		}
	}

	void OnDestroy() {
		instance = null;
	}

	/// <summary>
	/// Returns null when gameID is not below the list's count.
	/// </summary>
	public Sprite getChip (int gameID) {
		if (chipIcons.Count <= gameID) {
			return null;
		}
		return chipIcons [gameID];
	}

	public Sprite getPaymentChip (int gameID) {
		if (chipIconsPaymentWindow.Count <= gameID) {
			return null;
		}
		return chipIconsPaymentWindow[gameID];
	}

}
