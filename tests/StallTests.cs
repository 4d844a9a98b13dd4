/*
 * Exercises stall-side play on the Play base: stocking a booth, customers and passers-by, sales by
 * tap and by staff, travel, the bank, hiring, customer kinds, titles, ads, settings, sound, screen
 * fitting, daily tasks and messages. Stock fills booth 1 of district 0, Dem makes a single demand
 * card without a customer, Until and Arrive step frames until a condition holds, and Travel goes
 * through the map and vehicle pickers. Timing checks run EngineLoop just under and just over a
 * threshold, so each pair of Run calls brackets the moment a spawn, patience limit or timeout
 * fires.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StallTests : Play
{
    static MaijiaManager mm => C<MaijiaManager>();
    static YonrenScManager ym => YonrenScManager._in;
    /// <summary>
    /// A spot holds 0 when free, so this counts customers holding a spot in district 0.
    /// </summary>
    static int Busy => gm.poslist[0].pos.Count(p => p != 0);
    static float Price(int id) => ItemTxtinfo._instance.GetItemInfoById(id).shichang_money;

    // Booth 1 of district 0 holding two of each item 1..17 (no antiques wanted) at market price + over.
    static ItemMoney[] Stock(float over = 0)
    {
        // cells[i] holds item i + 1, which the tests index as cells[id - 1].
        gm.itemtypegailvlist1[6] = 0;
        var c = Enumerable.Range(1, 17).Select(i => new ItemMoney { itemid = i, money = Price(i) + over, num = 2, gudong = "" }).ToArray();
        gm.bm.boothlist[0].bc.Add(new BoothClass { Boothindex = c });
        return c;
    }
    static List<Dialog> Dialogs()
    {
        var c = LomList._instance.Dialogcos;
        // Pooled dialogs stay under Dialogcos while inactive, so only active children count.
        return Enumerable.Range(0, c.childCount).Select(i => c.GetChild(i).GetComponent<Dialog>()).Where(d => d.gameObject.activeSelf).ToList();
    }
    // Runs frames until the condition holds, at most 30 s.
    static void Until(System.Func<bool> c) { for (int f = 0; f < 1500 && !c(); f++) EngineLoop.Frame(); }
    // Runs until a customer stands at its spot showing its demand.
    static Dialog Arrive()
    {
        Until(() => Dialogs().Any(x => x.state == 1));
        return Dialogs().First(x => x.state == 1);
    }
    // A demand of customer kind 0 at district 0 for item id, as MaijiaCreat makes one.
    static Demand Dem(int id)
    {
        // The card comes from the pool, so a test can tap it without a customer having walked in.
        var go = LomList._instance.DemandPop();
        go.transform.SetParent(LomList._instance.Dialogcos, false);
        var d = go.GetComponent<Demand>();
        d.Initialize(id, 1, 0, 0);
        return d;
    }
    static Item Cell(int j) => gm.bm.booth_cos.GetComponentsInChildren<Item>().First(i => i.index == j);
    static void Staff(int district) =>
        ym.myyrlist.Add(new yritem { bmtype = district, state = 1, money = 100, nengli = Enumerable.Repeat(10, 7).ToList() });
    static List<YonrenItem> Rows() => ym.yrcos.GetComponentsInChildren<YonrenItem>().ToList();
    static void Travel(int to, int vehicle)
    {
        um.MapShow();
        C<MapItem>(to).Type();
        C<VehicleItem>(vehicle).Choose();
    }

    [Fact]
    public void J12_RunningAStall()
    {
        NewGame(0);
        var cells = Stock();
        // Experience one short of a level and a star chance above 100 make the first sale level
        // booth type 0 up and give a star.
        gm.ex = 9;
        var r = mm.rdlist[0]; r.ex = 9; r.stars_gl = 101; mm.rdlist[0] = r;
        gm.Boothup();
        Assert.Equal("结 束 摆 摊", gm.Boothbtntxt.text);
        Assert.Equal("摆摊中...", um.WenbenTxt.text);
        var d = Arrive();
        var dm = d.dmlist[0];
        int j = dm.id - 1;
        // The customer stands exactly on the spot matching its index and offers at least the
        // asking price.
        Assert.True(d.transform.position == gm.traposlist[d.index].position);
        Assert.InRange(dm.money, cells[j].money, 1000);
        float m0 = gm.money, s0 = gm.stars;
        // A tap pays price × 1.05 + 0.5, e.g. 21.5 for a cell priced 20; the second tap must add
        // nothing.
        dm.OnMouseDown();
        // A sold card sells nothing more while it flies away.
        dm.OnMouseDown();
        Assert.Equal(m0 + cells[j].money * 1.05f + 0.5f, gm.money, 3);
        Assert.StartsWith("1、你于" + um.hours + ":", DealXinxi._in.xinxi_txt.text);
        Assert.Contains("售卖<color=red>" + ItemTxtinfo._instance.GetItemInfoById(dm.id).itemname + "</color>  获得$", DealXinxi._in.xinxi_txt.text);
        // Count 2 drops to 1 with its label; the same sale brings the level-up message, one star
        // and a step on the task of the item's goods type.
        Assert.Equal(1, cells[j].num);
        Assert.Equal("1", Cell(j).moneytxt.text);
        Assert.Equal(2, mm.rdlist[0].lv);
        Assert.Equal(2, gm.lv[0]);
        Assert.Equal("摊铺等级提升！", Msg);
        Assert.Equal(s0 + 1, gm.stars);
        Assert.Equal(1, C<TaskManager>().tasklist[ItemTxtinfo._instance.GetItemInfoById(dm.id).itemtype - 1].jindu);
        // A sale at level 2 starts experience over, so ex reads 1.
        Dem(dm.id).OnMouseDown();
        Assert.Equal((2, 1f), (mm.rdlist[0].lv, mm.rdlist[0].ex));
        // Stopping the stall frees the spot within 0.6 s; the customer walks off, returns to the
        // dialog pool, and after 30 s no spot is taken.
        gm.Boothup();
        Assert.Equal("开 始 摆 摊", gm.Boothbtntxt.text);
        Assert.Equal("", um.WenbenTxt.text);
        EngineLoop.Run(0.6f);
        Assert.Equal(0, gm.poslist[0].pos[d.index]);
        Until(() => !d.gameObject.activeSelf);
        Assert.Contains(d.gameObject, LomList._instance.dialoglist);
        EngineLoop.Run(30);
        Assert.Equal(0, Busy);
    }

    [Fact]
    public void J12_StaffSellByThemselvesWithTheirSkill()
    {
        NewGame(0);
        var cells = Stock();
        // One district-0 staff member with skill 10 sells exactly one cell before the check,
        // paying 1.5 times its price, logged as deal 1.
        Staff(0);
        float m0 = gm.money;
        gm.Boothup();
        Until(() => cells.Any(c => c.num == 1));
        var sold = cells.Single(c => c.num == 1);
        Assert.Equal(m0 + sold.money * 1.5f, gm.money, 3);
        Assert.StartsWith("1、", DealXinxi._in.xinxi_txt.text);
    }

    [Fact]
    public void J12_NoBoothNoStall()
    {
        NewGame(0);
        // A new game owns no booth in district 0, so opening the stall is refused.
        gm.Boothup();
        Assert.Equal("请先在此地租赁或购买一个摊位", Msg);
        Assert.False(gm.BoothState[0]);
    }

    // One try every 60 / (foot traffic × district rate + bonus) s, at most 60 s; a served-able customer waits 20 s.
    [Fact]
    public void CustomerPaceAndPatience()
    {
        NewGame(0);
        Stock();
        gm.Boothup();
        // The first try comes at 3 s: customer flow is 20 (as the stats panel reads), and 60 / 20
        // = 3.
        EngineLoop.Run(2.9f);
        Assert.Equal(0, Busy);
        EngineLoop.Run(0.2f);
        Assert.Equal(1, Busy);
        gm.Boothup();
        Arrive();
        // A served-able customer left waiting keeps its spot through 19.5 s and has gone by 20.5
        // s.
        EngineLoop.Run(19.5f);
        Assert.Equal(1, Busy);
        EngineLoop.Run(1);
        Assert.Equal(0, Busy);
        // Zeroing the bonus and district rate makes the divisor 0, so the interval falls to the
        // 60-s cap: nobody at 59.5 s, one at 60.5 s.
        gm.kladd = 0; gm.kllist[0] = 0;
        gm.Boothup();
        EngineLoop.Run(59.5f);
        Assert.Equal(0, Busy);
        EngineLoop.Run(1);
        Assert.Equal(1, Busy);
    }

    // Goods dearer than the customer's budget neither bring customers nor get sold by staff; "all customers" brings them anyway.
    [Fact]
    public void BudgetCheckAndAllCustomers()
    {
        NewGame(0);
        var cells = Stock(1);
        // One coin over market price already fails Panduan, and staff leave that card unsold.
        Assert.False(gm.Panduan(1, 1, 0));
        Staff(0);
        Dem(1);
        EngineLoop.Run(1);
        Assert.Equal(2, cells[0].num);
        // At market price Panduan turns true and the staff sell one within 0.6 s.
        cells[0].money = Price(1);
        Assert.True(gm.Panduan(1, 1, 0));
        EngineLoop.Run(0.6f);
        Assert.Equal(1, cells[0].num);
        ym.myyrlist.Clear();
        cells[0].money = Price(1) + 1;
        // Without staff and over budget, two 3-s tries bring nobody; after the all-customers
        // toggle, one arrives by the next try.
        gm.Boothup();
        EngineLoop.Run(6.1f);
        Assert.Equal(0, Busy);
        gm.shtg.isOn = true;
        gm.Onshezhi(1);
        EngineLoop.Run(3.1f);
        Assert.Equal(1, Busy);
        Assert.Equal(2, Dialogs().Single().time_s);
    }

    [Fact]
    public void J13_PassersBy()
    {
        NewGame(0);
        var pool = LomList._instance.Guokelist;
        // Passers-by follow the same 3-s first try; the first one walks off, deactivates and is
        // back in the pool.
        EngineLoop.Run(2.9f);
        Assert.Equal(0, gm.guokecos.childCount);
        EngineLoop.Run(0.2f);
        var first = gm.guokecos.GetChild(0).gameObject;
        Assert.True(first.activeSelf);
        Until(() => !first.activeSelf);
        Assert.False(first.activeSelf);
        Assert.Contains(first, pool);
        // With no ticket the trip is paid; 16 s after reaching district 6 no passer-by is active
        // there.
        gm.chepiao = 0;
        Travel(6, 2);
        EngineLoop.Run(16);
        Assert.DoesNotContain(gm.guokecos.GetComponentsInChildren<Dialog>(), d => d.gameObject.activeSelf);
    }

    [Fact]
    public void J14_Travel()
    {
        NewGame(0);
        um.MapShow();
        Assert.True(um.Map.activeSelf);
        Assert.Equal("x1 飞机票", um.chepiaotxt.text);
        C<MapItem>(6).Type();
        var taxi = C<VehicleItem>(1);
        Assert.True(taxi.transform.parent.gameObject.activeSelf);
        Assert.Equal("180分", C<VehicleItem>(0).timetxt.text);
        Assert.Equal("108分", taxi.timetxt.text);
        Assert.Equal("$28", taxi.moneytxt.text);
        // No ticket, so the taxi's $28 comes straight off: 500 - 28 = 472.
        gm.chepiao = 0;
        // Leaving at 8:50, the clock keeps the minutes past each hour and 9:00's daylight still comes.
        um.minutes = 50; gm.guoke_times = 7;
        float t0 = um.hours * 60 + um.minutes;
        taxi.Choose();
        Assert.Equal(472, gm.money);
        Assert.True(um.LoadObj.activeSelf);
        EngineLoop.Frame();
        Assert.StartsWith("加载中", um.WenbenTxt.text);
        EngineLoop.Run(2.1f);
        // About 108 minutes pass, from 8:50 to roughly 10:38, and the 9:00 daylight sets
        // guoke_times to 3 as in J3; arrival opens the store and bag.
        Assert.InRange(um.hours * 60 + um.minutes - t0, 108, 112);
        Assert.Equal(3, gm.guoke_times);
        Assert.Equal("批发市场", gm.bm.posnameTxt.text);
        Assert.True(um.Store.activeSelf && um.Bag.activeSelf);
        Assert.False(um.Map.activeSelf || um.LoadObj.activeSelf);
        Assert.Equal("", um.WenbenTxt.text);
    }

    [Fact]
    public void J14_UnlockTicketFareAndArrival()
    {
        NewGame(0);
        Stock();
        gm.Boothup();
        // A walker is on screen when the trip starts, so the check after arrival shows travel
        // hides it.
        EngineLoop.Run(3.1f);
        var walker = Dialogs().Single();
        Assert.True(walker.GetComponent<SpriteRenderer>().enabled);
        // The bike, vehicle 3, is locked: accepting the prompt pays 200 and unlocks it.
        Travel(7, 3);
        Assert.Equal("是否解锁自行车，这将花费$200", ChooseManager._instance.content.text);
        ChooseManager._instance.Choose(true);
        Assert.Equal(300, gm.money);
        Assert.True(gm.vehicle[3]);
        Assert.False(C<VehicleItem>(3).suo.activeSelf);
        // Choosing it with a ticket in hand offers the ticket; using it costs no money and takes 1
        // to 5 game minutes.
        C<VehicleItem>(3).Choose();
        Assert.Equal("是否使用1秒速到飞机票?", ChooseManager._instance.content.text);
        float t0 = um.hours * 60 + um.minutes;
        ChooseManager._instance.Choose(true);
        Assert.Equal(0, gm.chepiao);
        Assert.Equal(300, gm.money);
        EngineLoop.Run(2.1f);
        Assert.InRange(um.hours * 60 + um.minutes - t0, 1, 5);
        Assert.Equal("银行", gm.bm.posnameTxt.text);
        Assert.True(um.Yinhangobj.activeSelf);
        Assert.False(walker.GetComponent<SpriteRenderer>().enabled);
        // With 1 coin the fare to district 0 is refused, with no loading screen.
        gm.money = 1;
        Travel(0, 0);
        Assert.Equal("车费不足~", Msg);
        Assert.False(um.LoadObj.activeSelf);
    }

    [Fact]
    public void J15_Bank()
    {
        NewGame(0);
        var yh = um.Yinhangobj.GetComponent<Yinhang>();
        um.Yinhangobj.SetActive(true);
        Assert.Equal("目前最高可贷款 $1000", yh.qkmoneyMaxTxt.text);
        Assert.Equal("利息:5%(每月交付)", yh.qkaddTxt.text);
        // A request above the 1000 limit shows the warning and lends nothing; 600 lends, taking
        // money from 500 to 1100.
        yh.infdTxt.text = "1200";
        yh.Show();
        Assert.True(yh.xinxi.activeSelf);
        yh.Btn();
        Assert.Equal(0, yh.qkmoney);
        yh.infdTxt.text = "600";
        yh.Show();
        Assert.False(yh.xinxi.activeSelf);
        yh.Btn();
        Assert.Equal("当前欠款: $600", yh.qkmoneyTxt.text);
        Assert.Equal(1100, gm.money);
        // Huankuan pays 5% of 600, 30, leaving 1070.
        yh.Huankuan();
        Assert.Equal(1070, gm.money);
        // Another 100 is lent; non-numeric input lends nothing, so debt is 700.
        yh.infdTxt.text = "100"; yh.Show(); yh.Btn();
        yh.infdTxt.text = "abc"; yh.Show(); yh.Btn();
        Assert.Equal(700, yh.qkmoney);
        // 300 more brings debt to 1000 and money to 1470; the month change charges 5% of 1000,
        // leaving 1420, and raises xinyonLv to 2.
        yh.infdTxt.text = "300";
        yh.Show();
        yh.Btn();
        um.day = 31;
        EngineLoop.Frame();
        Assert.Equal(2, um.month);
        Assert.Equal(1420, gm.money);
        Assert.Equal(2, yh.xinyonLv);
    }

    // Interest not paid: 5% penalty and a lower credit level; penalty not paid either: bankrupt.
    [Fact]
    public void BankDefaultAndBankruptcy()
    {
        NewGame(0);
        var yh = um.Yinhangobj.GetComponent<Yinhang>();
        // Interest of 10% on 1000 is 100, more than the 60 held, so the 50 penalty is taken
        // instead, leaving 10, and xinyonLv drops to 0.
        yh.qkmoney = 1000; yh.qkadd = 0.1f; gm.money = 60;
        um.day = 31;
        EngineLoop.Frame();
        Assert.Equal(10, gm.money);
        Assert.Equal(0, yh.xinyonLv);
        Assert.Equal("资金不足以还款,之后每日需付额外支付违约金$50", Msg);
        // Level 0 is the lowest: a second default keeps it.
        gm.money = 60; um.day = 31;
        EngineLoop.Frame();
        Assert.Equal(0, yh.xinyonLv);
        // The month changes in the Sleep after day 30's settlement: bankrupt there, unsaved, then the title.
        yh.yh_ex = 1000; um.day = 30; um.hours = 21; um.minutes = 59.99f;
        EngineLoop.Frame();
        var mj = C<Meirijiesuan>();
        mj.Sleep();
        Assert.Equal(0, gm.money);
        Assert.StartsWith("由于你无法偿还银行违约金", Msg);
        Assert.True(um.Jiesuan.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(("破产！", "确定"), (mj.pochantxt.text, mj.btntxt.text));
        Assert.False(SaveGame._instance.CundangNum(0));
        mj.Sleep();
        Assert.True(um.kaishijiemian.activeSelf);
    }

    [Fact]
    public void J16_Staff()
    {
        NewGame(0);
        um.RencaiScShow(true);
        EngineLoop.Frame();
        Assert.InRange(ym.yrlist.Count, 1, 30);
        // Dropdown 0 shows wages up to 100; dropdown 1 shows above 100 up to 300.
        Assert.Equal(ym.yrlist.Count(y => y.money <= 100), Rows().Count);
        ym.dd.value = 1;
        ym.Show();
        Assert.Equal(ym.yrlist.Count(y => y.money > 100 && y.money <= 300), Rows().Count);
        // No one is hired yet, so the hired list shows no rows; the second Show_btn returns to the
        // market.
        ym.Show_btn();
        Assert.Equal("人才市场", ym.myguyontxt.text);
        Assert.Empty(Rows());
        ym.Show_btn();
        var row = Rows().MinBy(r => r.index);
        float wage = row.money;
        int n = ym.yrlist.Count;
        // Hiring is Choose, OnGuyon, then confirming the district picker; the wage is paid at once
        // and the person moves from yrlist to myyrlist on district 0, showing the marker.
        row.Choose();
        Assert.Equal("雇佣", ym.guyontxt.text);
        ym.OnGuyon();
        Assert.True(ym.diaopai.activeSelf);
        C<Diaopai>().BtnDown();
        Assert.Equal(500 - wage, gm.money);
        Assert.Equal(n - 1, ym.yrlist.Count);
        Assert.Equal(0, ym.myyrlist.Single().bmtype);
        Assert.True(ym.guyuan.activeSelf);
        Assert.False(ym.diaopai.activeSelf);
        // After a hire or a fire the rows are rebuilt: a later row hires the one it shows.
        row = Rows().MaxBy(r => r.index);
        float w2 = row.money;
        var sk = row.nenglilist;
        // Money equal to the second wage hires down to exactly 0; the hired entry keeps the row's
        // wage and skills.
        gm.money = w2;
        row.Choose();
        ym.OnGuyon();
        C<Diaopai>().BtnDown();
        Assert.Equal(0, gm.money);
        Assert.Equal((w2, sk), (ym.myyrlist[1].money, ym.myyrlist[1].nengli));
        ym.Show_btn();
        Rows().MinBy(r => r.index).Choose();
        Assert.Equal("解雇", ym.guyontxt.text);
        // Firing is Choose and OnGuyon on the hired list; after one frame the last hire goes the
        // same way and the marker hides.
        ym.OnGuyon();
        EngineLoop.Frame();
        Rows().Single().Choose();
        ym.OnGuyon();
        Assert.Empty(ym.myyrlist);
        Assert.False(ym.guyuan.activeSelf);
    }

    // Wage bands ≤100, 100-300, 300-500, 500-800, ≥1000; short of the wage; moving a hired member costs nothing.
    [Fact]
    public void StaffWageBandsAndTransfer()
    {
        NewGame(0);
        foreach (var w in new float[] { 100, 101, 300, 301, 800, 900, 1000 })
            ym.yrlist.Add(new yritem { bmtype = -1, money = w, nengli = new List<int> { 1, 0, 0, 0, 0, 0, 0 } });
        um.RencaiScShow(true);
        EngineLoop.Frame();
        var counts = Enumerable.Range(0, 5).Select(b => { ym.dd.value = b; ym.Show(); return Rows().Count; });
        Assert.Equal(new[] { 1, 2, 1, 1, 2 }, counts.ToArray());
        ym.dd.value = 4;
        ym.Show();
        // Band 4's first row costs more than the 500 held, so confirming fails and hires no one.
        Rows()[0].Choose();
        ym.OnGuyon();
        C<Diaopai>().BtnDown();
        Assert.Equal("金币不足，无法雇佣", Msg);
        Assert.Empty(ym.myyrlist);
        // The 100 wage is hired, leaving 400; moving that person to district 1 via OnDiaopai is
        // free and, outside district 0, hides the marker.
        ym.dd.value = 0;
        ym.Show();
        Rows()[0].Choose();
        ym.OnGuyon();
        C<Diaopai>().BtnDown();
        ym.Show_btn();
        Rows()[0].Choose();
        ym.OnDiaopai();
        C<Diaopai>().dd.value = 1;
        C<Diaopai>().BtnDown();
        Assert.Equal(1, ym.myyrlist.Single().bmtype);
        Assert.Equal("已雇佣\n菜市场", Rows()[0].stateTxt.text);
        Assert.Equal(400, gm.money);
        Assert.Equal(6, ym.yrlist.Count);
        Assert.False(ym.guyuan.activeSelf);
    }

    [Fact]
    public void J17_CustomerKinds()
    {
        NewGame(0);
        um.RenwuScShow(true);
        var ads = C<RenwuDate>(2);
        // Kind 2 unlocks after three ad views; each counts one down and the third sets its weight
        // to 10 and removes the lock.
        Assert.Equal("3次解锁", ads.txt_money.text);
        Assert.True(ads.suo.activeSelf);
        C<RenwuDate>(0).Choose();
        Assert.True(um.RenwuXinxi.activeSelf);
        Assert.Equal("移动速度:2", C<Renwuxinxi>().txt_speed.text);
        Assert.Equal("蓝星爆率:5", C<Renwuxinxi>().txt_stars.text);
        ads.BtnDown_Money();
        Assert.Equal("2次解锁", ads.txt_money.text);
        ads.BtnDown_Money();
        ads.BtnDown_Money();
        Assert.Equal(10, mm.rwgllist[2].num);
        Assert.False(ads.suo.activeSelf);
    }

    // Stars, then money, when short and when enough.
    [Fact]
    public void UnlockByStarsOrMoney()
    {
        NewGame(0);
        um.RenwuScShow(true);
        var card = C<RenwuDate>(1);
        // Kind 1 first asks for 20 stars: with fewer the message shows, with 25 it takes 20 and
        // sets the weight to 10.
        card.BtnDown_Money();
        Assert.Equal("蓝星不足！！", Msg);
        gm.stars = 25;
        card.BtnDown_Money();
        Assert.Equal(5, gm.stars);
        Assert.Equal(10, mm.rwgllist[1].num);
        // Zeroing the star cost and the weight relocks it with a money price: 2000 of 2500 is
        // taken.
        var r = mm.rdlist[1]; r.stars_num = 0; mm.rdlist[1] = r;
        var g = mm.rwgllist[1]; g.num = 0; mm.rwgllist[1] = g;
        card.BtnDown_Money();
        Assert.Equal("金币不足！！", Msg);
        gm.money = 2500;
        card.BtnDown_Money();
        Assert.Equal(500, gm.money);
        Assert.Equal(10, mm.rwgllist[1].num);
    }

    [Fact]
    public void J18_Titles()
    {
        NewGame(0);
        var ch = ChenhaoManager._in;
        int k0 = gm.kladd, g0 = gm.itemtypegailvlist1[0];
        um.ChenhaoShow(true);
        ch.Chenhaoadd(1, 1);
        ch.Chenhaoadd(2, 1);
        Assert.Equal(new[] { "小有名气", "风云人物(1天)", "过日子专家(1天)" }, ch.chdd.options.Select(o => o.text));
        // Title 1 adds 90 to kladd; switching to title 2 undoes that and applies -10 on kladd and
        // +30 on item weight 0.
        ch.chdd.value = 1;
        ch.ChenhaoShow(-1);
        Assert.Equal(k0 + 90, gm.kladd);
        Assert.Equal("风云人物(1天)", um.chenhaotxt.text);
        ch.chdd.value = 2;
        ch.ChenhaoShow2(-1);
        Assert.Equal(k0 - 10, gm.kladd);
        Assert.Equal(g0 + 30, gm.itemtypegailvlist1[0]);
        Assert.Equal("过日子专家(1天)", um.chenhaotxt.text);
        // Both one-day titles expire at midnight and title 0 is worn again, with every bonus back
        // at its start value.
        um.hours = 23; um.minutes = 59.9f;
        EngineLoop.Frame();
        Assert.Equal(0, ch.chlist.Single().id);
        Assert.Equal("小有名气", um.chenhaotxt.text);
        Assert.Equal(k0, gm.kladd);
        Assert.Equal(g0, gm.itemtypegailvlist1[0]);
        // The dropdown is rebuilt and its value follows the worn title.
        Assert.Equal(("小有名气", 1, 0, "小有名气"), (ch.chdd.options[0].text, ch.chdd.options.Count, ch.chdd.value, ch.chdd.captionText.text));
        // Title 1 for three days and title 2 for one: after midnight only title 2 is gone and
        // title 1 stays worn at index 1 with 2 days.
        ch.Chenhaoadd(1, 3);
        ch.ChenhaoShow(1);
        Assert.Equal((1, "风云人物(3天)"), (ch.chdd.value, ch.chdd.captionText.text));
        ch.Chenhaoadd(2, 1);
        um.hours = 23; um.minutes = 59.9f;
        EngineLoop.Frame();
        Assert.Equal(new[] { "小有名气", "风云人物(2天)" }, ch.chdd.options.Select(o => o.text));
        Assert.Equal((1, 1, "风云人物(2天)", k0 + 90), (ch.chstate, ch.chdd.value, um.chenhaotxt.text, gm.kladd));
        // Taking off the worn title goes back to title 0; taking off the only title empties the dropdown.
        ch.Chenhaoadd(1, 2, false);
        Assert.Equal((0, k0), (ch.chstate, gm.kladd));
        ch.Chenhaoadd(0, -1, false);
        Assert.Equal((0, ""), (ch.chdd.options.Count, ch.chdd.captionText.text));
    }

    [Fact]
    public void J22_Ads()
    {
        NewGame(0);
        var ad = C<UnityAdsHelper>();
        // An ad used on kind 2's card leaves ads_num at 2 and shows the thanks message.
        ad.ChayeShow();
        Assert.Equal("感谢观看！您的观看就是对作者最大的支持！作者在此谢过！", Msg);
        um.RenwuScShow(true);
        C<RenwuDate>(2).BtnDown_Money();
        Assert.Equal(2, mm.rdlist[2].ads_num);
        Assert.Equal("感谢观看！您的观看就是对作者最大的支持！作者在此谢过！", Msg);
        // Claiming a finished task pays 50, to 550, and marks it claimed.
        var task = C<TaskItem>();
        task.jindu = task.num;
        task.BtnDown();
        Assert.Equal(550, gm.money);
        Assert.True(task.lingqu);
        var sz = C<Shezhi>();
        // Shezhi's ad raises the speed cap to 2.5 and sets timeScale 1.5; a later ad and the
        // banner change neither cap nor money.
        sz.BtnDown();
        Assert.Equal(2.5f, sz.gsmax);
        Assert.Equal(1.5f, Time.timeScale);
        ad.ChayeShow();
        Assert.Equal(2.5f, sz.gsmax);
        C<UnityAdsHelper>().BannerShow(true);
        EngineLoop.Run(3);
        Assert.Equal(550, gm.money);
    }

    [Fact]
    public void J24_Settings()
    {
        NewGame(0);
        um.ShezhiShow(true);
        Assert.True(um.Shezhimianban.activeSelf);
        gm.shtg.isOn = true;
        gm.Onshezhi(1);
        Assert.True(gm.quanbu);
        gm.smtg.isOn = true;
        gm.Onshezhi(2);
        Assert.True(gm.shoumai);
        var sz = C<Shezhi>();
        // GsUp steps speed by 0.5; without the ad it stops at 2.
        sz.GsUp();
        Assert.Equal("游戏速度 x1.5", sz.gstxt.text);
        sz.GsUp();
        sz.GsUp();
        Assert.Equal(2, Time.timeScale);
        Assert.Equal("游戏速度 x2", sz.gstxt.text);
    }

    [Fact]
    public void J25_Sound()
    {
        NewGame(0);
        var au = SoundManager._in.au;
        Stock();
        // A district pick plays the click, a sale the sale sound, the coin sound once the coin
        // lands about 1 s later, and a message its own.
        C<MapItem>(1).Type();
        Assert.Equal("点击", au.clip.name);
        Dem(1).OnMouseDown();
        Assert.Equal("出售", au.clip.name);
        EngineLoop.Run(1.1f);
        Assert.Equal("金币", au.clip.name);
        Xinxi_ui._instance.TextShow("x");
        Assert.Equal("消息", au.clip.name);
    }

    [Fact]
    public void J26_ScreenFit()
    {
        // At 1920×1080 the camera size is 5; the taller 540×1080 reload gives 6.4, and finally
        // restores the default for later tests.
        Assert.Equal(5, Camera.main.orthographicSize);
        try
        {
            Screen.SetResolution(540, 1080, false);
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            EngineLoop.Frame();
            Assert.Equal(6.4f, Camera.main.orthographicSize, 3);
        }
        finally { Screen.SetResolution(1920, 1080, false); }
        um.MapShow();
        Assert.Equal(0.05f, C<DoAlphaTest>().GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold);
    }

    // Issue 7.4: a demand with no item clears its sprite and still enables and ends its coin flight.
    [Fact]
    public void DemandWithNoItem()
    {
        NewGame(0);
        // Item id 0 has no sprite; toggling the card runs its enable path, and OnMoveEnd then
        // turns the renderer off.
        var d = Dem(0);
        Assert.Null(d.sp.sprite);
        d.gameObject.SetActive(false);
        d.gameObject.SetActive(true);
        d.OnMoveEnd();
        Assert.False(d.sp.enabled);
    }

    // A sale counts for its goods type only, up to the task's number; a reward pays once; only a new date resets.
    [Fact]
    public void DailyTasks()
    {
        var tm = C<TaskManager>();
        var t = tm.tasklist[0];
        // taskxiechen(1) counts goods type 1, task 0, leaving task 1 at 0.
        tm.Chongzhi("2024101");
        tm.taskxiechen(1);
        Assert.Equal(1, t.jindu);
        Assert.Equal(0, tm.tasklist[1].jindu);
        Assert.Equal("出售10件日常用品 (1/10)  奖励$50", t.txt.text);
        // Claiming at 1 of 10 pays nothing; at 10 progress stays capped and 50 is paid once, to
        // 550.
        t.Choss();
        Assert.Equal(500, gm.money);
        t.jindu = 10;
        tm.taskxiechen(1);
        Assert.Equal(10, t.jindu);
        t.Choss();
        t.Choss();
        Assert.Equal(550, gm.money);
        tm.Chongzhi("2024101");
        Assert.True(t.lingqu);
        tm.Chongzhi("2024102");
        Assert.Equal(0, t.jindu);
        Assert.False(t.lingqu);
    }

    // Issue 2: the message goes after 3 s of game time, and not while the game is paused.
    [Fact]
    public void MessageHidesAfterThreeGameSeconds()
    {
        Xinxi_ui._instance.TextShow("x");
        EngineLoop.Run(2.5f);
        // 2.5 s shown, then 5 s at timeScale 0 add nothing, and 0.6 s more passes the 3-s limit.
        Time.timeScale = 0;
        EngineLoop.Run(5);
        Assert.True(Xinxi_ui._instance.gameObject.activeSelf);
        Time.timeScale = 1;
        EngineLoop.Run(0.6f);
        Assert.False(Xinxi_ui._instance.gameObject.activeSelf);
    }
}
