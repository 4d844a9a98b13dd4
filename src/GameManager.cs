/*
 * Runs a single game session through a static instance that holds money, stars, challenge and save
 * flags, and the selling loop for each district. Star either starts a fresh save through SaveGame
 * or loads one, then starts the UI and booths. YijianShangjia moves bag items onto the current
 * booth's cells, using SetVolume for how many cells an item takes and SetMoney for its price.
 * Boothup starts or stops a per-district MaijiaCreat coroutine, which claims a free buyer
 * position, draws an item id with Gailv, and spawns a buyer if Panduan finds that item priced at
 * or below Setid. Every item lookup overwrites the shared iteminfo field, and every money or star
 * change goes through Moneychange or Starschange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so a later-awakened GameManager replaces the earlier one here.
    /// </summary>
    public static GameManager _instance;
    /// <summary>
    /// Star moves it from -1 to 0 only when a new save starts on difficulty 1.
    /// </summary>
    public int tiaozhanstate;   //摆摊挑战状态-2为推荐阅读过，-1为未操作，0为未开始，1为开始，2为成功，3为失败
    public int cundangstate;    //存档状态0为新建存档，1为读取存档
    /// <summary>
    /// Star stores the id it was given; ids 1 and 2 keep the challenge text, and any other id hides
    /// it.
    /// </summary>
    public int difficulty;      //玩家选择的难度，1为简单模式，2为困难模式，其他为自由模式
    /// <summary>
    /// Only changed through Moneychange, which rejects any change that would take it below zero;
    /// the label shows it truncated to int.
    /// </summary>
    public float money;         //金币
    public float stars;         //蓝星
    public float moneybei;      //单笔收入金额倍数
    public float moneyadd;      //累计收入倍数
    public float keliulang;     //客流量
    public float ex;            //经验
    public float ex_max;        //最大阈值
    public List<int> lv;        //生产者和售卖者等级
    public int chepiao;         //车票数
    //################摆摊
    public int beishu;                         
    /// <summary>
    /// Set from shtg by Onshezhi(1); when true, MaijiaCreat spawns a buyer even when no booth item
    /// matches the drawn id.
    /// </summary>
    public bool quanbu;         
    public bool shanghuo;       
    /// <summary>
    /// Set from smtg by Onshezhi(2).
    /// </summary>
    public bool shoumai;        
    /// <summary>
    /// Per-district multiplier in MaijiaCreat's spawn interval, indexed by district type.
    /// </summary>
    public List<float> kllist;   
    /// <summary>
    /// Flat bonus added to every district's spawn rate in the same interval.
    /// </summary>
    public int kladd;            
    public Text moneytxt;                     
    public Text starstxt;                    
    public Toggle shtg;
    public Toggle smtg;
    /// <summary>
    /// Parent of the passer-by objects; ListRandom orders its children by height.
    /// </summary>
    public Transform guokecos;
    [Header("摊位")]
    public List<bool> BoothState;        
    public Text Boothbtntxt;
    /// <summary>
    /// Weights for Gailv: MaijiaCreat overwrites entries 0 to 6 each round with a district base
    /// plus itemtypegailvlist1, and index i weights item type i+1, so it needs at least seven
    /// entries.
    /// </summary>
    public int[] itemtypegailvlist;
    /// <summary>
    /// Added on top of the district base weights; an entry whose base is also 0 drops that type
    /// from the draw.
    /// </summary>
    public int[] itemtypegailvlist1;
    //################摆摊挑战
    public List<Transform> traposlist;  
    /// <summary>
    /// Per-district slot flags, 0 free and 1 taken; MaijiaCreat sets a slot to 1 before deciding on
    /// a buyer and back to 0 if none spawns.
    /// </summary>
    public List<postype> poslist;     
    //################图鉴
    public List<item_img> itemimglist = new List<item_img>();          
    //################缴费
    public List<bool> vehicle;    
    //################通关转态
    public BoothManager bm;                                     
    public BagManager bg;                                      
    /// <summary>
    /// One buyer coroutine handle per district index, so bm.type has to stay below 8.
    /// </summary>
    private Coroutine[] coroutines = new Coroutine[8];                //摆摊协程器
    public System.Action myAction;                              //委派
    public Animator anim_money;                                 //金币动画
    private UiManager um;                                       //ui管理
    /// <summary>
    /// Shared scratch field: SetVolume, SetMoney, Setid and SetType each overwrite it, so its value
    /// holds only until the next such call.
    /// </summary>
    private Items iteminfo;                                     //道具信息
    /// <summary>
    /// Seconds GuokeCreat waits before each passer-by; it is read again every loop.
    /// </summary>
    public int guoke_times;                                     //过客刷新频次
    public string time_str;                                     //过客字体表达出来的生成时间
    //商品概率列表
    private List<typegailv> gl = new List<typegailv>();         
    //挑战模式限制库
    public List<Tiaozhan> tiaozhanlist;
    /// <summary>
    /// Registers the singleton and builds gl; the bands must stay contiguous and ascending, because
    /// Gailv1 draws up to the last band's max.
    /// </summary>
    private void Awake() {
        _instance = this;
        Application.runInBackground = true;
        um = GetComponent<UiManager>();
        // Band widths are 60, 50, 30, 20 and 10. A draw of 75 falls in [60,110) and yields 1f, and
        // a draw at or past 170 matches no band, so Gailv1 returns its fallback of 1.
        gl.Add(new typegailv() { typeid = 0.8f, min = 0, max = 60 });    //全部
        gl.Add(new typegailv() { typeid = 1f, min = 60, max = 110 });   //君品
        gl.Add(new typegailv() { typeid = 1.3f, min = 110, max = 140 });   //上品
        gl.Add(new typegailv() { typeid = 1.5f, min = 140, max = 160 });//极品
        gl.Add(new typegailv() { typeid = 1.8f, min = 160, max = 170 });//绝品
    }
    void Start() { }

    //开始游戏
    public void Star(int _id) {
        difficulty = _id;
        SoundManager._in.Play("点击");
        if (cundangstate == 0) {
            // A false answer leaves the game unstarted and only shows the overwrite confirmation.
            if (SaveGame._instance.Cundang_shifou(_id)) {
                um.Star(true);
                bm.Star();
                //是否开启挑战
                if (_id == 1 || _id == 2) {
                    // Only a new game on difficulty 1 arms the challenge from -1; a loaded game
                    // keeps its restored tiaozhanstate.
                    if (tiaozhanstate == -1 && _id == 1) {
                        tiaozhanstate = 0;
                    }
                    um.TiaozhanShow(false);
                } else {
                    um.tiaozhantxt.text = "";
                    um.tiaozhantxt.transform.parent.gameObject.SetActive(false);
                }
            } else {
                ChooseManager._instance.Show("该存档已存在,开启新存档会覆盖原有存档,是否开启新存档", 2, null, "信息");
            }

        } else {
            SaveGame._instance.LoadGame(_id);
            um.Star(false);
            bm.Star();
            //是否开启挑战
            if (_id == 1 || _id == 2) {
                um.TiaozhanShow(false);
            } else {
                um.tiaozhantxt.text = "";
                um.tiaozhantxt.transform.parent.gameObject.SetActive(false);
            }
        }
    }
    // 删除某个头尾内最先的头尾
    private string removeFirstString(string text,string start,string end){
        char[] tex = text.Trim().ToCharArray();
        if (text.StartsWith(start)) {
            int num = 0;
            int index = 0;
            for (int i=1; i < tex.Length; i++) {
                if (tex[i].ToString().Equals(end)) {
                    num++;
                    if (num == 1) {
                        index = i;
                        break;
                    }
                }
            }
            text = text.Substring(index + 1);
        }
        return text;
    }
    //设置按钮响应
    public void Onshezhi(int _id) {
        switch (_id) {
            case 1:
                quanbu = shtg.isOn;
                break;
            case 2:
                shoumai = smtg.isOn;
                break;
        }
    }
    //一键上架
    public void YijianShangjia() {
        int kong = 0;               //空位数量
        int indexkong = -1;           //第一个空位下标
        int jianshang = 0;          //摊位间上架宽度
        int dao = 0;                  //背包中商品
        int z;
        //统计空位信息
        for (int i = 0; i < bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex.Length; i++) {
            if (bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[i].itemid == 0) {
                kong += 1;
                if (indexkong == -1) {
                    indexkong = i;
                }
            }
        }
        //判断背包中物品所须摊位空间
        for (int i = 0; i < bg.baglist.Count; i++) {
            jianshang += SetVolume(bg.baglist[i].id);
            if (jianshang > kong) {
                break;
            }
            dao++;
        }

        // z walks to the next free cell for each unit and each of its extra cells.
        z = indexkong;
        //添加物品
        for (int i = 0; i < kong && i < dao; i++) {
            // An empty bag slot stocks nothing.
            if (bg.baglist[i].id == 0) continue;
            // An ungraded antique gets the grade SetMoney rolls for its price.
            string gd = bg.baglist[i].gudong;
            //添加商品
            while (bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[z].itemid != 0) z++;
            // The while above moves z to a free cell; the head cell keeps the positive id and the
            // price from SetMoney.
            bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[z] =
                new ItemMoney() {
                    itemid = bg.baglist[i].id,
                    money = SetMoney(bg.baglist[i].id, ref gd),
                    gudong = gd,
                    num = 1,
                };
            //添加多格商品
            for (int j = 1; j <= SetVolume(bg.baglist[i].id) - 1; j++) {
                // z steps past the cell just written before searching again; kong drops for each
                // extra cell, which also lowers the outer loop's bound.
                z++;
                kong--;
                while (bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[z].itemid != 0) z++;
                bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[z] =
                    new ItemMoney() {
                        itemid = -bg.baglist[i].id,
                        money = 0,
                        gudong = gd,
                        num = 1,
                    };
            }
            //更新背包（写入摊位之后再扣，否则最后一件会先被清空）
            bg.Bagnum(bg.baglist[i].id, -1, bg.baglist[i].gudong);
        }
        // Rebuilds the booth display of the current district from the updated data.
        bm.BoothCreat(0, bm.type);
    }
    //物品的体积
    private int SetVolume(int _id) {
        iteminfo = ItemTxtinfo._instance.GetItemInfoById(_id);
        if (iteminfo == null) {
            return 1;
        }
        return iteminfo.volume;
    }
    //物品金额设置
    private float SetMoney(int _id, ref string gudong) {
        iteminfo = ItemTxtinfo._instance.GetItemInfoById(_id);
        if (iteminfo == null) {
            return 0;
        }
        // Markup from the grade: item types 1 to 6 use fixed values, and any other type except 7
        // keeps 0.
        float type = 0;
        if (gudong == "") {
            switch (iteminfo.itemtype) {
                case 1:
                    type = 0.2f;
                    break;
                case 2:
                    type = 0.4f;
                    break;
                case 3:
                    type = 0.6f;
                    break;
                case 4:
                    type = 0.8f;
                    break;
                case 5:
                    type = 0.3f;
                    break;
                case 6:
                    type = 0.5f;
                    break;
                case 7:
                    // The int overload returns 0 to 7, so 6 of 8 rolls (75%) give the -0.8 markup.
                    type = UnityEngine.Random.Range(0, 8);
                    if (type < 6) {
                        type = -0.8f;
                        gudong = "(假)";
                        break;
                    } else {
                        // The second roll, 0 to 15, gives -0.3 for 6 values, 0.5 for 4, 1.5 for 3,
                        // 3 for 2 and 6 for 1.
                        type = UnityEngine.Random.Range(0, 16);
                        if (type < 6) {
                            type = -0.3f;
                            gudong = "(碎片)";
                        } else if (type >= 6 && type < 10) {
                            type = 0.5f;
                            gudong = "(残缺)";
                        } else if (type >= 10 && type < 13) {
                            type = 1.5f;
                            gudong = "(瑕疵)";
                        } else if (type >= 13 && type < 15) {
                            type = 3f;
                            gudong = "(姣好)";
                        } else if (type == 15) {
                            type = 6f;
                            gudong = "(完美)";
                        }
                    }
                    break;
                default:
                    break;
            }
        } else {
            // An existing label keeps its markup; an unrecognised label leaves type 0.
            switch (gudong) {
                case "(假)":
                    type = -0.8f;
                    break;
                case "(碎片)":
                    type = -0.3f;
                    break;
                case "(残缺)":
                    type = 0.5f;
                    break;
                case "(瑕疵)":
                    type = 1.5f;
                    break;
                case "(姣好)":
                    type = 3f;
                    break;
                case "(完美)":
                    type = 6f;
                    break;
            }
        }
        if (iteminfo.shichang_money == -1f) {
            // Example: pifa 10, ratio 0.2 and markup 1.5 give 10 + 10*1.7 = 27.
            return (float)Math.Round((iteminfo.pifa_money + iteminfo.pifa_money * (type + iteminfo.ratio)), 2);
        } else {
            return iteminfo.shichang_money;
        }
    }
    //开摊关闭
    public void Boothup() {
        if (bm.boothlist[bm.type].bc != null && bm.boothlist[bm.type].bc.Count > 0) {
            if (BoothState[bm.type]) {
                Boothbtntxt.text = "开 始 摆 摊";
                um.WenbenTxt.text = "";
                StopCoroutine(coroutines[bm.type]);
            } else {
                Boothbtntxt.text = "结 束 摆 摊";
                um.WenbenTxt.text = "摆摊中...";
                DealXinxi._in.Clear();         //清除
                um.Boothshow(false);
                um.BagShow(false);
                // The handle is stored per district, so the stop branch above and Boothend can end
                // this exact coroutine.
                coroutines[bm.type] = StartCoroutine("MaijiaCreat", bm.type);
            }
            // Flipped after either branch, so the flag matches the state just entered.
            BoothState[bm.type] = !BoothState[bm.type];
        } else {
            Xinxi_ui._instance.TextShow("请先在此地租赁或购买一个摊位");
        }
    }
    //关闭协程
    public void Boothend(int ty) {
        if (coroutines[ty] != null) {
            StopCoroutine(coroutines[ty]);
        }
    }
    //设置金钱
    public bool Moneychange(float num) {
        money += num;
        if (money < 0) {
            money -= num;
            return false;
        } else {
            moneytxt.text = ((int)money).ToString();
            return true;
        }
    }
    //设置蓝星
    public bool Starschange(int num) {
        stars += num;
        if (stars < 0) {
            stars -= num;
            return false;
        } else {
            starstxt.text = stars.ToString();
            return true;
        }
    }
    //######################################################################################摆摊模块
    //过客创建
    public void Guoke(bool bol) {
        if (bol) {
            StartCoroutine("GuokeCreat");
        } else {
            StopCoroutine("GuokeCreat");
        }
    }
    private IEnumerator GuokeCreat() {
        while (true) {
            // The wait comes first, so the first passer-by appears guoke_times seconds after the
            // loop starts.
            yield return new WaitForSeconds(guoke_times);
            GameObject go = LomList._instance.GuokePop();
            go.transform.SetParent(guokecos, false);
            go.GetComponent<Dialog>().Guoke();
            // Sibling order follows height; in Unity UI, later siblings draw on top, so passers-by
            // lower down cover those above.
            go.transform.SetSiblingIndex(ListRandom(go.transform));
        }
    }
    //买家出场
    private IEnumerator MaijiaCreat(int _bt) {
        int indexchang = 0;         //遍历选择构成
        int itemid = 0;             //商品的名称
        bool shifou = false;        //判断物品是否满足该物品的购买要求
        while (true) {
            // The rate is recomputed each round and floored at 1, so the wait never exceeds 60 s.
            // Example: rlllist 2, kllist 1.5 and kladd 1 give rate 4 and a 15 s wait.
            yield return new WaitForSeconds(60 / Mathf.Max((um.rlllist[_bt] * kllist[_bt] + kladd), 1));
            //空位
            indexchang = -1;
            //遍历查询空余位置
            for (int i = 0; i < poslist[_bt].pos.Count; i++) {
                // The slot is marked before the draw, so no later round claims it; it is released
                // below if no buyer spawns.
                if (poslist[_bt].pos[i] == 0) {
                    poslist[_bt].pos[i] = 1;
                    indexchang = i;
                    break;
                }
            }
            if (indexchang != -1) {
                #region 客流量商品类型概率设置
                // Example: in district 1 with all itemtypegailvlist1 entries 0, only type 2 has
                // weight (100), so every draw is type 2. Any other district value keeps the
                // previous weights.
                switch (_bt) {
                    //美食摊位
                    case 0:
                        itemtypegailvlist[0] = 150 + itemtypegailvlist1[0];
                        itemtypegailvlist[1] = itemtypegailvlist1[1];
                        itemtypegailvlist[2] = 10 + itemtypegailvlist1[2];
                        itemtypegailvlist[3] = itemtypegailvlist1[3];
                        itemtypegailvlist[4] = 20 + itemtypegailvlist1[4];
                        itemtypegailvlist[5] = 30 + itemtypegailvlist1[5];
                        itemtypegailvlist[6] = itemtypegailvlist1[6];
                        break;
                    //小吃摊位  
                    case 1:
                        itemtypegailvlist[0] = 0 + itemtypegailvlist1[0];
                        itemtypegailvlist[1] = 100 + itemtypegailvlist1[1];
                        itemtypegailvlist[2] = 0 + itemtypegailvlist1[2];
                        itemtypegailvlist[3] = 0 + itemtypegailvlist1[3];
                        itemtypegailvlist[4] = 0 + itemtypegailvlist1[4];
                        itemtypegailvlist[5] = 0 + itemtypegailvlist1[5];
                        itemtypegailvlist[6] = 0 + itemtypegailvlist1[6];
                        break;
                    //文具摊位  
                    case 2:
                        itemtypegailvlist[0] = 10 + itemtypegailvlist1[0];
                        itemtypegailvlist[1] = 0 + itemtypegailvlist1[1];
                        itemtypegailvlist[2] = itemtypegailvlist1[2];
                        itemtypegailvlist[3] = itemtypegailvlist1[3];
                        itemtypegailvlist[4] = 80 + itemtypegailvlist1[4];
                        itemtypegailvlist[5] = 40 + itemtypegailvlist1[5];
                        itemtypegailvlist[6] = itemtypegailvlist1[6];
                        break;
                    //电子摊位  
                    case 3:
                        itemtypegailvlist[0] = 20 + itemtypegailvlist1[0];
                        itemtypegailvlist[1] = 0 + itemtypegailvlist1[1];
                        itemtypegailvlist[2] = 80 + itemtypegailvlist1[2];
                        itemtypegailvlist[3] = 60 + itemtypegailvlist1[3];
                        itemtypegailvlist[4] = 10 + itemtypegailvlist1[4];
                        itemtypegailvlist[5] = 20 + itemtypegailvlist1[5];
                        itemtypegailvlist[6] = 0 + itemtypegailvlist1[6];
                        break;
                    //通用摊位  
                    case 4:
                        itemtypegailvlist[0] = itemtypegailvlist1[0];
                        itemtypegailvlist[1] = itemtypegailvlist1[1];
                        itemtypegailvlist[2] = itemtypegailvlist1[2];
                        itemtypegailvlist[3] = itemtypegailvlist1[3];
                        itemtypegailvlist[4] = itemtypegailvlist1[4];
                        itemtypegailvlist[5] = itemtypegailvlist1[5];
                        itemtypegailvlist[6] = 100 + itemtypegailvlist1[6];
                        break;
                    default:
                        break;
                }
                #endregion
                //查找该类型列表中某个物品itemID
                itemid = Gailv(itemtypegailvlist);
                //判断摊位中是否有满足价格的该商品
                shifou = Panduan(itemid, 1, _bt);
                //如果摊位中有该物品   或者点击了全部按钮
                if (shifou || quanbu) {
                    //调取池子创建买家
                    GameObject go = LomList._instance.DialogPop();
                    //获取买家组件
                    Dialog dia = go.GetComponent<Dialog>();
                    //添加需求方法
                    dia.pos = traposlist[indexchang].position;
                    // A pooled Dialog that already has demands keeps them; only an empty one gets
                    // a new Demand for this itemid.
                    if (dia.dmlist.Count == 0) {
                        GameObject dem = LomList._instance.DemandPop();
                        dem.transform.SetParent(dia.dialog.transform, false);
                        dem.GetComponent<Demand>().Initialize(itemid, 1, _bt, dia.id);
                        dia.dmlist.Add(dem.GetComponent<Demand>());
                        dia.bmtype = dem.GetComponent<Demand>().bmtype;
                    }
                    dia.dialog.size = new Vector2(1, 1);
                    //买家设置创建动画，id
                    dia.Star(indexchang, shifou);
                    //委托执行
                    myAction += go.GetComponent<Dialog>().Show;
                } else {
                    //释放位置
                    poslist[_bt].pos[indexchang] = 0;
                }
            }
        }
    }
    //给过客列表排序
    private int ListRandom(Transform tf) {
        //新建链表获得子节点
        List<Transform> ls = new List<Transform>();
        // Collects every child of guokecos, including tf, sorted by descending localPosition.y;
        // tf's index in that order becomes its sibling index. Example: ys 50 and -20 plus a new tf
        // at 10 give index 1.
        for (int i = 0; i < guokecos.childCount; i++) {
            ls.Add(guokecos.GetChild(i));
        }
        //给链表划分从上到下的排序规则
        ls.Sort((x, y) => y.localPosition.y.CompareTo(x.localPosition.y));
        //返回该过客子物体的序号
        return ls.IndexOf(tf);
    }
    //判断物品满足该价格买家的需求，未考虑需求量
    public bool Panduan(int id, float gr, int _bt) {
        // Returns true at the first cell in any booth of the district holding exactly this id at
        // or below Setid(id)*gr.
        for (int i = 0; i < bm.boothlist[_bt].bc.Count; i++) {
            for (int j = 0; j < bm.boothlist[_bt].bc[i].Boothindex.Length; j++) {
                if (bm.boothlist[_bt].bc[i].Boothindex[j].itemid == id && bm.boothlist[_bt].bc[i].Boothindex[j].money <= Setid(id) * gr) {
                    return true;
                }
            }
        }
        return false;
    }
    //摊位统计
    public List<int> ItemidCreat(int _bt) {
        // Every cell id across the district's booths, in booth then cell order, including 0 for
        // empty cells and negative ids for extra cells.
        List<int> itemid = new List<int>();
        for (int i = 0; i < bm.boothlist[_bt].bc.Count; i++) {
            for (int j = 0; j < bm.boothlist[_bt].bc[i].Boothindex.Length; j++) {
                itemid.Add(bm.boothlist[_bt].bc[i].Boothindex[j].itemid);
            }
        }
        return itemid;
    }
    //类型抽卡概率   
    public float Gailv1() {
        // Draws from 0 up to the last band's max and returns the first band containing the draw,
        // or 1 if none does.
        float rd = UnityEngine.Random.Range(0, gl[gl.Count - 1].max + 1);
        for (int i = 0; i < gl.Count; i++) {
            if (rd >= gl[i].min && rd < gl[i].max) {
                return gl[i].typeid;
            }
        }
        return 1;
    }
    //抽卡概率
    public int Gailv(int[] list) {
        // Two-stage weighted draw. First it picks an item type from list (index i gives type i+1,
        // zero weights skipped) over cumulative [min,max) ranges. Then it picks an id among that
        // type's items, weighted by gailv. Example: {150,0,10} gives type 1 over [0,150) and type
        // 3 over [150,160), so a roll of 155 picks type 3.
        List<typegailv> il = new List<typegailv>();
        float rd = 0;
        int rd1 = 0;
        int rd2 = 0;
        for (int i = 0; i < list.Length; i++) {
            if (list[i] != 0) {
                il.Add(new typegailv() { typeid = i + 1, min = (int)rd, max = (int)rd + list[i] });
                rd += list[i];
            }
        }
        // At least one weight must be non-zero, since the last entry of il is read directly.
        rd2 = UnityEngine.Random.Range(0, il[il.Count - 1].max);
        for (int i = 0; i < il.Count; i++) {
            if (rd2 >= il[i].min && rd2 < il[i].max) {
                rd = il[i].typeid;
                break;
            }
        }
        //子类型生成概率
        List<typegailv> il1 = new List<typegailv>();
        // Item ids are read as dictionary keys 1 to Count, so they must run consecutively from 1.
        for (int i = 1; i <= ItemTxtinfo._instance.IteminfoDict.Count; i++) {
            if (ItemTxtinfo._instance.IteminfoDict[i].itemtype == rd && ItemTxtinfo._instance.IteminfoDict[i].gailv > 0) {
                il1.Add(new typegailv() { typeid = ItemTxtinfo._instance.IteminfoDict[i].id, min = rd1, max = rd1 + ItemTxtinfo._instance.IteminfoDict[i].gailv });
                rd1 += ItemTxtinfo._instance.IteminfoDict[i].gailv;
            }
        }
        //列表权重为0则返回错误
        if (il1.Count == 0) {
            return -1;
        }
        rd2 = UnityEngine.Random.Range(0, il1[il1.Count - 1].max);
        for (int i = 0; i < il1.Count; i++) {
            if (rd2 >= il1[i].min && rd2 < il1[i].max) {
                rd2 = (int)il1[i].typeid;
                break;
            }
        }
        return rd2;
    }
    //物品价格设置
    private float Setid(int id) {
        iteminfo = ItemTxtinfo._instance.GetItemInfoById(id);
        if (iteminfo == null) {
            return 0;
        }
        if (iteminfo.shichang_money == -1f) {
            //为市场价
            return (iteminfo.pifa_money + Mathf.Round(iteminfo.pifa_money * (1 + (50 - iteminfo.gailv) / 100f) / 2));
        } else {
            return iteminfo.shichang_money;
        }
    }
    //物品类型读取
    private float SetType(int id) {
        iteminfo = ItemTxtinfo._instance.GetItemInfoById(id);
        if (iteminfo == null) {
            return 0;
        }
        return iteminfo.itemtype;
    }
}
