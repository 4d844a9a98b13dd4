/*
 * xUnit tests that play the trade screens the way a player would: renting, buying, leasing out and
 * selling booths; wholesale buying and selling back at the store; stocking booths from the bag;
 * and the bag itself. The static helpers at the top wrap each UI action into one call, so a test
 * reads as a sequence of player steps. After each step the tests check both the model lists and
 * the texts shown. Money traces start from 500, and most start from NewGame(0).
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class TradeTests : Play
{
    /// <summary>
    /// These are expression-bodied properties, so each access looks the object up again and never
    /// holds an old instance.
    /// </summary>
    static BoothShichang bs => C<BoothShichang>();
    static BoothManager bm => C<BoothManager>();
    static BagManager bg => C<BagManager>();
    static StoreManager st => C<StoreManager>();
    /// <summary>
    /// As the tests read gp.buy: 0 buys from the store, 1 sells to the store, 2 stocks a booth from
    /// the bag, and 3 takes goods off a booth.
    /// </summary>
    static Goumai_Panel gp => Goumai_Panel._instance;
    /// <summary>
    /// Card indexes every child of boothitemcos, hidden ones included. Kids counts only active
    /// children.
    /// </summary>
    static BoothItem Card(int i) => bs.boothitemcos.GetChild(i).GetComponent<BoothItem>();
    /// <summary>
    /// Pooled cells that a view hides stay under the same parent, so counts such as the 5 market
    /// cards rely on this filter.
    /// </summary>
    static Transform[] Kids(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf).ToArray();
    static Item[] Cells(Transform t) => Kids(t).Select(c => c.GetComponent<Item>()).ToArray();
    /// <summary>
    /// First throws when no active store cell holds that id, so an unlisted item fails the test at
    /// once.
    /// </summary>
    static Item StoreCell(int id) => Cells(st.store_cos).First(c => c.id == id);
    /// <summary>
    /// bc holds the booths of the district that bm.type selects. Booth() is the first one, the one
    /// the stocking tests fill.
    /// </summary>
    static BoothClass Booth(int n = 0) => bm.boothlist[bm.type].bc[n];

    // The market (true) or my booths (false): its button toggles whichever view is open.
    static void View(bool market) { bs.BoothitemCreat(market); if (bs.Type != market) bs.BoothitemCreat(market); }
    /// <summary>
    /// Renting charges the card's daily rent at once. Card 0 of district 0 costs 10, so two rents
    /// take 500 to 480.
    /// </summary>
    static void Rent(int card) { View(true); Card(card).Choose(); bs.Zuling(); }
    // By map with the plane ticket (a one-minute trip).
    static void Travel(int d)
    {
        // Setting chepiao to 1 allows the plane trip. Running the engine 2.5 seconds lets the trip
        // end before the next step.
        gm.chepiao = 1; um.MapShow(); C<MapItem>(d).Type(); C<VehicleItem>(2).Choose();
        C<ChooseManager>().Choose(true); EngineLoop.Run(2.5f);
    }
    static void Bag(params (int id, int n, string g)[] s)
    {
        // Writes slots from index 0 and leaves later slots as they were, then rebuilds the bag
        // cells. g is the grade string added to the item name, as in (完美).
        for (int i = 0; i < s.Length; i++) bg.baglist[i] = new BagClass { id = s[i].id, num = s[i].n, gudong = s[i].g };
        bg.BoothCreat();
    }
    // Drags an item over a panel (its pointer-enter) and drops it there.
    static void Drag(Item it, Action enter) { it.OnBeginDrag(); enter(); it.OnEndDrag(); }
    /// <summary>
    /// Num re-reads the text and sets Tishitxt and status. An entry it refuses leaves status false,
    /// and BuySell then does nothing.
    /// </summary>
    static void Qty(string n) { gp.inputfield.text = n; gp.Num(); }
    /// <summary>
    /// bagcell counts active bag cells, not baglist slots.
    /// </summary>
    static void Stock(int bagcell, string n) { Drag(Cells(bg.bag_cos)[bagcell], bm.OnPointerEnter); Qty(n); gp.BuySell(); }
    /// <summary>
    /// A multi-cell item shows its id in its first cell and the negated id in each extra cell, as
    /// 7, -7. An empty cell shows 0.
    /// </summary>
    static int[] Ids(Transform t) => Cells(t).Select(c => c.id).ToArray();

    [Fact]
    public void J6_BoothMarket()
    {
        // Money runs 500, then 490 and 480 after two rents of 10, then 180 after a buy for 300,
        // then back to 480 when the bought booth is sold.
        NewGame(0);
        um.hours = 7;
        um.BothScShow(true);
        EngineLoop.Run(2);
        Assert.True(um.BoothSc.activeSelf);
        View(true);
        Assert.Equal("摊位市场", bs.typetxt.text);
        Assert.Equal(5, Kids(bs.boothitemcos).Length);
        Assert.Equal("每日租金: $10", Card(0).zumoneyTxt.text);
        // With no card chosen, Zuling only shows a message.
        bs.Zuling();
        Assert.Equal("请选择一个摊位", Msg);
        Card(0).Choose();
        Assert.True(Card(0).chooseimg.activeSelf);
        // This rents card 0 once and Rent(0) rents it again, so my booths show two entries.
        bs.Zuling();
        Rent(0);
        Assert.Equal("480", gm.moneytxt.text);
        View(false);
        Assert.Equal("我的摊位", bs.typetxt.text);
        // State texts map to Myboothlist states as the later asserts show: 已租赁 is 1, 已购买 is 2, 已出租
        // is 3.
        Assert.Equal("已租赁", Card(1).stateTxt.text);
        Card(1).Choose();
        Assert.Equal("取消租赁", bs.zutxt.text);
        bs.Zuling();
        Assert.False(Card(1).gameObject.activeSelf);
        Assert.Single(bs.Myboothlist);
        Card(0).Choose();
        // Buy on a rented booth in my view buys it: 480 − 300 = 180.
        bs.Buy();
        Assert.Equal(180, gm.money);
        View(false);
        Assert.Equal("已购买", Card(0).stateTxt.text);
        Card(0).Choose();
        // Leasing out removes the booth from bm.boothlist[0].bc, and the next Zuling recalls it
        // and puts it back.
        bs.Zuling();
        Assert.Equal("已出租", Card(0).stateTxt.text);
        Assert.Empty(bm.boothlist[0].bc);
        Card(0).Choose();
        bs.Zuling();
        Assert.Equal("已购买", Card(0).stateTxt.text);
        Assert.Single(bm.boothlist[0].bc);
        Card(0).Choose();
        // Buy on a bought booth sells it back for 300, so the entry and its card go away.
        bs.Buy();
        Assert.Equal("480", gm.moneytxt.text);
        Assert.Empty(bs.Myboothlist);
        Assert.False(Card(0).gameObject.activeSelf);
        // A bought 住宅区 booth stays as it is while the rented 菜市场 booth is bought, leased out, recalled.
        gm.money = 3000;
        // Card 2 of district 0 is bought before the trip, so it must stay state 2 through
        // everything below.
        View(true); Card(2).Choose(); bs.Buy();
        Travel(1);
        // Leasing out is refused from hour 8 on (see J6_BoothMessages), so the clock is set to 7
        // after the trip.
        um.hours = 7;
        Rent(0);
        var home = new Boothstate { id = 3, state = 2, type = 0 };
        View(false); Card(0).Choose(); bs.Buy();
        Assert.Equal(new[] { home, new Boothstate { id = 1, state = 2, type = 1 } }, bs.Myboothlist);
        // The first pass leases out (state 3) and the second recalls (state 2). The district-0
        // entry is unchanged both times.
        foreach (int st in new[] { 3, 2 })
        {
            View(false); Card(0).Choose(); bs.Zuling();
            Assert.Equal(new[] { home, new Boothstate { id = 1, state = st, type = 1 } }, bs.Myboothlist);
        }
        // The market button pressed on the open market lists my booths of this district only.
        View(true); bs.BoothitemCreat(true);
        Assert.Equal("我的摊位", bs.typetxt.text);
        Assert.Equal(new[] { 1 }, Kids(bs.boothitemcos).Select(c => c.GetComponent<BoothItem>().boothid));
        // Cards show prices times beishu, and the shown price is what buying and renting charge.
        gm.beishu = 2; gm.money = 5000;
        View(true); Card(3).Choose();
        float buy = Card(3).buymoney, rent = Card(4).zumoney;
        bs.Buy();
        Card(4).Choose(); bs.Zuling();
        // The buy price must be twice the table price for district 1's card 3, and the money drop
        // must equal buy plus rent.
        Assert.Equal((2 * bs.bimlist[1].buymoney[3], 5000 - buy - rent), (buy, gm.money));
    }

    [Fact]
    public void J6_BoothMessages()
    {
        NewGame(0);
        gm.money = 5;
        // 5 is below the rent of 10.
        Rent(0);
        Assert.Equal("金币不足,无法进行租赁", Msg);
        bs.Buy();
        Assert.Equal("请选择一个摊位", Msg);
        Card(0).Choose();
        bs.Buy();
        Assert.Equal("金币不足,无法进行购买", Msg);
        gm.money = 100;
        Rent(0);
        View(false);
        Card(0).Choose();
        // 90 is left after the rent, below the 300 buy price, so the state stays 1.
        bs.Buy();
        Assert.Equal("金币不足,无法进行购买", Msg);
        Assert.Equal(90, gm.money);
        Assert.Equal(1, bs.Myboothlist[0].state);
        // A goods entry on the booth makes cancelling the rent refuse until the booth is cleared.
        Booth(0).Boothindex[0] = new ItemMoney { itemid = 1, num = 1 };
        Card(0).Choose();
        bs.Zuling();
        Assert.Equal("请先将该摊位上的商品下架", Msg);
        gm.money = 1000;
        Card(0).Choose();
        // 1000 − 300 = 700. Once the booth is bought, the buy button text turns to 出售.
        bs.Buy();
        Assert.Equal(700, gm.money);
        Assert.Equal("已购买", Card(0).stateTxt.text);
        Assert.Equal("出售", bs.buytxt.text);
        View(false);
        Card(0).Choose();
        // The hour is never set to 7 in this test, so leasing out is refused and the state stays
        // 2.
        bs.Zuling();
        Assert.Equal("请在早上8点前进行出租", Msg);
        Assert.Equal(2, bs.Myboothlist[0].state);
    }

    // At most 8 active booths a district: renting is refused before the rent is charged.
    [Fact]
    public void J6_BoothLimitOf8()
    {
        NewGame(0);
        // Eight rents of 10 each: 500 − 80 = 420.
        for (int i = 0; i < 8; i++) Rent(0);
        Assert.Equal(420, gm.money);
        Card(0).Choose();
        // A ninth rent is refused before charging, so money stays 420.
        bs.Zuling();
        Assert.Equal("该地区的可出摊数已达到上限，无法继续租赁", Msg);
        Assert.Equal(420, gm.money);
        Card(0).Choose();
        // Buying at the limit still charges 300 (420 to 120), but the booth is leased out at once,
        // so there are still 8 booth buttons.
        bs.Buy();
        Assert.Equal("该地区的可出摊数已达到上限，该摊位自动出租", Msg);
        Assert.Equal(120, gm.money);
        Assert.Equal(8, Kids(bm.boothbtn_cos).Length);
        um.hours = 7;
        View(false);
        // Card(8) is that ninth booth. Recalling it would make nine active booths, so it stays in
        // state 3.
        Card(8).Choose();
        Assert.Equal("取消出租", bs.zutxt.text);
        bs.Zuling();
        Assert.Equal("该地区的可出摊数已达到上限，请先清出空位", Msg);
        Assert.Equal(3, bs.Myboothlist[8].state);
    }

    [Fact]
    public void J7_BoothView()
    {
        NewGame(0);
        Rent(0);
        Rent(1);
        um.Boothshow(true);
        EngineLoop.Run(2);
        Assert.Equal(-500, um.Booth.transform.position.x);
        Assert.False(um.BoothSc.activeSelf);
        var btns = Kids(bm.boothbtn_cos);
        Assert.Equal(new[] { "1", "2" }, btns.Select(b => b.GetChild(0).GetComponent<UnityEngine.UI.Text>().text));
        // The button is selected on EventSystem first, and Booth_zhihuan is called afterwards.
        EventSystem.current.SetSelectedGameObject(btns[1].gameObject);
        bm.Booth_zhihuan();
        Assert.Equal(12, Cells(bm.booth_cos).Length);
        bm.Boothweizhi();
        Assert.Equal(420, gm.money);
        Assert.Equal("摊  前  位  置   6 $100", bm.txt_kenum.text);
        // Back on booth 1, the pooled cells of booth 2 left hidden in booth_cos take nothing.
        Bag((1, 200, ""), (3, 1, ""));
        EventSystem.current.SetSelectedGameObject(Kids(bm.boothbtn_cos)[0].gameObject);
        bm.Booth_zhihuan();
        // 200 units meet six cells of 30 each: 180 go on the booth and 20 stay in the bag.
        Stock(0, "200");
        Assert.Equal(new[] { 30, 30, 30, 30, 30, 30 }, Booth().Boothindex.Select(m => m.num));
        Assert.Equal(20, bg.baglist[0].num);
        // A district whose only booth is booth 1 shows it after booth 2 was open elsewhere.
        EventSystem.current.SetSelectedGameObject(Kids(bm.boothbtn_cos)[1].gameObject);
        bm.Booth_zhihuan();
        Travel(1);
        Rent(0);
        // District 1's booth starts empty. One touch then puts one unit each of items 1 and 3 into
        // the first cells.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, Ids(bm.booth_cos));
        gm.YijianShangjia();
        Assert.Equal(new[] { 1, 3, 0, 0, 0, 0 }, Ids(bm.booth_cos));
    }

    // Spots 5..14 cost 50 per spot past 4 in money, 15..20 cost 5 per spot past 14 in stars, then Max.
    [Fact]
    public void J7_CustomerSpotPrices()
    {
        NewGame(0);
        um.Boothshow(true);
        Assert.Equal("摊  前  位  置   5 $50", bm.txt_kenum.text);
        // pos.Count is the number in the label. The next spot costs 50 × (Count − 4) money up to
        // Count 14, then 5 × (Count − 14) stars up to 20.
        var pos = gm.poslist[0].pos;
        while (pos.Count < 14) pos.Add(0);
        // Count 14 asks 50 × 10 = 500, and 499 is one short, so Count stays 14.
        gm.money = 499;
        bm.Boothweizhi();
        Assert.Equal(14, pos.Count);
        gm.money = 500;
        bm.Boothweizhi();
        Assert.Equal("摊  前  位  置   15 ☆5", bm.txt_kenum.text);
        Assert.Equal(0, gm.money);
        // The stars go from 10 to 5.
        bm.Boothweizhi();
        Assert.Equal(5, gm.stars);
        Assert.Equal("摊  前  位  置   16 ☆10", bm.txt_kenum.text);
        // Count 16 asks 10 stars but only 5 remain, so the spot is refused.
        bm.Boothweizhi();
        Assert.Equal(16, pos.Count);
        while (pos.Count < 20) pos.Add(0);
        // Count 20 asks 5 × 6 = 30 stars, exactly the amount set, which leaves 0.
        gm.stars = 30;
        bm.Boothweizhi();
        Assert.Equal("摊  前  位  置   21 Max", bm.txt_kenum.text);
        bm.Boothweizhi();
        Assert.Equal(21, pos.Count);
        Assert.Equal(0, gm.stars);
        // Closing and reopening shows the label is rebuilt from the stored list.
        um.Boothshow(false);
        EngineLoop.Run(2);
        um.Boothshow(true);
        Assert.Equal("摊  前  位  置   21 Max", bm.txt_kenum.text);
    }

    [Fact]
    public void J8_WholesaleBuying()
    {
        NewGame(0);
        // District 6 is the wholesale market, and arriving there opens both the store and the bag.
        Travel(6);
        Assert.Equal("批发市场", bm.posnameTxt.text);
        Assert.True(um.Store.activeSelf && um.Bag.activeSelf);
        var listed = ItemTxtinfo._instance.IteminfoDict.Values.Where(i => i.enable == 1).ToList();
        Assert.Equal(listed.Select(i => i.id), Ids(st.store_cos));
        Assert.Equal(listed.Select(i => i.pifa_money.ToString()), Cells(st.store_cos).Select(c => c.moneytxt.text));
        var s = StoreCell(2);
        // Dropping a store cell on the bag opens the panel in mode 0.
        Drag(s, bg.OnPointerEnter);
        Assert.True(gp.gameObject.activeSelf);
        Assert.Equal(0, gp.buy);
        Assert.Equal("批发单价:$5", gp.pifatxt.text);
        Qty("3");
        Assert.Equal("合计:$15", gp.addtxt.text);
        // NumAdd(1) raises 3 to 4: 4 × 5 = 20, and 500 − 20 = 480.
        gp.NumAdd(1);
        Assert.Equal("合计:$20", gp.addtxt.text);
        gp.BuySell();
        Assert.False(gp.gameObject.activeSelf);
        Assert.Equal("480", gm.moneytxt.text);
        Assert.Equal(2, Cells(bg.bag_cos)[0].id);
        // A bag cell's moneytxt shows the count held, not a price.
        Assert.Equal("4", Cells(bg.bag_cos)[0].moneytxt.text);
        // At wholesale the store cell keeps its item, unlike at the night market.
        Assert.Equal(2, s.id);
    }

    // Star-priced goods cost stars; each refusal leaves status false so BuySell does nothing.
    [Fact]
    public void J8_WholesaleRules()
    {
        NewGame(0);
        Travel(6);
        Drag(StoreCell(11), bg.OnPointerEnter);
        Assert.Equal("批发单价:✰5", gp.pifatxt.text);
        // 3 × 5 = 15 stars exceeds the 10 held. 2 × 5 = 10 uses all the stars and leaves money at
        // 500.
        Qty("3");
        Assert.Equal("蓝星不足", gp.Tishitxt.text);
        Qty("2");
        gp.BuySell();
        Assert.Equal("0", gm.starstxt.text);
        Assert.Equal(500, gm.money);
        Drag(StoreCell(9), bg.OnPointerEnter);
        Qty("2");
        Assert.Equal("金币不足", gp.Tishitxt.text);
        gp.BuySell();
        Qty("1");
        Qty("0");
        Assert.Equal("数量不能为零", gp.Tishitxt.text);
        gp.BuySell();
        Qty("1");
        Qty("x");
        Assert.Equal("请输入正确的数字", gp.Tishitxt.text);
        Assert.False(gp.status);
        gp.BuySell();
        Drag(StoreCell(18), bg.OnPointerEnter);
        Qty("2");
        Assert.Equal("该商品不能批量购买", gp.Tishitxt.text);
        gp.BuySell();
        Assert.Equal(500, gm.money);
        // Only the star purchase went through: slot 0 holds 2 of item 11 and slot 1 stays empty.
        Assert.Equal(new[] { 11, 0 }, bg.baglist.Take(2).Select(b => b.id));
        Assert.Equal(2, bg.baglist[0].num);
    }

    // At the night market after 20:00 the store opens too, and a bought slot empties.
    [Fact]
    public void J8_NightMarketSlotEmpties()
    {
        NewGame(0);
        um.hours = 20;
        Travel(5);
        Assert.True(um.Store.activeSelf);
        var s = StoreCell(1);
        Drag(s, bg.OnPointerEnter);
        Qty("1");
        // One unit of item 1 costs 2 here (500 to 498), and its store slot empties.
        gp.BuySell();
        Assert.Equal(0, s.id);
        Assert.False(s.img.enabled);
        Assert.Equal(498, gm.money);
        Travel(6);
        // Back at wholesale the full list shows again, so emptied night slots do not carry over.
        Assert.Equal(ItemTxtinfo._instance.IteminfoDict.Values.Where(i => i.enable == 1).Select(i => i.id), Ids(st.store_cos));
    }

    [Fact]
    public void J9_SellingBack()
    {
        NewGame(0);
        Bag((1, 5, ""));
        Travel(6);
        // Dropping a bag cell on the store opens mode 1 at 0.2 a unit.
        Drag(Cells(bg.bag_cos)[0], st.OnPointerEnter);
        Assert.Equal(1, gp.buy);
        Assert.Equal("出售单价:$0.2", gp.pifatxt.text);
        Qty("6");
        Assert.Equal("贩卖数量已超过所具有的数量", gp.Tishitxt.text);
        gp.BuySell();
        Assert.Equal(5, bg.baglist[0].num);
        Qty("2");
        Assert.Equal("合计:$0.4", gp.addtxt.text);
        gp.BuySell();
        // 2 × 0.2 = 0.4. Float money is compared to 3 decimals.
        Assert.Equal(500.4f, gm.money, 3);
        Assert.Equal("3", Cells(bg.bag_cos)[0].moneytxt.text);
        Drag(Cells(bg.bag_cos)[0], st.OnPointerEnter);
        Qty("3");
        // Selling the last 3 adds 0.6, reaching 501, and clears the bag slot.
        gp.BuySell();
        Assert.Equal(0, Cells(bg.bag_cos)[0].id);
        Assert.Equal(501, gm.money, 3);
    }

    [Fact]
    public void J10_StockingBooth()
    {
        NewGame(0);
        Rent(0);
        Bag((1, 40, ""));
        um.Boothshow(true);
        um.BagShow(true);
        EngineLoop.Run(1);
        Drag(Cells(bg.bag_cos)[0], bm.OnPointerEnter);
        // In mode 2 the amount defaults to all 40 held, and the price to the market price of 4.
        Assert.Equal(2, gp.buy);
        Assert.Equal("市场价:$4", gp.pifatxt.text);
        Assert.Equal("40", gp.inputfield.text);
        // The raised asking price shows in infid and is stored on the booth entry.
        gp.MoneyAdd(0.1f);
        Assert.Equal("5", gp.infid.text);
        Qty("35");
        // 35 units fill cell 0 to its 30 and put 5 in cell 1, leaving 40 − 35 = 5 in the bag.
        gp.BuySell();
        Assert.False(gp.gameObject.activeSelf);
        Assert.Equal(new[] { "30", "5", "0", "0", "0", "0" }, Cells(bm.booth_cos).Select(c => c.moneytxt.text));
        Assert.Equal(5, Booth().Boothindex[0].money);
        Assert.Equal("5", Cells(bg.bag_cos)[0].moneytxt.text);
        var c0 = Cells(bm.booth_cos)[0];
        // Mode 3 defaults to the 30 in the cell. Taking 10 back leaves 20 on the booth and raises
        // the bag to 15.
        Drag(c0, bg.OnPointerEnter);
        Assert.Equal(3, gp.buy);
        Assert.Equal("30", gp.inputfield.text);
        Qty("10");
        gp.BuySell();
        Assert.Equal("20", c0.moneytxt.text);
        Assert.Equal(15, bg.baglist[0].num);
        // Goods taken back leave a gap before a fan; one touch puts each unit in the next free cell.
        Bag((7, 2, ""), (1, 15, ""));
        // Item 7 takes two cells. Cells 0 and 1 are in use, so it lands in cells 2 and 3.
        Stock(0, "1");
        Drag(c0, bg.OnPointerEnter);
        // 25 is 20 + 5, so cells 0 and 1 empty and leave a gap before item 7.
        Qty("25");
        gp.BuySell();
        Assert.Equal(new[] { 0, 0, 7, -7, 0, 0 }, Ids(bm.booth_cos));
        // The bag holds one item 7 and 40 of item 1. The 7 fills the gap at cells 0–1, and one
        // unit of item 1 goes to cell 4.
        gm.YijianShangjia();
        Assert.Equal(new[] { 7, -7, 7, -7, 1, 0 }, Ids(bm.booth_cos));
    }

    // A multi-cell item takes extra cells, a cell holds 30, a full booth refuses.
    [Fact]
    public void J10_CellsAndFullBooth()
    {
        NewGame(0);
        Rent(0);
        Bag((7, 2, ""), (1, 200, ""), (2, 5, ""), (9, 1, ""));
        // Both units of item 7 share one pair of cells, and the extra cell's entry also records
        // num 2.
        Stock(0, "2");
        Assert.Equal(new[] { 7, -7, 0, 0, 0, 0 }, Ids(bm.booth_cos));
        Assert.Equal(2, Booth().Boothindex[1].num);
        Stock(1, "60");
        // A TV needs three cells: two free ones refuse it.
        Stock(3, "1");
        Assert.Equal("该摊位剩余空间不足", gp.Tishitxt.text);
        Assert.Equal(new[] { 7, -7, 1, 1, 0, 0 }, Ids(bm.booth_cos));
        Assert.Equal(1, bg.baglist[3].num);
        // More than fit: what fits goes on, the rest stays in the bag.
        Stock(1, "140");
        Assert.Equal("该摊位剩余空间不足", gp.Tishitxt.text);
        Assert.Equal(new[] { 7, -7, 1, 1, 1, 1 }, Ids(bm.booth_cos));
        Assert.Equal(new[] { 30, 30, 30, 30 }, Booth().Boothindex.Skip(2).Select(m => m.num));
        Assert.Equal(80, bg.baglist[1].num);
        Stock(2, "1");
        Assert.Equal("摊位空间已满", gp.Tishitxt.text);
        Assert.Equal(5, bg.baglist[2].num);
    }

    // One touch puts one unit of each bag stack, in bag order, on the current booth.
    [Fact]
    public void J10_OneTouchStocking()
    {
        NewGame(0);
        Travel(1);
        Rent(0);
        Bag((1, 5, ""), (7, 1, ""), (2, 3, ""));
        // One touch places item 1 in cell 0, item 7 in cells 1–2 and item 2 in cell 3. The stacks
        // drop to 4, 0 and 2.
        gm.YijianShangjia();
        Assert.Equal("菜市场", bm.posnameTxt.text);
        Assert.Equal(new[] { 1, 7, -7, 2, 0, 0 }, Ids(bm.booth_cos));
        Assert.Equal(new[] { 1, 1, 1, 1, 0, 0 }, Booth().Boothindex.Select(m => m.num));
        Assert.Equal(new[] { 4, 0, 2 }, bg.baglist.Take(3).Select(b => b.num));
    }

    [Fact]
    public void J11_Bag()
    {
        NewGame(0);
        um.BagShow(true);
        EngineLoop.Run(0.1f);
        Assert.Equal("扩容$400", bg.Kuorongtxt.text);
        // Expanding costs 400 (500 to 100) and brings the bag to 15 slots. The next expansion
        // costs 600 and is refused.
        bg.Kuorong();
        Assert.Equal("100", gm.moneytxt.text);
        Assert.Equal(15, Cells(bg.bag_cos).Length);
        Assert.Equal("扩容$600", bg.Kuorongtxt.text);
        bg.Kuorong();
        Assert.Equal("金币不足", Msg);
        Assert.Equal(15, bg.baglist.Count);
        Bag((1, 2, ""), (7, 1, ""), (9, 1, ""));
        // Filter value 3 shows only items 7 and 9.
        bg.dn.value = 3;
        bg.BoothCreat();
        Assert.Equal(new[] { 7, 9 }, Ids(bg.bag_cos));
        // A filter that shows nothing: the store takes the pooled cells, and a drop onto the bag still buys.
        bg.dn.value = 2;
        Bag((1, 2, ""));
        Travel(6);
        // The store took the pooled bag cells, so bag_cos has no children at all.
        Assert.Equal(0, bg.bag_cos.childCount);
        // The second purchase of item 4 merges into its stack, giving two stacks of 3.
        foreach (var (id, n) in new[] { (5, "3"), (4, "1"), (4, "2") }) { Drag(StoreCell(id), bg.OnPointerEnter); Qty(n); gp.BuySell(); }
        Assert.Equal(new[] { 5, 4 }, Ids(bg.bag_cos));
        Assert.Equal(new[] { "3", "3" }, Cells(bg.bag_cos).Select(c => c.moneytxt.text));
    }

    [Fact]
    public void J21_TooltipAndDragIcon()
    {
        NewGame(0);
        Travel(6);
        var x = Item_xinxi._instance;
        var s = StoreCell(18);
        // Item 18's market price shows as ???, and its demand rate line is shown.
        s.OnPointerEnter();
        Assert.True(x.gameObject.activeSelf);
        Assert.Equal(new[] { "铜钱", "古玩", "批发价:$30", "市场价: ???", "体积:1", "市场需求率:10%(越高越容易卖出去)" },
            new[] { x.nametxt, x.typetxt, x.pifatxt, x.shichangtxt, x.tijitxt, x.basetxt }.Select(t => t.text));
        s.OnPointerExit();
        Assert.False(x.gameObject.activeSelf);
        StoreCell(11).OnPointerEnter();
        Assert.Equal(new[] { "香水", "奢饰品", "批发价:✰5", "市场价:150", "体积:1" },
            new[] { x.nametxt, x.typetxt, x.pifatxt, x.shichangtxt, x.tijitxt }.Select(t => t.text));
        // The grade string is added to the name and changes the market price to 213.
        Bag((18, 1, "(完美)"));
        Cells(bg.bag_cos)[0].OnPointerEnter();
        Assert.Equal("铜钱(完美)", x.nametxt.text);
        Assert.Equal("市场价:213", x.shichangtxt.text);
        var icon = ItemIcon._instance;
        // Setting Input.mousePosition directly lets the test check that OnDrag moves the icon to
        // the mouse.
        Input.mousePosition = new Vector3(300, 200, 0);
        s.OnBeginDrag();
        Assert.True(icon.gameObject.activeSelf);
        Assert.Equal(s.transform.position, icon.transform.position);
        Assert.Same(s.img.sprite, icon.img.sprite);
        s.OnDrag();
        Assert.Equal(new Vector3(300, 200, 0), icon.transform.localPosition);
        s.OnEndDrag();
        Assert.False(icon.gameObject.activeSelf);
    }

    // Market price: the table's, or for -1 wholesale × (1 + antique grade + ratio); stocking by one touch prices alike.
    [Fact]
    public void Prices_ByGoodsAndAntiqueGrade()
    {
        NewGame(0);
        Rent(0);
        Bag((4, 1, ""), (18, 1, "(假)"), (18, 1, "(完美)"), (19, 1, "(姣好)"));
        // Item 4 uses its table price of 3. Item 18, with wholesale price 30, gives 30 × 0.3 = 9
        // for (假) and 30 × 7.1 = 213 for (完美).
        float[] want = { 3, 9, 213, 410 };
        Assert.Equal(want, Cells(bg.bag_cos).Take(4).Select(c => c.shichang_money));
        gm.YijianShangjia();
        // One touch stores the same prices on the booth entries. The itemid filter drops empty
        // cells.
        Assert.Equal(want, Booth().Boothindex.Where(m => m.itemid > 0).Select(m => m.money));
    }

    // A comment line and a bad row are skipped; a fractional ratio is kept; goods type sets the markup.
    [Fact]
    public void ItemTable_CommentBadRowAndRatio()
    {
        var go = new GameObject("table");
        // The object is inactive, so the added component's startup code waits until itemInfoText
        // is set and SetActive(true) runs.
        go.SetActive(false);
        var t = go.AddComponent<ItemTxtinfo>();
        // Row 2 has x where a number is needed and is dropped. Row 3 ends in \r\n and is still
        // read.
        t.itemInfoText = new TextAsset("//id,name\n1,a,1,10,-1,0,1,40,0.5,1\n2,b,x,1,2,0,1,5,0,1\n3,c,3,10,-1,0,2,20,0,0\r\n");
        go.SetActive(true);
        Assert.Equal(new[] { 1, 3 }, t.IteminfoDict.Keys);
        Assert.Equal(0.5f, t.GetItemInfoById(1).ratio);
        Bag((1, 1, ""), (3, 1, ""));
        // Row 1 gives 10 × 1.7 = 17 with ratio 0.5, and row 3 gives 10 × 1.6 = 16 with ratio 0.
        // The rows also differ in their seventh field.
        Assert.Equal(new[] { 17f, 16f }, Cells(bg.bag_cos).Take(2).Select(c => c.shichang_money));
    }

    [Fact]
    public void MoneyAndStarsNeverBelowZero()
    {
        // 500 cannot pay 500.5, and the failed change leaves money at 500. Exactly 500 brings it
        // to 0.
        Assert.False(gm.Moneychange(-500.5f));
        Assert.Equal(500, gm.money);
        Assert.True(gm.Moneychange(-500));
        Assert.Equal("0", gm.moneytxt.text);
        // Stars work the same way: taking 11 of 10 is refused, and both the value and the text
        // stay at 10.
        Assert.False(gm.Starschange(-11));
        Assert.Equal(10, gm.stars);
        Assert.Equal("10", gm.starstxt.text);
    }
}
