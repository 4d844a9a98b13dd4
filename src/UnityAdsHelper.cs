/*
 * Drives Unity Ads: it initializes the SDK, plays rewarded videos, shows a bottom-left banner and
 * an interstitial, and adds 2 money every 1.4 s while the banner is loaded. Before showing a
 * rewarded video it stores which reward to grant in state, along with the target object.
 * OnUnityAdsDidFinish then grants that reward only when the video finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
public class UnityAdsHelper : MonoBehaviour
{
  public static UnityAdsHelper _instance;
  public string androidGameID = "YOUR_GAME_ID";
  public string myPlacementId = "rewardedVideo";
  public string myBanner = "Banner";
  public string myChaye = "Chaye";
  /// <summary>
  /// Selects the reward in the callback: 0 calls RenwuDate.Ads, 1 calls TaskItem.Choss, 2 upgrades
  /// Shezhi, and -1 grants nothing.
  /// </summary>
  public int state;
  RenwuDate rd;
  TaskItem ti;
  Shezhi sz;


  private void Awake()
  {
    _instance = this;

  }
  void Start()
  {
    Advertisement.Initialize(androidGameID, false);
    // +2 money every 1.4 s while the banner is loaded.
    StartCoroutine("MoneyAdd");
  }
  public void BannerShow(bool _bo)
  {
    if (_bo)
    {
      StartCoroutine("ShowBannerWhenReady");
    }
    else
    {
      StopCoroutine("ShowBannerWhenReady");
      Advertisement.Banner.Hide();
    }
  }
  public void ShowRewardedVideo(int id, object _rd = null)
  {
    //0:任务7天双倍奖励
    //1:奖励
    state = id;
    // _rd must match the id: a RenwuDate for 0, a TaskItem for 1 and a Shezhi for 2. Otherwise the
    // cast throws InvalidCastException.
    switch (state)
    {
      case 0:
        rd = (RenwuDate)_rd;
        break;
      case 1:
        ti = (TaskItem)_rd;
        break;
      case 2:
        sz = (Shezhi)_rd;
        break;
    }
    if (Advertisement.IsReady(myPlacementId))
    {
      var options = new ShowOptions
      {
        resultCallback = OnUnityAdsDidFinish
      };
      Advertisement.Show(myPlacementId, options);
    }
    else
    {
      Xinxi_ui._instance.TextShow("广告未加载成功，请检查网络并等待一会儿");
    }
  }
  public void OnUnityAdsDidFinish(ShowResult showResult)
  {
    if (showResult == ShowResult.Finished)
    {
      switch (state)
      {
        case 0:
          rd.Ads();
          break;
        case 1:
          ti.Choss();
          break;
        case 2:
          // A finished video for id 2 raises gsmax by 0.5 before GsUp applies it.
          sz.gsmax += 0.5f;
          sz.GsUp();
          break;
      }
      Xinxi_ui._instance.TextShow("感谢观看！您的观看就是对作者最大的支持！作者在此谢过！");
    }
    else if (showResult == ShowResult.Skipped)
    {

    }
    else if (showResult == ShowResult.Failed)
    {
      Debug.LogWarning("The ad did not finish due to an error.");
    }
  }
  /// <summary>
  /// Checks once per second until the banner placement is ready. BannerShow(false) stops the
  /// checking.
  /// </summary>
  IEnumerator ShowBannerWhenReady()
  {
    while (!Advertisement.IsReady(myBanner))
    {
      yield return new WaitForSeconds(1f);
    }
    Advertisement.Banner.SetPosition(BannerPosition.BOTTOM_LEFT);
    Advertisement.Banner.Show(myBanner);
  }
  public void ChayeShow()
  {
    if (Advertisement.IsReady(myChaye))
    {
      var options = new ShowOptions
      {
        resultCallback = OnUnityAdsDidFinish
      };
      // The interstitial shares the rewarded callback; state -1 grants no reward, only the thanks.
      state = -1;
      Advertisement.Show(myChaye, options);
    }
  }
  IEnumerator MoneyAdd()
  {
    while (true)
    {
      yield return new WaitForSeconds(1.4f);
      if (Advertisement.Banner.isLoaded)
        GameManager._instance.Moneychange(2);
    }
  }

  public static void Hide(bool destroy = false)
  {
  }

  public void OnUnityAdsDidError(string message)
  {
  }

  public void OnUnityAdsDidStart(string placementId)
  {
  }
}
