using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Three save slots as JSON files: 0 free, 1 easy (challenge), 2 hard (survival). Slot -1 is the
/// scene's starting state, kept in memory before play.
/// </summary>
public class SaveGame : MonoBehaviour
{
    public static SaveGame _instance;
    public BoothShichang bs;
    public BagManager bg;
    public MaijiaManager mm;
    public Mianban mb;
    public Yinhang yh;          //银行面板开局可能未激活，_instance未设置，故直接引用

    private string chushi;              //开局状态(json)
    private int kladd;                  //开局客流加成
    private int[] itemtypegailvlist1;   //开局商品概率加成

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Start runs after every Awake of the scene and before the first Update, so all managers are
    /// registered and nothing has been played yet.
    /// </summary>
    void Start()
    {
        chushi = JsonUtility.ToJson(Shouji());
        //开局加成先去掉当前称号的加成，读档时再由Chstart加上读入称号的加成
        ChenhaoManager._in.ChenhaoShow1(-1);
        kladd = GameManager._instance.kladd;
        itemtypegailvlist1 = (int[])GameManager._instance.itemtypegailvlist1.Clone();
        ChenhaoManager._in.ChenhaoShow1();
    }

    //存档文件路径
    private string Lujing(int id)
    {
        return Path.Combine(Application.persistentDataPath, "cundang" + id + ".json");
    }

    //该存档位是否为空（为空才可直接开启新存档）
    public bool Cundang_shifou(int id)
    {
        return !File.Exists(Lujing(id));
    }

    //该存档位是否有存档
    public bool CundangNum(int i)
    {
        return File.Exists(Lujing(i));
    }

    //存入当前模式的存档位，0自由，1简单，2困难
    public void SavesGame()
    {
        File.WriteAllText(Lujing(GameManager._instance.difficulty), JsonUtility.ToJson(Shouji()));
    }

    //简单模式存档中的挑战关卡，没有则为0
    public int Tiaozhan()
    {
        if (!File.Exists(Lujing(1)))
            return 0;
        return JsonUtility.FromJson<Cundang>(File.ReadAllText(Lujing(1))).tiaozhanstate;
    }

    /// <summary>
    /// Puts slot id into the running game; -1 puts back the starting state. Every stall is closed,
    /// the title bonus is put on anew, the bag, booth, title, money, stars, weekday, weather and staff
    /// marker views are rebuilt, and the day's takings are cleared.
    /// </summary>
    public void LoadGame(int id)
    {
        string json = id == -1 ? chushi : File.ReadAllText(Lujing(id));
        // 每次都从json新建对象，脚本与存档之间不共用列表
        Cundang c = JsonUtility.FromJson<Cundang>(json);
        GameManager gm = GameManager._instance;
        UiManager um = UiManager._instance;
        YonrenScManager ym = YonrenScManager._in;
        ChenhaoManager ch = ChenhaoManager._in;
        //关闭所有摊位
        for (int i = 0; i < gm.BoothState.Count; i++)
        {
            gm.Boothend(i);
            gm.BoothState[i] = false;
        }
        um.WenbenTxt.text = "";
        gm.money = c.money;
        gm.stars = c.stars;
        gm.ex = c.ex;
        gm.ex_max = c.ex_max;
        gm.lv = c.lv;
        gm.chepiao = c.chepiao;
        gm.kllist = c.kllist;
        gm.vehicle = c.vehicle;
        gm.poslist = c.poslist;
        gm.tiaozhanstate = c.tiaozhanstate;
        gm.tiaozhanlist = c.tiaozhanlist;
        um.minutes = c.minutes;
        um.hours = c.hours;
        um.day = c.day;
        um.scday = c.scday;
        um.month = c.month;
        um.years = c.years;
        um.xinqi = c.xinqi;
        um.tianqi = c.tianqi;
        BoothManager._in.boothlist = c.boothlist;
        bs.Myboothlist = c.Myboothlist;
        bg.baglist = c.baglist;
        ym.yrlist = c.yrlist;
        ym.myyrlist = c.myyrlist;
        mm.rdlist = c.rdlist;
        mm.rwgllist = c.rwgllist;
        yh.qkmoney = c.qkmoney;
        yh.qkmoneyMax = c.qkmoneyMax;
        yh.yh_ex = c.yh_ex;
        yh.yh_exmax = c.yh_exmax;
        yh.xinyonLv = c.xinyonLv;
        yh.qkadd = c.qkadd;
        mb.yinlilist = c.yinlilist;
        //称号：下拉框指向当前称号，加成回到开局值后由Chstart加上当前称号的加成
        ch.chlist = c.chlist;
        ch.chdd.value = Mathf.Max(0, ch.chlist.FindIndex(x => x.id == c.chstate));
        ch.chstate = c.chstate;
        gm.kladd = kladd;
        gm.itemtypegailvlist1 = (int[])itemtypegailvlist1.Clone();
        ch.Chstart();
        //刷新界面
        bg.BoothCreat();
        BoothManager._in.BoothCreat(0, BoothManager._in.type);
        gm.moneytxt.text = ((int)gm.money).ToString();
        gm.starstxt.text = gm.stars.ToString();
        um.xingqitx = "星期" + "一二三四五六日"[um.xinqi - 1];
        um.tianqitxt.text = um.tianqi;
        ym.GuyuanShow();
        for (int i = 0; i < Mianban.ytlist.Count; i++)
            Mianban.ytlist[i] = new Yltype();
    }

