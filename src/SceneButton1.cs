using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using GameDataEditor;

/// <summary>
/// Scene button1.
/// </summary>
public class SceneButton1:SDKComponent
{
	/// <summary>
	/// The name of the scene.
	/// </summary>
	public Text sceneName;
	/// <summary>
	/// The need coin.
	/// </summary>
	public Text needCoin;
	/// <summary>
	/// The need money.
	/// </summary>
	public Text needMoney;
	/// <summary>
	/// The view.
	/// </summary>
	public Image view;
	/// <summary>
	/// The lock image.
	/// </summary>
	public Image lockImage, outLine;
	/// <summary>
	/// The buy button.
	/// </summary>
	public GameObject buyButton;
	/// <summary>
	/// The buy button2.
	/// </summary>
	public GameObject buyButton2;
	/// <summary>
	/// The mapnames.
	/// </summary>
	public List<Sprite> mapnames;
	/// <summary>
	/// The mapname.
	/// </summary>
	public GameObject mapname;

	/// <summary>
	/// The buy position1.
	/// </summary>
	public GameObject buyPosition1;
	/// <summary>
	/// The buy position2.
	/// </summary>
	public GameObject buyPosition2;
	/// <summary>
	/// The tip.
	/// </summary>
	public GameObject tip;
	/// <summary>
	/// The data.
	/// </summary>
	public GDESceneDataData data;

	/// <summary>
	/// The watch ad button.
	/// </summary>
	public RewardWatchAdButton WatchADsReward;
	private void Awake()
	{
		// Every map button observes the same notification, so one selection change refreshes all
		// of them.
		NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");

		if (WatchADsReward != null)
		{
			// Finishing a rewarded ad unlocks and selects this map.
			WatchADsReward.finishWatchAdAction = SuccessfullyUnlockMap;
			WatchADsReward.availableActionButton = OnClickWatchVideo;
		}
	}

	private void SuccessfullyUnlockMap()
	{
		data.isunlcok = true;
		Main.Sington().GetUserData().nowScene = data.Key;
		LoadData(data.Key);
		MasterAudio.PlaySound("Buy");
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
	}

