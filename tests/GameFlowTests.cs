/*
 * Drives whole-game flows on the shared Play base: starting and resuming from the title screen,
 * the clock and calendar, the 22:00 settlement and the Sleep that follows it, challenge win and
 * loss, save files, the stats panel, the tutorial and the network date. Each test writes state
 * straight into the singletons, moves the clock by setting hours and minutes just short of a
 * boundary and running one frame, then asserts on both fields and displayed texts. Reload keeps
 * the per-test save folder, so a game saved before it can be loaded after it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameFlowTests : Play
{
    /// <summary>
    /// Expression-bodied, so each use looks the singleton up again and follows the new instances a
    /// scene reload creates.
    /// </summary>
    static SaveGame sg => SaveGame._instance;
    static Meirijiesuan mj => C<Meirijiesuan>();
    static ChenhaoManager ch => ChenhaoManager._in;
    static BagManager bg => C<BagManager>();
    static BoothShichang bs => C<BoothShichang>();
    /// <summary>
    /// In J1 all three flags are on for mode 0; in J2, after a mode-1 save, only the middle one is
    /// on for mode 1 and none for mode 2.
    /// </summary>
    static List<bool> Slots() => new List<bool> { um.difbtnlist[4].activeSelf, um.difbtnlist[5].activeSelf, um.difbtnlist[6].activeSelf };

    // Runs the clock to 22:00, where the day is settled.
    static void Settle() { um.hours = 21; um.minutes = 59.99f; EngineLoop.Frame(); }
    /// <summary>
    /// The frame after the load lets the fresh scene set itself up; the save folder from the Play
    /// constructor is unchanged, so earlier saves are still found.
    /// </summary>
    static void Reload() { SceneManager.LoadScene(0); EngineLoop.Frame(); }

    [Fact]
    public void J1_TitleAndNewGame()
    {
        um.Difficulty_choose(0);
        Assert.Equal(new List<bool> { true, true, true }, Slots());
        gm.Star(1);
        EngineLoop.Run(5);
        Assert.False(um.kaishijiemian.activeSelf);
        Assert.True(Newbieguide._instance.gameObject.activeSelf);
        Assert.Equal("挑战0:资金达到2000金币\n剩余时间:7", um.tiaozhantxt.text);
        Assert.Equal("08: 07 星期一", um.timetxt.text);
        Assert.Equal("住宅区", C<BoothManager>().posnameTxt.text);
        Assert.True(gm.guokecos.childCount > 0);
        // With this game saved and the scene reloaded, starting mode 1 again raises the overwrite
        // prompt instead of starting.
        sg.SavesGame();
        Reload();
        um.Difficulty_choose(0);
        gm.Star(1);
        var cm = ChooseManager._instance;
        Assert.True(cm.gameObject.activeSelf);
        Assert.StartsWith("该存档已存在", cm.content.text);
        // Declining keeps the title screen; a second Star(1) and accepting starts over, with the
        // tutorial and challenge 0 at seven days, as the first start did.
        cm.Choose(false);
        Assert.False(cm.gameObject.activeSelf);
        Assert.True(um.kaishijiemian.activeSelf);
        gm.Star(1);
        cm.Choose(true);
        EngineLoop.Frame();
        Assert.False(um.kaishijiemian.activeSelf);
        Assert.True(Newbieguide._instance.gameObject.activeSelf);
        Assert.Equal("挑战0:资金达到2000金币\n剩余时间:7", um.tiaozhantxt.text);
    }

    [Fact]
    public void J2_SaveAndLoad()
    {
        NewGame(1);
        gm.money = 900; gm.stars = 7; gm.tiaozhanstate = 2;
        bg.baglist[0] = new BagClass { id = 3, num = 4, gudong = "" };
        bs.Myboothlist.Add(new Boothstate { id = 1, state = 2, type = 0 });
        var cells = new ItemMoney[6];
        cells[0] = new ItemMoney { itemid = 3, num = 5, money = 12, gudong = "" };
        C<BoothManager>().boothlist[0].bc.Add(new BoothClass { Boothindex = cells });
        YonrenScManager._in.myyrlist.Add(new yritem { bmtype = 2, money = 40, state = 1, nengli = new List<int> { 1, 2, 3, 4, 5, 6, 7 } });
        YonrenScManager._in.myyrlist.Add(new yritem { bmtype = 0, state = 1, nengli = new List<int>() });
        // Wearing title 2 takes kladd from its starting 10 to 0 and item weight 0 from 10 to 40,
        // the figures checked after the load.
        ch.Chenhaoadd(2, 5);
        ch.ChenhaoShow2(2);
        C<Yinhang>().qkmoney = 300;
        um.day = 12; um.month = 3;
        // Settle then Sleep writes the save and moves to day 13 at 09:00; J4 shows no save exists
        // before Sleep.
        Settle();
        mj.Sleep();
        Reload();
        um.Difficulty_choose(1);
        Assert.Equal(new List<bool> { false, true, false }, Slots());
        um.Difficulty_choose(2);
        Assert.Equal(new List<bool> { false, false, false }, Slots());
        um.Difficulty_choose(1);
        gm.Star(1);
        EngineLoop.Frame();
        Assert.False(Newbieguide._instance.gameObject.activeSelf);
        Assert.Equal((900f, "900", 7f, "7"), (gm.money, gm.moneytxt.text, gm.stars, gm.starstxt.text));
        var bagcell = bg.bag_cos.GetChild(0).GetComponent<Item>();
        Assert.Equal((3, "4"), (bagcell.id, bagcell.moneytxt.text));
        Assert.Equal(3, C<BoothManager>().booth_cos.GetChild(0).GetComponent<Item>().id);
        Assert.Equal(1, C<BoothManager>().boothbtn_cos.childCount);
        Assert.Equal(2, YonrenScManager._in.myyrlist[0].bmtype);
        // The title's five days have dropped to four over the one settled day, and its effects are
        // back after the load.
        Assert.Equal((2, "过日子专家(4天)", 40, 0), (ch.chstate, um.chenhaotxt.text, gm.itemtypegailvlist1[0], gm.kladd));
        Assert.Equal("09: 00 星期二", um.timetxt.text);
        Assert.Equal((13, 3), (um.day, um.month));
        Assert.Equal(300f, C<Yinhang>().qkmoney);
        Assert.Equal("挑战2:资金达到10000金币\n剩余时间:13", um.tiaozhantxt.text);
        // Staff in this district shows the marker; a load in a running game puts back weekday and weather, clears the takings.
        Assert.True(YonrenScManager._in.guyuan.activeSelf);
        string tq = um.tianqi;
        um.hours = 23; um.minutes = 59.99f; EngineLoop.Frame();
        // Takings are planted after the midnight step, so the zero seen afterwards comes from
        // LoadGame itself.
        Mianban.ytlist[0] = new Yltype { money = 77, num = 3 };
        sg.LoadGame(1);
        EngineLoop.Frame();
        Assert.Equal(("09: 00 星期二", tq, tq, 0f), (um.timetxt.text, um.tianqi, um.tianqitxt.text, Mianban.ytlist[0].money));
    }

    [Fact]
    public void J3_ClockAndCalendar()
    {
        NewGame(0);
        ch.Chenhaoadd(1, 2);
        EngineLoop.Run(5);
        Assert.Equal("08: 07 星期一", um.timetxt.text);
        // Crossing 9:00 sets guoke_times to 3 and the overlay alpha to 0; crossing 17:00 sets 5, a
        // red tint and new traffic (district 0 at 150); crossing 20:00 sets 9 and alpha 40/255.
        um.minutes = 59.99f; EngineLoop.Frame();
        Assert.Equal((3, 0f, "09: 00 星期一"), (gm.guoke_times, um.timeimg.color.a, um.timetxt.text));
        um.hours = 16; um.minutes = 59.99f; EngineLoop.Frame();
        Assert.Equal((5, 1f, 150), (gm.guoke_times, um.timeimg.color.r, um.rlllist[0]));
        Assert.InRange(um.rlllist[2], 240, 249);
        um.hours = 19; um.minutes = 59.99f; EngineLoop.Frame();
        Assert.Equal((9, 40f / 255f), (gm.guoke_times, um.timeimg.color.a));
        Assert.InRange(um.rlllist[3], 400, 549);
        // With xinqi at 6 the same 20:00 crossing gives weekend figures: district 0 drops to 100,
        // district 4 reads 200, district 3 rolls 650-749 instead of 400-549.
        um.xinqi = 6; um.hours = 19; um.minutes = 59.99f; EngineLoop.Frame();
        Assert.Equal((100, 200), (um.rlllist[0], um.rlllist[4]));
        Assert.InRange(um.rlllist[3], 650, 749);
        // Midnight of day 30 rolls over to day 1 of month 2 and charges loan interest: 5% of the
        // 100 owed takes money from 500 to 495. The emptied staff market refills to five and, with
        // seed 6, the weather leaves the starting one.
        um.xinqi = 1; um.day = 30; um.hours = 23; um.minutes = 59.99f;
        C<Yinhang>().qkmoney = 100;
        YonrenScManager._in.yrlist.Clear();
        UnityEngine.Random.InitState(6);
        EngineLoop.Frame();
        Assert.Equal("00: 00 星期二", um.timetxt.text);
        Assert.Equal((1, 2), (um.day, um.month));
        Assert.Equal((495f, "495"), (gm.money, gm.moneytxt.text));
        Assert.Equal(5, YonrenScManager._in.yrlist.Count);
        Assert.NotEqual("晴", um.tianqi);
        Assert.Equal(um.tianqi, um.tianqitxt.text);
        Assert.Equal(1, ch.chlist.Find(c => c.id == 1).time);
    }

    [Fact]
    public void NewDayCountsEveryTitleDown()
    {
        NewGame(0);
        // Title 0 with time -1 is already in the list from the new game; titles 1 and 2 have one
        // day left, title 3, worn next, has three.
        ch.chlist.AddRange(new[] { new chenhao1 { id = 1, time = 1 }, new chenhao1 { id = 2, time = 1 }, new chenhao1 { id = 3, time = 3 } });
        ch.Chstart(false); ch.ChenhaoShow(3);
        int g = gm.itemtypegailvlist1[0];
        // At midnight titles 1 and 2 reach zero and are removed, title 3 goes from 3 to 2, and
        // title 0 is left at -1.
        um.hours = 23; um.minutes = 59.99f; EngineLoop.Frame();
        Assert.Equal(new[] { (0, -1), (3, 2) }, ch.chlist.ConvertAll(c => (c.id, c.time)));
        // Only the worn title's expiry takes it off; the dropdown lists what is left.
        Assert.Equal((3, 1, g, "生活小能手(2天)"), (ch.chstate, ch.chdd.value, gm.itemtypegailvlist1[0], ch.chdd.options[1].text));
    }

    [Fact]
    public void J4_SettlementAndSleep()
    {
        NewGame(0);
        // Takings of 120 from 6 sales and 30 from 2 make the 150 and 8 in the panel; yinlilist[0]
        // holds an earlier day that must move down one place.
        Mianban.ytlist[0] = new Yltype { money = 120, num = 6 };
        Mianban.ytlist[3] = new Yltype { money = 30, num = 2 };
        bs.Myboothlist.Add(new Boothstate { id = 2, state = 1, type = 0 });
        bs.Myboothlist.Add(new Boothstate { id = 5, state = 2, type = 0 });
        var mb = C<Mianban>();
        mb.yinlilist[0] = new Tongji { money = 77, time = "311" };
        um.month = 3; um.day = 12;
        // The new history entry's label is month then day, so month 3, day 12 gives "312".
        Settle();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(um.Jiesuan.activeSelf);
        Assert.Equal(("今日结算", "今日总盈利:$ 150", "今日总销售数:8", ""), (mj.Titiletxt.text, mj.yinglitxt.text, mj.shouetxt.text, mj.pochantxt.text));
        // Money goes from 500 to 480: the 150 takings are not added again, and the settlement
        // takes 20.
        Assert.Equal((480f, "480"), (gm.money, gm.moneytxt.text));
        Assert.Equal((150f, "312", 77f, "311"), (mb.yinlilist[0].money, mb.yinlilist[0].time, mb.yinlilist[1].money, mb.yinlilist[1].time));
        Assert.Equal(0f, Mianban.ytlist[0].money);
        // Settling writes no save; slot 0's file appears only after Sleep.
        Assert.False(sg.CundangNum(0));
        mj.Sleep();
        EngineLoop.Frame();
        Assert.False(um.Jiesuan.activeSelf);
        Assert.Equal((1f, "09: 00 星期二", 13), (Time.timeScale, um.timetxt.text, um.day));
        Assert.True(sg.CundangNum(0));
        // With 20 coins the next settlement declares bankruptcy; Sleep then reloads the scene, so
        // um is a new UiManager, the title shows and money is 500.
        gm.money = 20;
        Settle();
        Assert.Equal(("破产！", "确定"), (mj.pochantxt.text, mj.btntxt.text));
        var old = um;
        mj.Sleep();
        Assert.NotSame(old, um);
        Assert.True(um.kaishijiemian.activeSelf);
        Assert.Equal(500f, gm.money);
    }

    // Hard mode pays the survival fee; only rented booths pay rent, times beishu.
    [Fact]
    public void SettlementChargesRentAndSurvivalFee()
    {
        NewGame(2);
        Assert.Equal("生存天数:0\n 每日需缴纳金币:40", um.tiaozhantxt.text);
        gm.beishu = 2;
        // Three district-3 booths with states 1, 2 and 3: one is charged, 90 doubled by beishu 2,
        // so 500 - 40 - 180 leaves 280.
        foreach (int st in new[] { 1, 2, 3 }) bs.Myboothlist.Add(new Boothstate { id = 3, state = st, type = 3 });
        Settle();
        Assert.Equal(500f - 40 - 90 * 2, gm.money);
    }

    [Fact]
    public void J5_ChallengeWinAndLoss()
    {
        NewGame(1);
        Settle();
        Assert.Equal("挑战0:资金达到2000金币\n剩余时间:6", um.tiaozhantxt.text);
        UnityEngine.Random.InitState(6);
        mj.Sleep();
        // Challenge 0 cut to its last day with money exactly at its 2000 target, which counts as a
        // win; the staff and takings set here let the restart check see them cleared.
        gm.tiaozhanlist[0] = new Tiaozhan { id = 0, time = 1, money = 2000 };
        gm.money = 2000;
        YonrenScManager._in.myyrlist.Add(new yritem { bmtype = 0 });
        YonrenScManager._in.GuyuanShow();
        Mianban.ytlist[0] = new Yltype { money = 77, num = 3 };
        Settle();
        Assert.Equal(("挑战成功！", "继续挑战", true), (mj.Titiletxt.text, mj.btntxt.text, mj.btn.activeSelf));
        mj.Sleep();
        EngineLoop.Frame();
        // The restart puts back Monday, the starting weather, no staff marker and no takings.
        Assert.Equal(("08: 00 星期一", "晴", false, 0f), (um.timetxt.text, um.tianqitxt.text, YonrenScManager._in.guyuan.activeSelf, Mianban.ytlist[0].money));
        Assert.False(um.Jiesuan.activeSelf);
        Assert.Equal((1, 500f, 8), (sg.Tiaozhan(), gm.money, um.hours));
        Assert.Equal("挑战1:资金达到5000金币\n剩余时间:10", um.tiaozhantxt.text);
        gm.tiaozhanlist[1] = new Tiaozhan { id = 1, time = 1, money = 5000 };
        // One coin short of 5000 on the last day loses; Sleep after a loss keeps level 1 and
        // resets money to 500.
        gm.money = 4999;
        Settle();
        Assert.Equal(("挑战失败！", "重新挑战"), (mj.Titiletxt.text, mj.btntxt.text));
        mj.Sleep();
        Assert.Equal((1, 500f), (gm.tiaozhanstate, gm.money));
        Assert.Equal("挑战1:资金达到5000金币\n剩余时间:10", um.tiaozhantxt.text);
    }

    // GameCq after a win saves the next level and goes to the title; after a loss it only goes to the title.
    [Fact]
    public void GameCqRestartsAtNextOrSameLevel()
    {
        NewGame(1);
        // Losing with 500 against 2000 leaves the saved level at 0; winning with 3000 saves level
        // 1, which the next mode-1 start picks up.
        gm.tiaozhanlist[0] = new Tiaozhan { id = 0, time = 1, money = 2000 };
        Settle();
        mj.GameCq();
        EngineLoop.Frame();
        Assert.True(um.kaishijiemian.activeSelf);
        Assert.Equal(0, sg.Tiaozhan());
        NewGame(1);
        gm.tiaozhanlist[0] = new Tiaozhan { id = 0, time = 1, money = 2000 };
        gm.money = 3000;
        Settle();
        mj.GameCq();
        EngineLoop.Frame();
        Assert.True(um.kaishijiemian.activeSelf);
        Assert.Equal(1, sg.Tiaozhan());
        um.Difficulty_choose(1);
        gm.Star(1);
        Assert.Equal("挑战1:资金达到5000金币\n剩余时间:10", um.tiaozhantxt.text);
    }

    [Fact]
    public void SaveSlotsFollowTheFiles()
    {
        NewGame(1);
        Assert.Equal((true, false, 0), (sg.Cundang_shifou(1), sg.CundangNum(1), sg.Tiaozhan()));
        // SavesGame writes the file for gm.difficulty, so these calls fill slots 1 and 2;
        // Tiaozhan() then reads 3 from the slot-1 file although tiaozhanstate is now 4.
        gm.tiaozhanstate = 3; sg.SavesGame();
        gm.difficulty = 2; gm.tiaozhanstate = 4; sg.SavesGame();
        Assert.Equal((false, true, 3, false), (sg.Cundang_shifou(1), sg.CundangNum(1), sg.Tiaozhan(), sg.CundangNum(0)));
        Assert.True(sg.CundangNum(2));
        // After the files are deleted every query gives its empty answer again, so the answers
        // come from the files rather than memory.
        foreach (var f in Directory.GetFiles(dir)) File.Delete(f);
        Assert.Equal((true, false, 0, false), (sg.Cundang_shifou(1), sg.CundangNum(1), sg.Tiaozhan(), sg.CundangNum(2)));
    }

    // LoadGame(-1) puts back the scene's state: stalls closed, bonus counted once, views rebuilt.
    [Fact]
    public void LoadStartingState()
    {
        NewGame(0);
        // Wearing title 1 here raises kladd from 10 to 100; after LoadGame(-1) it must read 10
        // with only title 0 left.
        gm.Moneychange(250); gm.Starschange(5); um.hours = 15;
        bg.baglist[0] = new BagClass { id = 3, num = 4, gudong = "" };
        bg.BoothCreat();
        bs.Myboothlist.Add(new Boothstate { id = 1, state = 1, type = 0 });
        C<BoothManager>().boothlist[0].bc.Add(new BoothClass { Boothindex = new ItemMoney[6] });
        gm.Boothup();
        ch.Chenhaoadd(1, 3); ch.ChenhaoShow2(1);
        Assert.Equal((true, 100), (gm.BoothState[0], gm.kladd));
        sg.LoadGame(-1);
        Assert.Equal((500f, "500", 10f, "10", 8), (gm.money, gm.moneytxt.text, gm.stars, gm.starstxt.text, um.hours));
        Assert.Equal((0, 0), (bg.baglist[0].id, bg.bag_cos.GetChild(0).GetComponent<Item>().id));
        Assert.Equal((false, "开 始 摆 摊", ""), (gm.BoothState[0], gm.Boothbtntxt.text, um.WenbenTxt.text));
        Assert.Equal((0, 0), (bs.Myboothlist.Count, C<BoothManager>().boothbtn_cos.childCount));
        Assert.Equal((1, 0, 10, "小有名气"), (ch.chlist.Count, ch.chstate, gm.kladd, um.chenhaotxt.text));
    }

    [Fact]
    public void J19_StatsPanel()
    {
        NewGame(0);
        Mianban.ytlist[0] = new Yltype { money = 80, num = 4 };
        Mianban.ytlist[1] = new Yltype { money = 5, num = 1 };
        var mb = C<Mianban>();
        // Newest entry at index 0 holds 300, the rest 0, with labels "17" down to "11".
        for (int i = 0; i < 7; i++) mb.yinlilist[i] = new Tongji { money = i == 0 ? 300 : 0, time = "1" + (7 - i) };
        um.MianBanShow();
        Assert.True(mb.gameObject.activeSelf);
        Assert.Equal(("1年1月1日", "人流量:100", "客流量:20"), (mb.timetxt.text, mb.renliutxt.text, mb.keliutxt.text));
        Assert.Equal(("今日盈利:80", "今日售额:4", "声誉:1"), (mb.yinlitxt.text, mb.csnumtxt.text, mb.lvtxt.text));
        // The bottom axis lists the labels in index order; the left axis is scaled to the largest
        // value, 300, in six steps of 50.
        Assert.Equal(("17", "11", "50", "300"), (mb.TongjiDown.GetChild(0).GetComponent<Text>().text, mb.TongjiDown.GetChild(6).GetComponent<Text>().text,
            mb.TongjiLeft.GetChild(1).GetComponent<Text>().text, mb.TongjiLeft.GetChild(6).GetComponent<Text>().text));
        var dc = LomList._instance.Diancos;
        Assert.Equal(7, dc.childCount);
        var line = dc.GetChild(0).GetComponent<LineRenderer>();
        // The first point sits at x -300, y 300 for the 300 entry; its line runs to the next
        // point, 100 to the right at y 0.
        Assert.Equal((new Vector3(-300, 300, -1), new Vector3(-200, 0, -1)), (line.GetPosition(0), line.GetPosition(1)));
        mb.dd.value = 1; um.rlllist[1] = 77;
        mb.Show();
        Assert.Equal(("人流量:77", "今日盈利:5", "今日售额:1"), (mb.renliutxt.text, mb.yinlitxt.text, mb.csnumtxt.text));
        // MianBanShow toggles: this call hides the panel and points; the next reopens it, and the
        // last point, at x 300, has a line with both ends on itself.
        um.MianBanShow();
        Assert.False(mb.gameObject.activeSelf);
        Assert.False(dc.gameObject.activeInHierarchy);
        um.MianBanShow();
        line = Array.Find(dc.GetComponentsInChildren<LineRenderer>(), l => l.transform.localPosition.x == 300);
        Assert.Equal((new Vector3(300, 0, -1), new Vector3(300, 0, -1)), (line.GetPosition(0), line.GetPosition(1)));
    }

    [Fact]
    public void J20_Tutorial()
    {
        NewGame(0);
        var nb = Newbieguide._instance;
        var hole = C<HoleImage>();
        Assert.Equal((nb.wenben[0], new Vector4(0, 0, 0, 0)), (nb.text.text, nb.mater.GetVector("_Origin")));
        var sm = hole.GetModifiedMaterial(hole.material);
        Assert.NotSame(hole.material, sm);
        Assert.Equal((int)UnityEngine.Rendering.CompareFunction.NotEqual, sm.GetInt("_StencilComp"));
        nb.ButtonUp();
        Assert.Equal((nb.wenben[1], new Vector4(-470, -220, 200, 100), 1), (nb.text.text, nb.mater.GetVector("_Origin"), nb.mater.GetInt("_MaskType")));
        // Each tuple is a panel's opening step, closing step and panel; the loop checks it is
        // shown at the first and hidden at the second.
        var panels = new[] { (2, 5, um.BoothSc), (6, 7, um.Bag), (8, 9, um.RenwuSc), (10, 11, um.RencaiSc), (12, 13, um.Chenhao) };
        for (int s = 2; s <= 13; s++)
        {
            nb.ButtonUp();
            EngineLoop.Run(1);
            Assert.Equal(nb.wenben[s], nb.text.text);
            foreach (var (o, c, p) in panels)
                if (s == o || s == c) Assert.True(p.activeSelf == (s == o), "step " + s);
        }
        nb.ButtonUp();
        Assert.Equal((false, -1), (nb.gameObject.activeSelf, nb.state));
        // Finishing grants title 1 for three days and wears it, which raises kladd from 10 to 100.
        Assert.Equal((3, 1, "风云人物(3天)", 100), (ch.chlist.Find(c => c.id == 1).time, ch.chstate, um.chenhaotxt.text, gm.kladd));
    }

    [Fact]
    public void J23_NetworkTime()
    {
        um.Difficulty_choose(0);
        var tm = C<TaskManager>();
        // Task 0 is given progress and a claim before the game starts, so the final check shows
        // the new date reset it.
        tm.tasklist[0].jindu = 4; tm.tasklist[0].lingqu = true;
        Assert.StartsWith("http://127.0.0.1:", C<NetworkTime>().url);
        string today = Today();
        gm.Star(0);
        var sw = Stopwatch.StartNew();
        // Waits up to 20 s of real time for the local date request; the date is taken before and
        // after so a day change during the wait still passes.
        while (gm.time_str == "" && sw.ElapsedMilliseconds < 20000) { Thread.Sleep(20); EngineLoop.Frame(); }
        Assert.Contains(gm.time_str, new[] { today, Today() });
        Assert.Equal(gm.time_str, tm.riqi);
        Assert.Equal((0, false, "出售10件日常用品 (0/10)  奖励$50"), (tm.tasklist[0].jindu, tm.tasklist[0].lingqu, tm.tasklist[0].txt.text));
    }

    // Today's date string as NetworkTime builds it from this machine's clock.
    static string Today()
    {
        // Adds the current Unix milliseconds to the epoch in local time, then formats the year
        // followed by two-digit month and day.
        var dt = new DateTime(1970, 1, 1).ToLocalTime().AddMilliseconds(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        return dt.Year + dt.ToString("MMdd");
    }
}