    //收集当前游戏数据
    private Cundang Shouji()
    {
        GameManager gm = GameManager._instance;
        UiManager um = UiManager._instance;
        return new Cundang()
        {
            money = gm.money, stars = gm.stars, ex = gm.ex, ex_max = gm.ex_max, lv = gm.lv, chepiao = gm.chepiao,
            kllist = gm.kllist, vehicle = gm.vehicle, poslist = gm.poslist,
            tiaozhanstate = gm.tiaozhanstate, tiaozhanlist = gm.tiaozhanlist,
            minutes = um.minutes, hours = um.hours, day = um.day, scday = um.scday, month = um.month,
            years = um.years, xinqi = um.xinqi, tianqi = um.tianqi,
            boothlist = BoothManager._in.boothlist,
            Myboothlist = bs.Myboothlist,
            baglist = bg.baglist,
            yrlist = YonrenScManager._in.yrlist, myyrlist = YonrenScManager._in.myyrlist,
            chlist = ChenhaoManager._in.chlist, chstate = ChenhaoManager._in.chstate,
            rdlist = mm.rdlist, rwgllist = mm.rwgllist,
            qkmoney = yh.qkmoney, qkmoneyMax = yh.qkmoneyMax, yh_ex = yh.yh_ex, yh_exmax = yh.yh_exmax,
            xinyonLv = yh.xinyonLv, qkadd = yh.qkadd,
            yinlilist = mb.yinlilist,
        };
    }
}

/// <summary>
/// One save. It refers to the game's lists only until it is written to JSON.
/// </summary>
[Serializable]
public class Cundang
{
    //GameManager
    public float money;
    public float stars;
    public float ex;
    public float ex_max;
    public List<int> lv;
    public int chepiao;
    public List<float> kllist;
    public List<bool> vehicle;
    public List<postype> poslist;
    public int tiaozhanstate;
    public List<Tiaozhan> tiaozhanlist;
    //UiManager
    public float minutes;
    public int hours;
    public int day;
    public int scday;
    public int month;
    public int years;
    public int xinqi;
    public string tianqi;
    //摊位、背包
    public List<BoothGroup> boothlist;
    public List<Boothstate> Myboothlist;
    public List<BagClass> baglist;
    //雇员
    public List<yritem> yrlist;
    public List<yritem> myyrlist;
    //称号
    public List<chenhao1> chlist;
    public int chstate;
    //买家
    public List<renwuData> rdlist;
    public List<Gailv> rwgllist;
    //银行
    public float qkmoney;
    public float qkmoneyMax;
    public int yh_ex;
    public int yh_exmax;
    public int xinyonLv;
    public float qkadd;
    //统计
    public List<Tongji> yinlilist;
}