	private void OnClickWatchVideo(RewardWatchAdButton target)
	{
		SDKManager.Instance().WatchRewardAd(target);
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <param name="key">Key.</param>
	public void LoadData(string key)
	{
		Main.Sington().GetGameData().TryGetCustom(key, out data);
		needCoin.text = string.Empty + data.money;
		needMoney.text = "$" + data.usd;
		if (data.isunlcok)
		{
			view.color = Color.white;
			lockImage.gameObject.SetActive(false);
			buyButton.SetActive(false);
			buyButton2.SetActive(false);
			WatchADsReward.gameObject.SetActive(false);
		}
		else
		{
			// Multiplying white by 0.5 also halves alpha, giving (0.5, 0.5, 0.5, 0.5), so a locked
			// map looks both darker and faded.
			view.color = Color.white * 0.5f;
			lockImage.gameObject.SetActive(true);
			SetButton();
		}
		// Assigning transform.parent keeps the world position, so these buttons stop following
		// this object and are placed by world position afterwards.
		buyButton.transform.parent = transform.parent;
		buyButton2.transform.parent = transform.parent;
		
		WatchADsReward.gameObject.transform.parent = transform.parent;
	}

	/// <summary>
	/// Sets the button.
	/// </summary>
	public void SetButton()
	{
		buyButton.SetActive(false);
		buyButton2.SetActive(false);
		WatchADsReward.gameObject.SetActive(false);
		// Substring matching lets a combined type such as "ad_cash" turn on both the ad and the
		// cash button.
		if (data.UnlockType.Contains("cash"))
			buyButton.SetActive(true);
		if (data.UnlockType.Contains("usd"))
			buyButton2.SetActive(true);
		if (data.UnlockType.Contains("ad"))
			WatchADsReward.gameObject.SetActive(true);
	}
	/// <summary>
	/// Sets the button position.
	/// </summary>
	public void SetButtonPosition()
	{
		// Each combined type puts its two active buttons on separate anchors. Unlock types not
		// listed here keep their previous positions.
		if (data.UnlockType == "ad_cash")
		{
			buyButton.transform.position = buyPosition1.transform.position;
			buyButton2.transform.position = buyPosition2.transform.position;
			WatchADsReward.gameObject.transform.position = buyPosition2.transform.position;
		}
		else if (data.UnlockType == "ad_usd")
		{
			buyButton.transform.position = buyPosition1.transform.position;
			buyButton2.transform.position = buyPosition2.transform.position;
			WatchADsReward.gameObject.transform.position = buyPosition1.transform.position;
		}
		else if (data.UnlockType == "usd_cash")
		{
			buyButton.transform.position = buyPosition1.transform.position;
			buyButton2.transform.position = buyPosition2.transform.position;
			WatchADsReward.gameObject.transform.position = buyPosition2.transform.position;
		}
	}
	/// <summary>
	/// Frashs the scene choose.
	/// </summary>
	private void FreashSceneChoose()
	{
		// The notification can arrive before LoadData has assigned data.
		if (data == null)
		{
			return;
		}
		if (Main.Sington().GetUserData().nowScene == data.Key)
		{
			outLine.gameObject.SetActive(true);
			NotificationCenter.DefaultCenter.PostNotification(this, "FreashInfo");
			SetButtonPosition();
		}
		else
		{
			outLine.gameObject.SetActive(false);
			// Unselected buttons park their buy buttons far off screen instead of deactivating
			// them, so the active state chosen by SetButton survives until this map is selected
			// again.
			buyButton.transform.position = new Vector3(0, -100000, 0);
			buyButton2.transform.position = new Vector3(0, -100000, 0);
			WatchADsReward.gameObject.transform.position = new Vector3(0, -100000, 0);
		}
		if (Main.Sington().GetUserData().nowScene == data.Key)
		{
			if (data.isunlcok)
			{
				// Only the selected, unlocked map moves the shared Tip object.
				GameObject.Find("Tip").transform.position = tip.transform.position;
				UITween.HideTween("LockMapButton");
			}
			else
			{
				UITween.ShowTween("LockMapButton");
			}
		}
	}
	/// <summary>
	/// Raises the click event.
	/// </summary>
	public void OnClick()
	{
		// A first click only selects the map; a click on the already selected, unlocked map starts
		// it. This check must run before nowScene is updated below.
		if (data.isunlcok && Main.Sington().GetUserData().nowScene == data.Key)
		{
			if (!ModeInfo.GetSington().IsInFreeMode())
			{
				LevelAndScenePanelControl.instance.Show();
			}
			else
			{
				Loading.LoadScene("ingame", "Loading");
			}
		}
		Main.Sington().GetUserData().nowScene = data.Key;
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
	}
	/// <summary>
	/// Raises the buy event.
	/// </summary>
	public void OnBuy()
	{
		InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna unlock this MAP?", "BuyYes", false);
	}
	/// <summary>
	/// Raises the buy by real money event.
	/// </summary>
	public void OnBuyByRealMoney()
	{
		Debug.Log(data.paykey);
		SDKManager.Instance().BillItem(this, data.paykey);
	}

	public override void BuySucceeded()
	{
		data.isunlcok = true;
		Main.Sington().GetUserData().nowScene = data.Key;
		LoadData(data.Key);
		MasterAudio.PlaySound("Buy");
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
		SuccessfullyUnlockMap();
	}
	/// <summary>
	/// Buys the yes.
	/// </summary>
	private void BuyYes()
	{
		// The comparison allows spending the exact balance down to zero.
		if (Main.Sington().GetUserData().money >= data.money)
		{
			Main.Sington().GetUserData().money -= data.money;
			data.isunlcok = true;
			Main.Sington().GetUserData().nowScene = data.Key;
			LoadData(data.Key);
			MasterAudio.PlaySound("Buy");
			NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
		}
		else
		{
			InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false);
		}
	}
	/// <summary>
	/// Goes the shop.
	/// </summary>
	private void GoShop()
	{
		ChangeScene.StartChange("Shop", 2);
	}

	/// <summary>
	/// Goes the garage.
	/// </summary>
	public void GoGarage()
	{
		ChangeScene.StartChange("Garage", 2);
	}
}
