/*
 * Runs the game's clock, calendar and main screen panels, and hands each trip's arrival over to
 * the booth, store and bank screens. Update calls TimeShow and Chuxing every frame. TimeShow
 * advances minutes and hours, which drive the daylight tint, the crowd values in rlllist, the
 * 22:00 settlement and the daily, monthly and yearly rollovers. Chuxing finishes a trip once a
 * VehicleItem has stored itself in vi and set its move flag. Panels slide with iTween through
 * UIMove, and ObjSetActive deactivates a hidden panel half a second after its slide starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UiManager : MonoBehaviour
{
   /// <summary>
   /// Set in Awake; VehicleItem and Yinhang reach this component through it.
   /// </summary>
   public static UiManager _instance;
  public Transform Left_pos;
  public Transform Left1_pos;
  public Transform Right_pos;
  public Transform Right1_pos;
  public Transform Up_pos;
  public Transform Down_pos;
  public Transform Middle_pos;
  public Transform Down1_pos;
  public GameObject Booth;
  public GameObject BoothSc;
  public GameObject Bag;
  public GameObject Map;
  public GameObject Store;
  public GameObject Btn1;
  public GameObject Btn2;
  public GameObject Btn3;
  public GameObject Yinhangobj;
  public GameObject Mianban;
  public GameObject Jiesuan;
  public GameObject Renwulan;
  public GameObject kaishijiemian;
  public GameObject Shezhimianban;
  public GameObject RencaiSc;
  public GameObject DealXinxi;
  public GameObject RenwuSc;
  public GameObject RenwuXinxi;
  public GameObject Chenhao;
  /// <summary>
  /// Entries 0 to 3 are the start screen's main buttons and entries 4 to 6 are the three save
  /// slots, so the list needs at least seven items.
  /// </summary>
  public List<GameObject> difbtnlist;
  public Text timetxt;
  public float minutes;
  public int hours;
  public int day;
  public int scday;
  public int month;
  public int years;
  public string xingqitx;
  public string tianqi;
  public Text tianqitxt;
  public Text chenhaotxt;
  public Image timeimg;
  /// <summary>
  /// Crowd values indexed 0 to 4, one per location. Renliubiandong rewrites all five, so the list
  /// must hold at least five entries.
  /// </summary>
  public List<int> rlllist;
  public BoothManager bm;
  GameManager gm;
  /// <summary>
  /// Weekday from 1 to 7. Values 1 to 5 count as workdays in Renliubiandong.
  /// </summary>
  public int xinqi = 1;
  public GameObject LoadObj;
  public string wenben;
  public Text WenbenTxt;
  public float wenbenindex;
  public Text chepiaotxt;
  public Text tiaozhantxt;
  public Text tiaozhanBtntxt;
  int scmoney;
  private void Awake()
  {
    _instance = this;
    gm = GetComponent<GameManager>();
  }
  private void Update()
  {
    TimeShow();
    Chuxing();
  }
  /// <summary>
  /// Ticks the current challenge when bo is true and refreshes the goal text. It returns false only
  /// when the challenge ran out and its win or loss screen was shown, so the caller can skip the
  /// normal daily summary.
  /// </summary>
  public bool TiaozhanShow(bool bo = true)
  {
    if (gm.tiaozhanstate >= 0)
    {
      if (bo)
      {
        Tiaozhan a = gm.tiaozhanlist[gm.tiaozhanstate];
        // The challenge entry is read, changed and written back as a whole, because the list holds
        // copies of Tiaozhan values.
        a.time = a.time - 1;
        gm.tiaozhanlist[gm.tiaozhanstate] = a;
        if (a.time <= 0)
        {
          if (gm.money >= a.money)
          {
            //胜利
            Jiesuan.GetComponent<Meirijiesuan>().Show(1);
          }
          else
          {
            //失败
            Jiesuan.GetComponent<Meirijiesuan>().Show(2);
          }
          return false;
        }
      }
    }
    if (gm.difficulty == 1)
    {
      tiaozhantxt.text = "挑战" + gm.tiaozhanstate + ":资金达到" + gm.tiaozhanlist[gm.tiaozhanstate].money + "金币\n" + "剩余时间:" + gm.tiaozhanlist[gm.tiaozhanstate].time;
    }
    else
       if (gm.difficulty == 2)
    {
      // Daily survival fee. For example, scday 10 gives 40 + 1 × 10 = 50, scday 20 gives 40 + 2 ×
      // 10 = 60, and scday 28 gives 40 + 4 × 20 = 120.
      scmoney = 40 + scday / 7 * (scday / 14 == 0 ? 1 * 10 : scday / 14 * 10);
      tiaozhantxt.text = "生存天数:" + scday + "\n 每日需缴纳金币:" + scmoney;
    }
    else
    {
      tiaozhantxt.text = "";
    }
    return true;
  }
  /// <summary>
  /// The mode is stored in cundangstate. Mode 0 opens all three slots, mode 1 opens only the slots
  /// for which CundangNum reports a save, and mode 2 puts the main buttons back.
  /// </summary>
  public void Difficulty_choose(int _bo)
  {
    gm.cundangstate = _bo;
    if (_bo == 0)//新建
    {
      UIMove(difbtnlist[0], kaishijiemian.transform.TransformPoint(new Vector2(0, 200)), 1.5f);
      UIMove(difbtnlist[1], kaishijiemian.transform.TransformPoint(new Vector2(-600, -120)), 1.5f);
      UIMove(difbtnlist[2], kaishijiemian.transform.TransformPoint(new Vector2(600, -120)), 1.5f);
      UIMove(difbtnlist[3], kaishijiemian.transform.TransformPoint(new Vector2(0, -190)), 1.5f);
      for (int i = 4; i < 7; i++)
      {
        difbtnlist[i].SetActive(true);
        // Each slot starts at local (0, 40) and slides to y 120, 40 or -40 for i 4, 5 and 6.
        difbtnlist[i].transform.localPosition = new Vector2(0, 40);
        UIMove(difbtnlist[i], kaishijiemian.transform.TransformPoint(new Vector2(0, 40 - (i - 5) * 80)), 1.5f);
      }
    }
    else if (_bo == 1)//从存档进入
    {
      UIMove(difbtnlist[0], kaishijiemian.transform.TransformPoint(new Vector2(0, 200)), 1.5f);
      UIMove(difbtnlist[1], kaishijiemian.transform.TransformPoint(new Vector2(-600, -120)), 1.5f);
      UIMove(difbtnlist[2], kaishijiemian.transform.TransformPoint(new Vector2(600, -120)), 1.5f);
      UIMove(difbtnlist[3], kaishijiemian.transform.TransformPoint(new Vector2(0, -190)), 1.5f);
      for (int i = 4; i < 7; i++)
      {
        if (SaveGame._instance.CundangNum(i - 4))
        {
          difbtnlist[i].SetActive(true);
          difbtnlist[i].transform.localPosition = new Vector2(0, 40);
          UIMove(difbtnlist[i], kaishijiemian.transform.TransformPoint(new Vector2(0, 40 - (i - 5) * 80)), 1.5f);
        }
      }
    }
    else if (_bo == 2)//继续
    {
      UIMove(difbtnlist[0], kaishijiemian.transform.TransformPoint(new Vector2(0, 115)), 1.5f);
      UIMove(difbtnlist[1], kaishijiemian.transform.TransformPoint(new Vector2(-170, -120)), 1.5f);
      UIMove(difbtnlist[2], kaishijiemian.transform.TransformPoint(new Vector2(170, -120)), 1.5f);
      UIMove(difbtnlist[3], kaishijiemian.transform.TransformPoint(new Vector2(0, -350)), 1.5f);
      for (int i = 4; i < 7; i++)
      {
        difbtnlist[i].SetActive(false);
        // Removing the iTween component stops a slot's slide that is still running before it is
        // hidden.
        Destroy(difbtnlist[i].GetComponent<iTween>());
      }
    }
  }
  /// <summary>
  /// Leaves the start screen. When star is true it also starts the newbie guide at step 0. It
  /// refreshes money, weekday, weather and crowd values, and timeScale 1 resumes a clock that
  /// settlement paused.
  /// </summary>
  public void Star(bool star)
  {
    kaishijiemian.SetActive(false);
    if (star)
    {
      Newbieguide._instance.gameObject.SetActive(true);
      Newbieguide._instance.state = 0;
    }
    GameManager._instance.moneytxt.text = GameManager._instance.money.ToString();
    switch (xinqi)
    {
      case 1:
        xingqitx = "星期一"; break;
      case 2:
        xingqitx = "星期二"; break;
      case 3:
        xingqitx = "星期三"; break;
      case 4:
        xingqitx = "星期四"; break;
      case 5:
        xingqitx = "星期五"; break;
      case 6:
        xingqitx = "星期六"; break;
      case 7:
        xingqitx = "星期日"; break;

    }
    tianqitxt.text = tianqi;
    Renliubiandong();
    Time.timeScale = 1;
  }
  public void Chuxing()
  {
    if (vi && vi.move)
    {
      // The text grows at two characters per second from 3. Arrival fires at 7, about two seconds
      // after VehicleItem resets the index to 3.
      wenbenindex = Mathf.Clamp(wenbenindex + 2 * Time.deltaTime, 3, 9);
      WenbenTxt.text = "加载中......".Substring(0, (int)wenbenindex);
      if (wenbenindex >= 7)
      {
        // Adds the trip time in minutes to the clock. E.g. vi.time 95 adds 1 hour and 35 minutes.
        // TimeShow rolls each whole hour over, so the events of every hour passed still fire.
        minutes += vi.time;
        while (minutes > 59 && hours < 21) TimeShow();
        // A trip that would pass 21:59 is capped there, so the next TimeShow frame rolls into
        // 22:00 and settlement runs as usual.
        if (minutes > 59)
        {
          hours = 21;
          minutes = 59;
        }
        bm.BoothCreat(0, vi.type);
        // Guoke(true) runs only for types 0 to 4, the same types that keep the action buttons
        // visible.
        if (vi.type == 0 || vi.type == 1 || vi.type == 2 || vi.type == 3 || vi.type == 4)
        {
          gm.Guoke(true);
        }
        gm.myAction?.Invoke();
        YonrenScManager._in.GuyuanShow();
        // && binds tighter than ||. Type 6 opens the store at any hour, but type 5 opens it only
        // at 20:00 or later.
        if (vi.type == 6 || bm.type == 6 || ((vi.type == 5) || (bm.type == 5)) && hours >= 20)
        {
          //打开人才市场
          Storeshow(true);
          BagShow(true);
        }
        else if (vi.type == 7 || bm.type == 7)
        {
          //打开银行
          Yinhangobj.SetActive(!Yinhangobj.activeSelf);
          Storeshow(false);
          BagShow(false);
        }
        else
        {
          Storeshow(false);
        }
        Boothshow(false);
        BothScShow(false);
        if (vi.type != 6 && vi.type != 7 && vi.type != 5)
        {
          BtnShow(true);

        }
        else
        {
          BtnShow(false);
        }
        // Clearing move makes the arrival steps run once per trip.
        vi.move = false;
        WenbenTxt.text = "";
        MapShow();
        LoadObj.SetActive(false);
      }
    }
  }
  /// <summary>
  /// Set by VehicleItem.Choose1. While it is null, Chuxing does nothing.
  /// </summary>
  public VehicleItem vi;
  public void MapShow()
  {
    Map.SetActive(!Map.activeSelf);
    chepiaotxt.text = "x" + GameManager._instance.chepiao + " 飞机票";
  }
  public void ChenhaoShow(bool _bo)
  {
    Chenhao.SetActive(_bo);
  }
  public void RenwuXinxiShow(bool bo)
  {
    if (bo)
    {
      // Showing a panel slides it to its on-screen anchor. Hiding it slides it to an off-screen
      // anchor and then deactivates it after 0.5 s.
      UIMove(RenwuXinxi, Down1_pos.position);
    }
    else
    {
      UIMove(RenwuXinxi, Down_pos.position);
      StartCoroutine(ObjSetActive(RenwuXinxi));
    }
  }
  public void RenwulanShow()
  {
    Renwulan.SetActive(!Renwulan.activeSelf);
  }
  public void ShezhiShow(bool bo)
  {
    Shezhimianban.SetActive(bo);
  }
  public void Storeshow(bool bo)
  {
    if (bo)
    {
      // Reopened, so that the store's OnEnable lists every item again even when it was open.
      Store.SetActive(false);
      UIMove(Store, Left1_pos.position);
      BtnShow(false);
    }
    else
    {
      // The slide runs only if the store is open, because UIMove would activate a closed store.
      // Bag and Store are both switched off after the delay.
      if (Store.activeSelf)
      {
        UIMove(Store, Left_pos.position);
      }
      BtnShow(true);
      StartCoroutine(ObjSetActive(Bag, Store));
    }
  }
  public void MianBanShow()
  {
    Mianban.SetActive(!Mianban.activeSelf);
  }
  public void BtnShow(bool a)
  {
    if (a)
    {
      Btn1.SetActive(true);
      Btn2.SetActive(true);
      Btn3.SetActive(true);
    }
    else
    {
      Btn1.SetActive(false);
      Btn2.SetActive(false);
      Btn3.SetActive(false);
    }
  }
  public void Boothshow(bool bo)
  {
    if (bo)
    {
      UIMove(Booth, Left1_pos.position);
      StartCoroutine(ObjSetActive(BoothSc));
    }
    else
    {
      UIMove(Booth, Left_pos.position);
      StartCoroutine(ObjSetActive(Booth));
    }
  }

  public void DealXinxiShow(bool bo)
  {
    if (bo)
    {
      {
        // Showing the panel while it is already visible works as a toggle: it slides out, brings
        // the bag in and deactivates itself.
        if (DealXinxi.activeInHierarchy)
        {
          UIMove(DealXinxi, Right_pos.position);
          BagShow(true);
          StartCoroutine(ObjSetActive(DealXinxi));
        }
        else
        {
          UIMove(DealXinxi, Right1_pos.position);

        }

      }
    }
    else
    {
      UIMove(DealXinxi, Right_pos.position);
      StartCoroutine(ObjSetActive(DealXinxi));
    }
  }
  public void BagShow(bool bo)
  {
    if (bo)
    {
      UIMove(Bag, Right1_pos.position);
    }
    else
    {
      UIMove(Bag, Right_pos.position);
      StartCoroutine(ObjSetActive(Bag));
    }
  }
  #region 界面功能选项
  public void RencaiScShow(bool bo)
  {
    if (bo)
    {
      UIMove(RencaiSc, Middle_pos.position);
    }
    else
    {
      UIMove(RencaiSc, Up_pos.position);
      StartCoroutine(ObjSetActive(RencaiSc));
    }
  }
  public void RenwuScShow(bool bo)
  {
    if (bo)
    {
      UIMove(RenwuSc, Middle_pos.position);
    }
    else
    {
      UIMove(RenwuSc, Up_pos.position);
      StartCoroutine(ObjSetActive(RenwuSc));
    }
  }
  public void BothScShow(bool bo)
  {
    if (bo)
    {
      UIMove(BoothSc, Middle_pos.position);
    }
    else
    {
      UIMove(BoothSc, Up_pos.position);
      StartCoroutine(ObjSetActive(BoothSc));
    }
  }
  #endregion
  public void TimeShow()
  {
    // Clock speed is 1.5 game minutes per scaled second, so an hour takes 40 seconds.
    // Time.deltaTime is 0 while timeScale is 0, so the clock stops during settlement.
    minutes += Time.deltaTime * 1.5f;
    // Each rollover adds one hour and keeps the minutes past it.
    if (minutes > 59)
    {
      hours++;
      if (hours == 9)//天亮了
      {
        // guoke_times becomes 3 at 9:00, 5 at 17:00 and 9 at 20:00.
        gm.guoke_times = 3;
        timeimg.color = new Color(0, 0, 200f / 255f, 0);
      }
      else if (hours == 17)//日落了
      {
        timeimg.color = new Color(255f / 255f, 0, 0, 30f / 255f);
        gm.guoke_times = 5;
      }
      else if (hours == 20)//天黑了
      {
        timeimg.color = new Color(0, 0, 200f / 255f, 40f / 255f);
        gm.guoke_times = 9;
      }
      // Any remainder carries over, and it never goes below 0. For example, 59.5 minutes becomes
      // hour + 1 at minute 0, and 61 minutes becomes minute 1.
      minutes = Mathf.Max(0, minutes - 60);//分钟走整
      Renliubiandong();

      if (hours == 20)
      {
        if (bm.type == 5)//打开人力招聘会
        {
          Storeshow(true);
        }
      }
      // Settlement at 22:00 ends unfinished booths, charges the survival fee in hard mode, ticks the challenge,
      // then pauses the game with timeScale 0.
      if (hours == 22)//结算
      {
        for (int i = 0; i < gm.BoothState.Count; i++)
        {
          if (!gm.BoothState[i])
          {
            //如果bool为false，则调用booth里面的结束方法。
            gm.Boothend(i);
          }
        }
        // Same fee formula as TiaozhanShow. It is charged only in difficulty 2, before the
        // challenge tick.
        scmoney = 40 + scday / 7 * (scday / 14 == 0 ? 1 * 10 : scday / 14 * 10);
        if (gm.difficulty == 2) gm.Moneychange(-scmoney);
        if (TiaozhanShow(true))
        {
          Jiesuan.GetComponent<Meirijiesuan>().Show(0);
        }
        Time.timeScale = 0;
      }
    }
    // Day rollover. It resets the hour, advances both day counters and replaces the hiring pool
    // with five new candidates.
    if (hours > 23)
    {
      hours = 0;
      day++;
      scday++;
      YonrenScManager._in.yrlist.Clear();
      for (int i = 0; i < 5; i++)
      {
        // Each candidate gets seven ability values, each from 0 to 10 because the upper bound of
        // Random.Range is excluded, and costs 40.
        YonrenScManager._in.yrlist.Add(new yritem()
        {
          id = 0,
          state = 0,
          bmtype = -1,
          nengli = new List<int>() {
              UnityEngine.Random.Range(0, 11),
              UnityEngine.Random.Range(0, 11),
              UnityEngine.Random.Range(0, 11),
              UnityEngine.Random.Range(0, 11),
              UnityEngine.Random.Range(0, 11),
              UnityEngine.Random.Range(0, 11),
              UnityEngine.Random.Range(0, 11),

          },
          money = 40
        });
      }

      xinqi++;
      // Counts down title durations. An entry at 0 is removed and the index steps back, so the
      // entry that moves into its place is counted too.
      for (int i = 0; i < ChenhaoManager._in.chlist.Count; i++)
      {
        // Only positive durations count down. An entry with a negative time is never decremented
        // or removed.
        if (ChenhaoManager._in.chlist[i].time > 0)
        {
          chenhao1 a = ChenhaoManager._in.chlist[i];
          a.time--;
          ChenhaoManager._in.chlist[i] = a;
        }
        if (ChenhaoManager._in.chlist[i].time == 0)
        {
          if (ChenhaoManager._in.chlist[i].id == ChenhaoManager._in.chstate)//戴着的称号到期才换回称号0
            ChenhaoManager._in.ChenhaoShow(0, false);
          ChenhaoManager._in.chlist.RemoveAt(i);
          i--;
        }
      }
      ChenhaoManager._in.Chstart(false);
      if (xinqi > 7)
      {
        xinqi = 1;
      }
      switch (xinqi)
      {
        case 1:
          xingqitx = "星期一"; break;
        case 2:
          xingqitx = "星期二"; break;
        case 3:
          xingqitx = "星期三"; break;
        case 4:
          xingqitx = "星期四"; break;
        case 5:
          xingqitx = "星期五"; break;
        case 6:
          xingqitx = "星期六"; break;
        case 7:
          xingqitx = "星期日"; break;

      }
      // Values 0 to 11 give 1 in 12 for case 0, 3 in 12 for cases 2 to 4, 2 in 12 for cases 5 and
      // 6, and 6 in 12 for the default, which covers 1 and 7 to 11.
      int tq = UnityEngine.Random.Range(0, 12);//决定第二天的天气

      switch (tq)
      {
        case 0: tianqi = "雷电"; break;
        case 2:
        case 3:
        case 4: tianqi = "下雨"; break;
        case 5:
        case 6: tianqi = "阴"; break;
        default:
          tianqi = "晴";
          break;
      }
      tianqitxt.text = tianqi;
    }
    // Every month is 30 days. Each month rollover has the bank collect its interest.
    if (day > 30)
    {
      month++;
      day = 1;
      Yinhangobj.GetComponent<Yinhang>().Shouqian();
    }
    if (month > 12)
    {
      years++;
      month = 1;
    }

    // Hours and minutes are zero-padded to two digits. For example, hour 9 and minute 5.7 show as
    // "09: 05" followed by the weekday.
    if (hours < 10)
    {
      if (minutes < 10)
      {
        timetxt.text = "0" + hours + ": " + "0" + (int)minutes + " " + xingqitx;
      }
      else
      {
        timetxt.text = "0" + hours + ": " + "" + (int)minutes + " " + xingqitx;
      }
    }
    else
    {
      if (minutes < 10)
      {
        timetxt.text = "" + hours + ": " + "0" + (int)minutes + " " + xingqitx;
      }
      else
      {
        timetxt.text = "" + hours + ": " + "" + (int)minutes + " " + xingqitx;
      }
    }
  }
  /// <summary>
  /// Sets the crowd value of each location from the weekday and hour. Integer Random.Range excludes
  /// its upper bound, so (240, 250) yields 240 to 249. It runs at start and on every hour rollover.
  /// </summary>
  public void Renliubiandong()
  {
    if (xinqi >= 1 && xinqi < 6)//工作日
    {
      if (hours >= 7 && hours < 8)//上下班高峰
      {
        rlllist[2] = UnityEngine.Random.Range(240, 250);

      }
      else if (hours >= 11 && hours < 13)//吃饭高峰
      {
        rlllist[2] = UnityEngine.Random.Range(130, 150);
      }
      else if (hours >= 17 && hours < 18)//上下班高峰
      {
        rlllist[2] = UnityEngine.Random.Range(240, 250);
      }
      else//无聊时
      {
        rlllist[2] = 150;
      }
    }
    else//节假日时
    {
      rlllist[2] =100;
      
    }
    if (xinqi >= 1 && xinqi < 6)//工作日
    {
      if (hours >= 17 && hours < 21)
      {
        rlllist[0] = 150;
      }
      else
      {
        rlllist[0] = 100;
      }
    }
    else//节假日时
    {
      rlllist[0] = 100;
    }
    if (xinqi >= 1 && xinqi < 6)//工作日
    {
      if (hours >= 7 && hours < 10)
      {
        rlllist[1] = UnityEngine.Random.Range(180, 200);
      }
      else if (hours >= 15 && hours < 18)//吃饭高峰
      {
        rlllist[1] = UnityEngine.Random.Range(120, 130);
      }
      else
      {
        rlllist[1] = 80;
      }
    }
    else//节假日时
    {
      if (hours >= 7 && hours < 10)
      {
        rlllist[1] = UnityEngine.Random.Range(275, 300);
      }
      else if (hours >= 15 && hours < 18)//吃饭高峰
      {
        rlllist[1] = UnityEngine.Random.Range(120, 130);
      }
      else
      {
        rlllist[1] = 100;
      }
    }
    if (xinqi >= 1 && xinqi < 6)//工作日
    {
      if (hours >= 16 && hours < 19)
      {
        rlllist[3] = UnityEngine.Random.Range(300, 350);
      }
      else if (hours >= 19 && hours < 22)
      {
        rlllist[3] = UnityEngine.Random.Range(400, 550);
      }
      else
      {
        rlllist[3] = 200;
      }
    }
    else//节假日时
    {
      if (hours >= 19 && hours < 22)
      {
        rlllist[3] = UnityEngine.Random.Range(650, 750);
      }
      else
      {
        rlllist[3] = 300;
      }
    }
    if (xinqi >= 1 && xinqi < 6)//工作日
    {
      rlllist[4] = 100;//超市实体店人流特别低
    }
    else//节假日时
    {
      rlllist[4] = 200;
    }
  }
  /// <summary>
  /// Activates obj first so the tween can run, then moves it to the world position over tim
  /// seconds. Only ys true forces linear easing; otherwise iTween's default easing applies.
  /// </summary>
  public void UIMove(GameObject obj, Vector3 v3, float tim = 1.5f, bool ys = false)
  {
    obj.SetActive(true);
    if (ys)
    {
      iTween.MoveTo(obj, iTween.Hash("position", v3, "time", tim, "EaseType", "linear"));
    }
    else
    {
      iTween.MoveTo(obj, iTween.Hash("position", v3, "time", tim));
    }
  }
  IEnumerator ObjSetActive(params GameObject[] obj)
  {
    // WaitForSeconds uses scaled time, so a panel hidden during a pause stays active until the
    // game resumes.
    yield return new WaitForSeconds(0.5f);
    for (int i = 0; i < obj.Length; i++)
    {
      obj[i].SetActive(false);
    }
    StopCoroutine("ObjSetActive");
  }
}
