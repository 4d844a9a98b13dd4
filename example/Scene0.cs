/*
 * Builds scene 0 entirely in code: it creates GameObjects, adds components, fills their serialized
 * fields and links the managers to each other. Small helpers (Go, Add, Txt, Btn, Dd, Inp, Sr, L,
 * Spr) create objects under a parent at a local position, optionally inactive and with or without
 * a RectTransform. Build works in stages: managers on Main, the camera, the UI under Canvas, the
 * Street objects, inactive templates under Templates, and then the remaining inspector values.
 * Creation order matters to the host, because Program numbers components Type#n in hierarchy
 * order, so adding an object earlier shifts the indexes of later ones of the same type. Some
 * assignments read earlier ones, such as lom.yrcos before the yritem row's cos.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Scene 0 built in code: the objects, components, references and inspector values that Unity's scene file would hold.
public static class Scene0
{
    /// <summary>
    /// Eight names, used for the map buttons and two dropdowns. The scene's other eight-entry
    /// lists, such as bm.boothlist, gm.lv and gm.kllist, match this length.
    /// </summary>
    static readonly string[] Districts = { "住宅区", "菜市场", "学校", "商业街", "古董市场", "夜市", "批发市场", "银行" };

    /// <summary>
    /// rect: false gives a plain Transform for world objects. SetParent with worldPositionStays
    /// false happens before localPosition is set, so x and y are relative to the parent. Activation
    /// is set last.
    /// </summary>
    static GameObject Go(string name, Transform parent, bool active = true, float x = 0, float y = 0, bool rect = true)
    {
        var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }
    static T Add<T>(string name, Transform parent, bool active = true, float x = 0, float y = 0, bool rect = true) where T : Component
        => Go(name, parent, active, x, y, rect).AddComponent<T>();
    static Text Txt(string name, Transform parent, string text = "", float x = 0, float y = 0)
    {
        var t = Add<Text>(name, parent, true, x, y);
        t.text = text;
        return t;
    }
    // A button object (image) with its label as child 0.
    static GameObject Btn(string name, Transform parent, string label, bool active = true, float x = 0, float y = 0)
    {
        var go = Go(name, parent, active, x, y);
        go.AddComponent<Image>();
        Txt("Text", go.transform, label);
        return go;
    }
    /// <summary>
    /// Relies on Btn adding the label as child 0 and returns that label's Text.
    /// </summary>
    static Text BtnTxt(string name, Transform parent, string label, float x = 0, float y = 0)
        => Btn(name, parent, label, true, x, y).transform.GetChild(0).GetComponent<Text>();
    static Dropdown Dd(string name, Transform parent, params string[] options)
    {
        var d = Add<Dropdown>(name, parent);
        foreach (var o in options) d.options.Add(new Dropdown.OptionData { text = o });
        // The caption shows the first option; with no options it is empty.
        d.captionText = Txt("Label", d.transform, options.Length > 0 ? options[0] : "");
        return d;
    }
    static InputField Inp(string name, Transform parent, string text = "")
    {
        var f = Add<InputField>(name, parent);
        f.text = text;
        return f;
    }
    static SpriteRenderer Sr(string name, Transform parent) => Add<SpriteRenderer>(name, parent, true, 0, 0, false);
    /// <summary>
    /// Builds n items from their index; used for every fixed-size list in the scene.
    /// </summary>
    static List<T> L<T>(int n, Func<int, T> f)
    {
        var l = new List<T>();
        for (int i = 0; i < n; i++) l.Add(f(i));
        return l;
    }
    /// <summary>
    /// A Sprite carrying only a name.
    /// </summary>
    static Sprite Spr(string name) => new Sprite { name = name };

    public static void Build()
    {
        // 1. Main: the managers.
        var main = Go("Main", null, rect: false);
        var gm = main.AddComponent<GameManager>();
        var um = main.AddComponent<UiManager>();
        var save = main.AddComponent<SaveGame>();
        var sound = main.AddComponent<SoundManager>();
        // The AudioSource shares the Main object with the managers.
        sound.au = main.AddComponent<AudioSource>();
        sound.cliplist = L(4, i => new AudioClip { name = new[] { "点击", "金币", "出售", "消息" }[i] });
        var info = main.AddComponent<ItemTxtinfo>();
        // ItemInfo.txt is read from the folder of the assembly holding ItemTxtinfo; if the file is
        // missing, File.ReadAllText throws and Build stops here.
        string table = Path.Combine(Path.GetDirectoryName(typeof(ItemTxtinfo).Assembly.Location), "ItemInfo.txt");
        info.itemInfoText = new TextAsset(File.ReadAllText(table));
        // Counts non-blank lines that do not start with /. E.g. a file with one / header line and
        // 40 data lines gives items = 40, and gm.itemimglist later gets one entry per counted
        // line.
        int items = info.itemInfoText.text.Split('\n').Count(l => l.Trim().Length > 0 && !l.StartsWith("/"));   // ids 1..items
        var lom = main.AddComponent<LomList>();
        var mm = main.AddComponent<MaijiaManager>();
        var nt = main.AddComponent<NetworkTime>();
        var tm = main.AddComponent<TaskManager>();
        main.AddComponent<UnityAdsHelper>();

        // 2. Camera.
        var camgo = Go("Main Camera", null, true, 0, 0, false);
        camgo.tag = "MainCamera";
        camgo.transform.position = new Vector3(0, 0, -10);
        var cam = camgo.AddComponent<Camera>();
        // With orthographicSize 5, the camera sees 5 units above and below its centre, which
        // frames the Street positions built below within a few units of 0.
        cam.orthographicSize = 5;
        camgo.AddComponent<GameCamera>();

        // 3. Canvas.
        var cv = Go("Canvas", null).transform;
        // The same object is stored in um.kaishijiemian and kept locally as the parent of the menu
        // buttons.
        var title = um.kaishijiemian = Go("kaishijiemian", cv);
        string[] tl = { "摆 摊", "新 游 戏", "继 续 游 戏", "返 回", "自由模式", "简单模式(挑战)", "困难模式(生存)" };
        float[] tx = { 0, -170, 170, 0, 0, 0, 0 }, ty = { 115, -120, -120, -350, 40, 40, 40 };
        // Seven children: i < 4 gives active Btn0 to Btn3, and i >= 4 gives inactive Slot0 to
        // Slot2, all at y 40. E.g. i = 5 gives Slot1 with label tl[5] at (0, 40), inactive.
        um.difbtnlist = L(7, i => Btn(i < 4 ? "Btn" + i : "Slot" + (i - 4), title.transform, tl[i], i < 4, tx[i], ty[i]));

        // Panels start at the positions of the anchor objects made at the end of the Canvas stage:
        // Booth and Store at Left_pos's (-2000, 0), Bag and DealXinxi at Right_pos's (2000, 0),
        // and BoothSc, RenwuSc and RencaiSc at Up_pos's (0, 1500).
        var booth = Go("Booth", cv, true, -2000, 0);
        var bm = booth.AddComponent<BoothManager>();
        bm.txt_kenum = Txt("kenum", booth.transform, "", 0, -300);
        bm.booth_cos = Go("booth_cos", booth.transform).transform;
        bm.boothbtn_cos = Go("boothbtn_cos", booth.transform, true, -400, 0).transform;
        // Eight groups, each with its own empty BoothClass list.
        bm.boothlist = L(8, i => new BoothGroup { bc = new List<BoothClass>() });

        var boothsc = Go("BoothSc", cv, false, 0, 1500);
        var bs = boothsc.AddComponent<BoothShichang>();
        bs.typetxt = Txt("typetxt", boothsc.transform, "我的摊位", 0, 300);
        bs.txt = Txt("txt", boothsc.transform, "摊位市场", 300, 300);
        bs.zutxt = Txt("zutxt", boothsc.transform, "租赁", -100, -300);
        bs.buytxt = Txt("buytxt", boothsc.transform, "购买", 100, -300);
        bs.boothitemcos = Go("boothitemcos", boothsc.transform).transform;
        bs.boothlist = new List<int> { 1, 2, 3, 4, 5 };
        bs.bm = bm;
        bs.Myboothlist = new List<Boothstate>();
        int[] dm = { 1, 1, 2, 3, 2, 2, 1, 1 };
        // Rent for district d and tier k is 10*(k+1)*dm[d], and the price is 300*(k+1)*dm[d]. E.g.
        // d = 3 (dm 3) and k = 2 give rent 90 and price 2700.
        bs.bimlist = L(8, d => new BoothitemMoney { zumoney = L(5, k => 10 * (k + 1) * dm[d]), buymoney = L(5, k => 300 * (k + 1) * dm[d]) });

        var bag = Go("Bag", cv, false, 2000, 0);
        var bg = bag.AddComponent<BagManager>();
        // Ten empty slots with id 0 and num 0.
        bg.baglist = L(10, i => new BagClass { id = 0, num = 0, gudong = "" });
        bg.bag_cos = Go("bag_cos", bag.transform).transform;
        bg.bagbtn_cos = Go("bagbtn_cos", bag.transform).transform;
        bg.Kuorongtxt = Txt("Kuorong", bag.transform, "扩容$400", 0, -300);
        bg.dn = Dd("dn", bag.transform, "全部", "日常用品", "蔬菜", "家电", "奢饰品", "书籍", "玩具", "古玩");

        var store = Go("Store", cv, false, -2000, 0);
        store.AddComponent<StoreManager>().store_cos = Go("store_cos", store.transform).transform;

        var map = Go("Map", cv, false);
        var places = Go("Places", map.transform);
        var vehs = Go("Vehicles", map.transform, false, 0, -250);
        // Parallel arrays by vehicle index: name, price label, speed and price.
        string[] vn = { "公交车", "出租车", "步行", "自行车", "电瓶车", "轿车" }, vm = { "$2", "", "免费", "$200", "$800", "$3000" };
        float[] vs = { 3, 5, 1, 2, 3, 6 }, vf = { 2, 0, 0, 200, 800, 3000 };
        var vis = L(6, i =>
        {
            var v = Add<VehicleItem>(vn[i], vehs.transform, true, -500 + 200 * i, 0);
            Txt("name", v.transform, vn[i], 0, 40);
            // Only the first three are unlocked, and the suo child is active exactly for i >= 3.
            // E.g. i = 4 has speed 3, money 800, label $800 and is locked. gm.vehicle below
            // repeats this pattern.
            v.id = i; v.unlock = i < 3; v.speed = vs[i]; v.money = vf[i]; v.bm = bm;
            v.timetxt = Txt("time", v.transform);
            v.moneytxt = Txt("money", v.transform, vm[i], 0, -40);
            v.suo = Go("suo", v.transform, i >= 3);
            return v;
        });
        for (int i = 0; i < 8; i++)
        {
            // x runs from -1.75 for i = 0 to 1.75 for i = 7 in 0.5 steps, centred on 0.
            var mi = Add<MapItem>(Districts[i], places.transform, true, -1.75f + 0.5f * i, 0);
            Txt("Text", mi.transform, Districts[i]);
            // Every MapItem shares the same list of six VehicleItems.
            mi.type = i; mi.bm = bm; mi.vi = vis;
            mi.gameObject.AddComponent<DoAlphaTest>();   // irregular map buttons: clicks pass through clear pixels
        }
        um.chepiaotxt = Txt("chepiao", map.transform, "", 0, -400);

        var yhgo = Go("Yinhangobj", cv, false);
        var yh = yhgo.AddComponent<Yinhang>();
        yh.qkmoneyTxt = Txt("qkmoney", yhgo.transform, "", 0, 200);
        yh.qkmoneyMaxTxt = Txt("qkmoneyMax", yhgo.transform, "", 0, 150);
        yh.qkaddTxt = Txt("qkadd", yhgo.transform, "", 0, 100);
        yh.xinyonLvTxt = Txt("xinyonLv", yhgo.transform, "", 0, 50);
        yh.xinxi = Btn("xinxi", yhgo.transform, "超出可贷款额度", false, 0, -50);
        yh.infdTxt = Inp("infd", yhgo.transform);
        // Starting bank values: qkmoneyMax 1000, qkadd 0.05, xinyonLv 1 and yh_exmax 1000.
        yh.qkmoneyMax = 1000; yh.qkadd = 0.05f; yh.xinyonLv = 1; yh.yh_exmax = 1000;

        var mbgo = Go("Mianban", cv, false);
        var mb = mbgo.AddComponent<Mianban>();
        mb.TongjiDown = Go("TongjiDown", mbgo.transform, true, 0, -200).transform;
        mb.TongjiLeft = Go("TongjiLeft", mbgo.transform, true, -400, -150).transform;
        // Seven axis labels each way: x0 to x6 at x -300 to 300 in 100 steps, and y0 to y6 at y 0
        // to 300 in 50 steps.
        for (int i = 0; i < 7; i++)
        {
            Txt("x" + i, mb.TongjiDown, "", -300 + 100 * i, 0);
            Txt("y" + i, mb.TongjiLeft, "", 0, 50 * i);
        }
        mb.timetxt = Txt("time", mbgo.transform, "", 0, 300);
        mb.renliutxt = Txt("renliu", mbgo.transform, "", 300, 250);
        mb.keliutxt = Txt("keliu", mbgo.transform, "", 300, 200);
        mb.yinlitxt = Txt("yinli", mbgo.transform, "", 300, 150);
        mb.csnumtxt = Txt("csnum", mbgo.transform, "", 300, 100);
        mb.lvtxt = Txt("lv", mbgo.transform, "", 300, 50);
        mb.dd = Dd("dd", mbgo.transform, Districts);
        mb.yinlilist = L(7, i => new Tongji { time = "", money = 0 });
        // Seven zeroed Vector2 values, one for each of the seven yinlilist entries.
        mb.dianposlist = new Vector2[7];
        mb.bm = bm;

        var js = Go("Jiesuan", cv, false);
        var mj = js.AddComponent<Meirijiesuan>();
        mj.anim = js.AddComponent<Animator>();
        mj.Titiletxt = Txt("Titile", js.transform, "", 0, 200);
        mj.yinglitxt = Txt("yingli", js.transform, "", 0, 100);
        mj.shouetxt = Txt("shoue", js.transform, "", 0, 50);
        mj.pochantxt = Txt("pochan", js.transform, "", 0, 0);
        // BtnTxt keeps the label Text, while btn below keeps the whole button object.
        mj.btntxt = BtnTxt("SleepBtn", js.transform, "睡觉", 0, -150);
        mj.btn = Btn("GameCqBtn", js.transform, "确定", false, 0, -250);
        mj.mb = mb; mj.bs = bs; mj.bm = bm;

        var rsc = Go("RenwuSc", cv, false, 0, 1500);
        var cards = Go("Cards", rsc.transform);
        // Three cards at x -300, 0 and 300, each with id equal to its index.
        var rds = L(3, i =>
        {
            var r = Add<RenwuDate>("RenwuDate" + i, cards.transform, true, -300 + 300 * i, 0);
            r.id = i;
            r.img_jinyan = Add<Image>("jinyan", r.transform);
            r.img_money = Add<Image>("moneyimg", r.transform);
            r.txt_dengji = Txt("dengji", r.transform, "", 0, 100);
            r.txt_money = Txt("money", r.transform, "", 0, -100);
            r.suo = Go("suo", r.transform, false);
            r.chooseimg = Go("chooseimg", r.transform, false);
            r.splist = L(3, k => Spr(new[] { "ads", "stars", "money" }[k]));
            r.mm = mm;
            return r;
        });
        var rxgo = Go("RenwuXinxi", rsc.transform, false, 0, -1500);
        var rx = rxgo.AddComponent<Renwuxinxi>();
        // Two columns of four: i%2*300 gives x 0 or 300, and 150 - i/2*50 gives y 150, 100, 50 or
        // 0. Each value text sits left of its up text on the same row, e.g. t5 is at (300, 50).
        var rxt = L(8, i => Txt("t" + i, rxgo.transform, "", i % 2 * 300, 150 - i / 2 * 50));
        rx.txt_speed = rxt[0]; rx.txt_speedup = rxt[1]; rx.txt_multiple = rxt[2]; rx.txt_multipleup = rxt[3];
        rx.txt_add = rxt[4]; rx.txt_addup = rxt[5]; rx.txt_stars = rxt[6]; rx.txt_starsup = rxt[7];

        // Unlike BoothSc and RenwuSc at the same position, this panel starts active.
        var rc = Go("RencaiSc", cv, true, 0, 1500);
        var ym = rc.AddComponent<YonrenScManager>();
        ym.guyontxt = BtnTxt("GuyonBtn", rc.transform, "雇佣", 200, -300);
        ym.myguyontxt = BtnTxt("SwitchBtn", rc.transform, "我的雇员", -200, -300);
        ym.tiaopaibtn = Btn("tiaopaibtn", rc.transform, "调派", false, 400, -300);
        // One transform serves as both the YonrenScManager's and the LomList's yrcos.
        ym.yrcos = lom.yrcos = Go("yrcos", rc.transform).transform;
        ym.dd = Dd("dd", rc.transform, "$100以下", "$100-300", "$300-500", "$500-800", "$800以上");
        ym.type = true;
        ym.yrlist = new List<yritem>();
        ym.myyrlist = new List<yritem>();
        int[] nl = { 30, 25, 10, 5, 15, 10, 5 };
        // Seven weights that sum to 100 (30+25+10+5+15+10+5), with id equal to the index.
        ym.nenglilist = L(7, i => new Gailv { id = i, num = nl[i] });
        ym.bm = bm;

        var dpgo = Go("Diaopai", cv, false);
        var dp = dpgo.AddComponent<Diaopai>();
        dp.ym = ym;
        dp.dd = Dd("dd", dpgo.transform, Districts);
        // The Diaopai panel is reached from ym through this GameObject.
        ym.diaopai = dpgo;

        // Sits at (3, -2) under Canvas, with SpriteRenderers instead of UI images.
        var gy = Go("Guyuan", cv, false, 3, -2);
        gy.AddComponent<SpriteRenderer>();
        gy.AddComponent<Animator>();
        Sr("dialog", gy.transform);
        Sr("time", gy.transform);
        gy.AddComponent<Guyuan>();
        ym.guyuan = gy;

        var chgo = Go("Chenhao", cv);
        var ch = chgo.AddComponent<ChenhaoManager>();
        string[] chn = { "小有名气", "风云人物", "过日子专家", "生活小能手", "甜品小天使" };
        ch.chlist_zong = L(5, i => new chenhao { id = i, name = chn[i] });
        // The held list starts with one entry, id 0 with time -1, and the chdd dropdown shows only
        // chn[0].
        ch.chlist = new List<chenhao1> { new chenhao1 { id = 0, time = -1 } };
        ch.chstate = 0;
        ch.chdd = Dd("chdd", chgo.transform, chn[0]);
        ch.txt_base = Txt("txt_base", chgo.transform, "描述:增加10点客流量", 0, -100);

        var dxgo = Go("DealXinxi", cv, true, 2000, 0);
        dxgo.AddComponent<DealXinxi>().xinxi_txt = Txt("xinxi_txt", dxgo.transform);

        var rwl = Go("Renwulan", cv, false);
        tm.tasklist = L(7, i =>
        {
            var t = Add<TaskItem>("Task" + (i + 1), rwl.transform, true, 0, 150 - 50 * i);
            // Task i+1 gets itemtype i+1; the first two need 10, the rest need 3, and the money is
            // 50 + 25*i. E.g. Task7 (i = 6) pays 200.
            t.itemtype = i + 1; t.num = i < 2 ? 10 : 3; t.money = 50 + 25 * i;
            t.txt = Txt("Text", t.transform);
            return t;
        });

        var szgo = Go("Shezhimianban", cv, false);
        var sz = szgo.AddComponent<Shezhi>();
        sz.gsmax = 2;
        sz.gstxt = Txt("gstxt", szgo.transform, "游戏速度 x1", 0, 100);
        // Both toggles sit on the settings panel, but their fields are on gm.
        gm.shtg = Add<Toggle>("shtg", szgo.transform, true, 0, 0);
        Txt("Label", gm.shtg.transform, "全部顾客");
        gm.smtg = Add<Toggle>("smtg", szgo.transform, true, 0, -50);
        Txt("Label", gm.smtg.transform, "自动出售");

        var gpgo = Go("Goumai_Panel", cv);
        var gp = gpgo.AddComponent<Goumai_Panel>();
        gp.nametxt = Txt("name", gpgo.transform, "", 0, 150);
        gp.pifatxt = Txt("pifa", gpgo.transform, "", 0, 100);
        gp.addtxt = Txt("add", gpgo.transform, "", 0, -50);
        gp.Tishitxt = Txt("Tishi", gpgo.transform, "", 0, -100);
        gp.Shoujiatxt = Txt("Shoujia", gpgo.transform, "售价:", -100, 0);
        gp.addobj = Btn("add1", gpgo.transform, "+", true, 100, 50);
        gp.jianobj = Btn("jian1", gpgo.transform, "-", true, -100, 50);
        // The quantity field starts at "1"; infid starts empty.
        gp.inputfield = Inp("inputfield", gpgo.transform, "1");
        gp.infid = Inp("infid", gpgo.transform);
        gp.bg = bg; gp.bm = bm; gp.boothnum = 30;

        // IconLayer and XinxiLayer are created late under Canvas, so by UI sibling order they draw
        // above the earlier panels.
        var icon = Go("ItemIcon", Go("IconLayer", cv).transform);
        var ic = icon.AddComponent<ItemIcon>();
        ic.img = icon.AddComponent<Image>();
        ic.gm = gm;

        var ixgo = Go("Item_xinxi", Go("XinxiLayer", cv).transform);
        var ix = ixgo.AddComponent<Item_xinxi>();
        ix.nametxt = Txt("name", ixgo.transform, "", 0, 100);
        ix.typetxt = Txt("type", ixgo.transform, "", 0, 60);
        ix.pifatxt = Txt("pifa", ixgo.transform, "", 0, 20);
        ix.shichangtxt = Txt("shichang", ixgo.transform, "", 0, -20);
        ix.tijitxt = Txt("tiji", ixgo.transform, "", 0, -60);
        ix.basetxt = Txt("base", ixgo.transform, "", 0, -100);

        var xugo = Go("Xinxi_ui", cv, true, 0, 300);
        var xu = xugo.AddComponent<Xinxi_ui>();
        xu.img = xugo.AddComponent<Image>();
        xu.text = Txt("Text", xugo.transform);
        xu.text.fontSize = 30;

        var cmgo = Go("ChooseManager", cv);
        var cm = cmgo.AddComponent<ChooseManager>();
        cm.title = Txt("title", cmgo.transform, "", 0, 100);
        cm.content = Txt("content", cmgo.transform);

        var nbgo = Go("Newbieguide", cv);
        var nb = nbgo.AddComponent<Newbieguide>();
        var mask = Go("Mask", nbgo.transform);
        mask.AddComponent<Image>();
        mask.AddComponent<Mask>();
        var hole = Add<HoleImage>("Hole", mask.transform);
        // One Material instance is shared by the Hole image and nb.mater.
        nb.mater = hole.material = new Material();
        nb.wenben = new List<string> {
            "欢迎来摆摊！点击屏幕继续。", "点击这里打开摊位市场，可以租赁或购买摊位。", "这里是你的摊位，也可以切换到摊位市场。",
            "选中一个摊位后，点击租赁或购买。", "租赁的摊位每天晚上结算时支付租金。", "点击这里查看你的摊位和背包。",
            "把背包里的商品拖到摊位上就能上架出售。", "点击这里查看各种顾客。", "每种顾客的移动速度和金币加成都不同。",
            "点击这里打开人才市场。", "雇佣的店员会自动帮你出售商品。", "点击这里查看你的称号。",
            "称号可以增加客流量或商品出售率。", "去地图上的批发市场进货，然后开始摆摊吧！" };
        // The text starts on the first of the guide lines above.
        nb.text = Txt("Text", Go("TextPanel", nbgo.transform).transform, nb.wenben[0]);
        // rds[0] is the first of the three cards.
        nb.bs = bs; nb.rx = rx; nb.rd = rds[0];

        um.LoadObj = Go("LoadObj", cv, false);
        um.LoadObj.AddComponent<Image>();
        gm.Boothbtntxt = BtnTxt("Btn1", cv, "开 始 摆 摊", -300, -450);
        // Btn1 is the parent of the label that BtnTxt returned.
        um.Btn1 = gm.Boothbtntxt.transform.parent.gameObject;
        um.Btn2 = Btn("Btn2", cv, "摊 位", true, 0, -450);
        um.Btn3 = Btn("Btn3", cv, "背 包", true, 300, -450);
        um.timeimg = Add<Image>("timeimg", cv);
        um.timetxt = Txt("timetxt", cv, "08: 00 星期一", -700, 480);
        um.tianqitxt = Txt("tianqitxt", cv, "晴", -500, 480);
        um.chenhaotxt = Txt("chenhaotxt", cv, "小有名气", 0, 480);
        gm.moneytxt = Txt("moneytxt", cv, "500", 500, 480);
        gm.anim_money = Add<Animator>("moneyimg", cv, true, 450, 480);
        gm.starstxt = Txt("starstxt", cv, "10", 700, 480);
        bm.posnameTxt = Txt("posname", cv, "住宅区", -300, 480);
        um.WenbenTxt = Txt("WenbenTxt", cv, "", 0, 0);
        var tz = Go("Tiaozhan", cv, true, -700, 380);
        um.tiaozhantxt = Txt("tiaozhantxt", tz.transform);
        um.tiaozhanBtntxt = Txt("tiaozhanBtntxt", tz.transform, "挑战", 0, -60);
        // Local helper for the active, empty anchor objects that the panels' start positions
        // match.
        Transform Pos(string n, float x, float y) => Go(n, cv, true, x, y).transform;
        um.Left_pos = Pos("Left_pos", -2000, 0); um.Left1_pos = Pos("Left1_pos", -500, 0);
        um.Right_pos = Pos("Right_pos", 2000, 0); um.Right1_pos = Pos("Right1_pos", 500, 0);
        um.Up_pos = Pos("Up_pos", 0, 1500); um.Down_pos = Pos("Down_pos", 0, -1500);
        um.Middle_pos = Pos("Middle_pos", 0, 0); um.Down1_pos = Pos("Down1_pos", 0, -300);

        // 4. Street.
        var street = Go("Street", null, rect: false).transform;
        gm.guokecos = Go("guokecos", street, rect: false).transform;
        lom.Dialogcos = Go("Dialogcos", street, rect: false).transform;
        var spots = Go("traposlist", street, rect: false).transform;
        // 21 spots: x runs from -6 to 6 in 0.6 steps, and y cycles -2, -2.2, -2.4. E.g. pos7 has x
        // = -6 + 4.2 = -1.8 and y = -2 - 0.2*1 = -2.2.
        gm.traposlist = L(21, i => Go("pos" + i, spots, true, -6 + 0.6f * i, -2 - 0.2f * (i % 3), false).transform);
        var moneyimg = Go("moneyimg_cos", street, true, 4.5f, 4.5f, false).transform;
        lom.moneycos = moneyimg;
        lom.Diancos = Go("Diancos", mbgo.transform, rect: false).transform;   // the chart closes with the panel

        // 5. Templates (inactive), kept under one root.
        var tpl = Go("Templates", null, rect: false).transform;
        // Every object under Templates is created inactive; only the Templates root is active.
        var item = Go("Item", tpl, false);
        var it = item.AddComponent<Item>();
        it.img = item.AddComponent<Image>();
        it.moneytxt = Txt("money", item.transform);
        it.gm = gm; it.bm = bm; it.bg = bg;
        lom.Item = item;
        lom.boothbtn = Btn("boothbtn", tpl, "0", false);

        var dem = Go("Demand", tpl, false, 0, 0, false);
        dem.AddComponent<SpriteRenderer>();
        dem.AddComponent<Animator>();
        Sr("icon", dem.transform);
        var de = dem.AddComponent<Demand>();
        // moneyimg_cos is the Street object at (4.5, 4.5), which is also lom.moneycos.
        de.gm = gm; de.bm = bm; de.bg = bg; de.mm = mm; de.tm = tm; de.moneyimg_cos = moneyimg;
        lom.Demand = dem;

        lom.Dialog = L(3, i =>
        {
            var d = Go("Dialog" + i, tpl, false, 0, 0, false);
            d.AddComponent<SpriteRenderer>();
            d.AddComponent<Animator>();
            Sr("dialog", d.transform);
            Sr("time", d.transform);
            var dg = d.AddComponent<Dialog>();
            // Each of the three dialogs gets its index as id and its own empty Demand list.
            dg.id = i; dg.gm = gm; dg.mm = mm; dg.xpos = 1; dg.dmlist = new List<Demand>();
            return d;
        });

        var bi = Go("boothitem", tpl, false);
        var bit = bi.AddComponent<BoothItem>();
        bit.voluemTxt = Txt("voluem", bi.transform, "", 0, 60);
        bit.zumoneyTxt = Txt("zumoney", bi.transform, "", 0, 20);
        bit.buymoneyTxt = Txt("buymoney", bi.transform, "", 0, -20);
        bit.stateTxt = Txt("state", bi.transform, "", 0, -60);
        bit.chooseimg = Go("chooseimg", bi.transform, false);
        bit.bs = bs; bit.bm = bm;
        lom.boothitem = bi;

        var dian = Go("dian", tpl, false, 0, 0, false);
        dian.AddComponent<LineRenderer>();
        lom.dian = dian;

        var row = Go("yritem", tpl, false);
        var yi = row.AddComponent<YonrenItem>();
        yi.objcos = Go("objcos", row.transform).transform;
        Txt("head", yi.objcos, "能力");
        yi.obj = Go("obj", row.transform, false);
        Txt("Text", yi.obj.transform);
        Go("icons", yi.obj.transform);
        yi.img = Go("img", row.transform, false);
        yi.img.AddComponent<Image>();
        yi.chooseimg = Go("chooseimg", row.transform, false);
        yi.stateTxt = Txt("state", row.transform, "", 200, 0);
        yi.moneyTxt = Txt("money", row.transform, "", 400, 0);
        // Two sprites: index 0 is star and index 1 is halfstar.
        yi.imglist = L(2, k => Spr(k == 0 ? "star" : "halfstar"));
        // Reads lom.yrcos, so it must come after the RencaiSc stage that set it.
        yi.ym = ym; yi.cos = lom.yrcos;
        lom.yritem = ym.yritem = row;

        var coin = Go("money", tpl, false, 0, 0, false);
        coin.AddComponent<SpriteRenderer>();
        coin.AddComponent<Rigidbody2D>();
        Sr("shadow", coin.transform);
        // Five sprites named coin0 to coin4.
        coin.AddComponent<Money>().splist = L(5, k => Spr("coin" + k));
        lom.money = coin;

        // Inspector values and references of the managers.
        gm.tiaozhanstate = -1; gm.money = 500; gm.stars = 10; gm.moneybei = 1; gm.moneyadd = 1;
        // Eight lv entries of 1, one for each Districts index.
        gm.ex_max = 10; gm.lv = L(8, i => 1); gm.chepiao = 1; gm.beishu = 1;
        gm.kllist = L(8, i => 0.1f); gm.kladd = 10;
        gm.BoothState = L(8, i => false);
        // Seven equal weights of 10 each, in both lists.
        gm.itemtypegailvlist = new[] { 10, 10, 10, 10, 10, 10, 10 };
        gm.itemtypegailvlist1 = new[] { 10, 10, 10, 10, 10, 10, 10 };
        // Eight entries, each holding five zeros.
        gm.poslist = L(8, i => new postype { pos = L(5, k => 0) });
        // Ids run 1..items with sprites named item1 onward, e.g. items = 40 gives item1 to item40.
        gm.itemimglist = L(items, i => new item_img { id = i + 1, CardFaceArtwork = Spr("item" + (i + 1)) });
        // Matches the VehicleItems built above: the first three unlocked.
        gm.vehicle = new List<bool> { true, true, true, false, false, false };
        gm.bm = bm; gm.bg = bg; gm.guoke_times = 3; gm.time_str = "";
        // Five entries with rising time and money, from (7, 2000) to (30, 100000).
        gm.tiaozhanlist = new List<Tiaozhan> {
            new Tiaozhan { id = 0, time = 7, money = 2000 }, new Tiaozhan { id = 1, time = 10, money = 5000 },
            new Tiaozhan { id = 2, time = 14, money = 10000 }, new Tiaozhan { id = 3, time = 21, money = 30000 },
            new Tiaozhan { id = 4, time = 30, money = 100000 } };

        um.Booth = booth; um.BoothSc = boothsc; um.Bag = bag; um.Map = map; um.Store = store; um.Yinhangobj = yhgo;
        um.Mianban = mbgo; um.Jiesuan = js; um.Renwulan = rwl; um.Shezhimianban = szgo; um.RencaiSc = rc;
        um.DealXinxi = dxgo; um.RenwuSc = rsc; um.RenwuXinxi = rxgo; um.Chenhao = chgo; um.bm = bm;
        // The clock starts at 08:00, day 1, weekday 1, consistent with the initial timetxt and
        // tianqitxt labels.
        um.minutes = 0; um.hours = 8; um.day = 1; um.scday = 0; um.month = 1; um.years = 1; um.xinqi = 1;
        um.xingqitx = "星期一"; um.tianqi = "晴"; um.wenben = ""; um.wenbenindex = 3;
        // Eight values, as long as Districts.
        um.rlllist = new List<int> { 100, 80, 150, 200, 100, 150, 50, 20 };

        bm.gm = gm; bm.um = um; bm.bs = bs;
        bg.gm = gm; bg.um = um;

        // Every LomList list starts empty, with maxCount 100.
        lom.boothbtnlist = new List<GameObject>(); lom.Itemlist = new List<GameObject>(); lom.demandlist = new List<GameObject>();
        lom.dialoglist = new List<GameObject>(); lom.Guokelist = new List<GameObject>(); lom.boothitemlist = new List<GameObject>();
        lom.dianlist = new List<GameObject>(); lom.yritemlist = new List<GameObject>(); lom.moneylist = new List<GameObject>();
        lom.maxCount = 100; lom.mm = mm;

        // Customer kinds: the first unlocked, one unlocked by stars, one by ads.
        mm.rdlist = L(3, i => new renwuData
        {
            id = i, speed = 2 + i, money_multiple = 1 + 0.1f * i, money_add = i, speed_up = 0.1f, money_multiple_up = 0.05f,
            money_add_up = 0.5f, stars_gl = 5 + 5 * i, stars_gl_up = 1, ex = 0, ex_max = 10, gailv_up = 1, lv = 1,
            money = 1000 * (i + 1), stars_num = i == 1 ? 20 : 0, ads_num = i == 2 ? 3 : 0
        });
        // Only kind 0 has a nonzero weight, 10. From the values above, kind i gets speed 2+i and
        // money 1000*(i+1); e.g. kind 2 has speed 4, multiple 1.2, add 2, stars_gl 15, money 3000
        // and ads_num 3.
        mm.rwgllist = L(3, i => new Gailv { id = i, num = i == 0 ? 10 : 0 });
        mm.rx = rx;

        save.bs = bs; save.bg = bg; save.mm = mm; save.mb = mb; save.yh = yh;
        nt.tm = tm;
        // Done last, after every other field of the scene is set, and its return value is stored
        // as url.
        nt.url = TimeService.Start();
    }
}
