/*
 * Drives a single item panel in one of four modes set by buy: 0 buys at wholesale with money or
 * stars, 1 sells bag units back, 2 puts bag units on the current booth at a typed price, and 3
 * takes booth units back into the bag. Show sets the mode and unit price. Num re-reads the count,
 * and in mode 2 the price, after each edit, setting status and a hint. BuySell runs the mode's
 * action only while status is true. The actions change the bag through Bagnum, money and stars
 * through GameManager, and booth cells through both BoothManager data and the Item views under
 * booth_cos.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Goumai_Panel : MonoBehaviour {
    public static Goumai_Panel _instance;                           //实例化
    public Text nametxt;                                            //物品名称
    public Text pifatxt;                                            //批发单价
    public Text addtxt;                                             //合计价格
    public Text Tishitxt;                                           //提醒框
    public Text Shoujiatxt;                                         //售甲物品文字
    public GameObject addobj, jianobj;                              //加减按钮
    /// <summary>
    /// Count times unit price, or count times typed price in mode 2; Buy charges it and Sell pays
    /// it.
    /// </summary>
    public float addmoney;                                          //金额变化
    public int itemid;                                              //物品名ID      
    public string gudong;                                           //物品古董属性
    public float pifa_money;                                        //物品批发价
    public int num;                                                 //物品数量
    /// <summary>
    /// Any value other than 0 to 3 still shows the panel, but BuySell then does nothing.
    /// </summary>
    public int buy;                                                 //购买还是贩卖
    /// <summary>
    /// Recomputed by Num on each change; while false, BuySell does nothing.
    /// </summary>
    public bool status;                                             //购买状态
    public Item items;                                              //物品类
    public BagManager bg;                                           //背包类
    public BoothManager bm;                                         //摊位类              
    public InputField inputfield;                                   //数量文字
    public InputField infid;                                        //输出售价的文字
    /// <summary>
    /// Most units one booth cell can stack; Sellbooth only fills cells below this count.
    /// </summary>
    public int boothnum;
    /// <summary>
    /// Hides the panel at start, so it stays closed until Show.
    /// </summary>
    private void Awake() {
        _instance = this;
        gameObject.SetActive(false);
    }
    //贩卖与购买初始化
    public void Show(Item item, int by = 0) {
        gameObject.SetActive(true);
        items = item;
        num = 0;
        addmoney = 0;
        itemid = item.id;
        gudong = item.gudong;
        nametxt.text = item.itemname;
        buy = by;
        addtxt.gameObject.SetActive(true);
        Shoujiatxt.gameObject.SetActive(false);
        infid.gameObject.SetActive(false);
        if (buy == 0) {
            //购买状态
            if (item.lanxing > 0) {
                pifa_money = item.lanxing;
                pifatxt.text = "批发单价:✰" + pifa_money.ToString();

            } else {
                pifa_money = item.pifa_money;
                pifatxt.text = "批发单价:$" + Math.Round(pifa_money, 2).ToString();
            }

        } else if (buy == 1) {
            //贩卖状态
            pifa_money = item.pifa_money / 10f;
            // Selling back pays a tenth of wholesale; e.g. pifa 25 sells at 2.5 each.
            pifatxt.text = "出售单价:$" + Math.Round(pifa_money, 2).ToString();
        } else if (buy == 2) {
            //售甲状态
            addtxt.gameObject.SetActive(false);
            Shoujiatxt.gameObject.SetActive(true);
            infid.gameObject.SetActive(true);
            // The typed price starts at market price, and the count is prefilled from the last bag
            // entry with this id.
            pifa_money = item.shichang_money;
            pifatxt.text = "市场价:$" + Math.Round(pifa_money, 2).ToString();
            infid.text = pifa_money.ToString();
            for (int i = 0; i < bg.baglist.Count; i++) {
                if (bg.baglist[i].id == itemid) {
                    inputfield.text = bg.baglist[i].num.ToString();
                }
            }
            status = false;
        } else if (buy == 3) {
            //售甲下架状态
            addtxt.gameObject.SetActive(false);
            // Take-back mode prefills the count from the clicked item's num.
            inputfield.text = item.num.ToString();
        }
        Num();
    }
    //数量变化
    public void Num() {
        //方法状态
        Tishitxt.text = "";
        status = true;

        // Text that does not parse sets status false and returns early with a hint, so BuySell
        // does nothing.
        try {
            if (buy == 2) {
                addmoney = float.Parse(infid.text) * int.Parse(inputfield.text);
            } else {
                addmoney = pifa_money * int.Parse(inputfield.text);
            }
            num = int.Parse(inputfield.text);
        } catch (Exception) {
            Tishitxt.text = "请输入正确的数字";
            status = false;
            return;
        }
        // Type-7 items allow a count of 1 only.
        if (items.itemtype == 7 && num > 1) {
            status = false;
            Tishitxt.text = "该商品不能批量购买";
        }
        // Checks run in order and each can overwrite Tishitxt, so the hint shown comes from the
        // last failing check.
        if (num <= 0) {
            status = false;
            Tishitxt.text = "数量不能为零";
        }
        // Mode 2 hides addtxt, so only the other modes refresh the total label.
        if (buy != 2) {
            addtxt.text = "合计:$" + Math.Round(addmoney, 2).ToString();
        }
        //贩卖物品
        if (buy == 1) {
            //数量不足
            for (int i = 0; i < bg.baglist.Count; i++) {
                // Every bag entry with this id is checked; any one holding fewer than num blocks
                // the sale.
                if (bg.baglist[i].id == itemid && num > bg.baglist[i].num) {
                    status = false;
                    Tishitxt.text = "贩卖数量已超过所具有的数量";
                }
            }
        } else if (buy == 0) {
            //购买物品
            if (items.lanxing > 0) {
                //钱不足
                if (GameManager._instance.stars < addmoney) {
                    status = false;
                    Tishitxt.text = "蓝星不足";
                }
            } else {
                if (GameManager._instance.money < addmoney) {
                    status = false;
                    Tishitxt.text = "金币不足";
                }
            }
        } else if (buy == 2) {
            //售甲背包数量不足
            for (int i = 0; i < bg.baglist.Count; i++) {
                if (bg.baglist[i].id == itemid && num > bg.baglist[i].num) {
                    status = false;
                    Tishitxt.text = "上架数量已超过所具有的数量";
                }
            }
        } else if (buy == 3) {
            int shuliang = 0;
            //售甲贩卖统计
            for (int i = 0; i < bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex.Length; i++) {
                if (bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[i].itemid == itemid) {
                    shuliang += bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[i].num;
                }
            }
            if (num > shuliang) {
                status = false;
                Tishitxt.text = "下架数量已超过所具有的数量";
            }
        }
    }
    //加一相关操作
    public void NumAdd(int _num) {
        // Changes the count by _num and revalidates; if the text does not parse, nothing changes.
        // Counts of 0 or below are left for Num to flag.
        try {
            inputfield.text = (int.Parse(inputfield.text) + _num).ToString();
            Num();
        } catch { }
    }
    //加钱相关操作
    public void MoneyAdd(float _ad) {
        // Scales the typed price by 1+_ad and rounds up. Example: 99 with _ad 0.5 gives 148.5,
        // shown as 149.
        try {
            infid.text = Mathf.Ceil(float.Parse(infid.text) * (1 + _ad)).ToString();
            Num();
        } catch { }
    }
    //点击购买按钮 
    public void BuySell() {
        if (status) {
            //购买
            if (buy == 0) {
                Buy();
            } else if (buy == 1) {
                //贩卖        
                Sell();
            } else if (buy == 2) {
                //售甲上架
                Sellbooth();
            } else if (buy == 3) {
                //售甲下架
                Shouhui();
            }
        }
    }
    //购买
    public void Buy() {
        // Closes the panel first; nothing is charged when Bagnum reports failure.
        gameObject.SetActive(false);
        //背包添加
        if (bg.Bagnum(itemid, num, gudong)) {
            // Outside bm.type 6, the source Item is reset to id 0 after a successful purchase.
            if (bm.type != 6) {
                items.Initialize(0, "", -1, -1);
            }
            if (items.lanxing > 0) {
                GameManager._instance.Starschange(-(int)addmoney);
            } else {
                GameManager._instance.Moneychange(-addmoney);
            }

        }
    }
    //贩卖
    public void Sell() {
        // Removes num units of this id and grade, then pays addmoney; Num has already refused
        // counts above what the bag holds.
        gameObject.SetActive(false);
        bg.Bagnum(itemid, -num, gudong);
        GameManager._instance.Moneychange(addmoney);
    }
    //售甲上架
    public void Sellbooth() {
        // kongobj holds head cells of this item below boothnum units plus empty cells. kongitem holds
        // this item's extra cells below boothnum plus empty cells. Empty cells appear in both lists.
        List<Item> kongobj = new List<Item>();
        List<Item> kongitem = new List<Item>();
        int chushu;
        for (int i = 0; i < bm.booth_cos.childCount; i++) {
            Item it = bm.booth_cos.GetChild(i).GetComponent<Item>();
            if (!it.gameObject.activeSelf) continue;
            if (it.id == items.id && it.num < boothnum) {
                kongobj.Add(it);
            } else if (it.id == -items.id && it.num < boothnum) {
                kongitem.Add(it);
            }
        }
        // Empty cells go after the partly filled ones, so units stack onto existing cells of this
        // item before new cells open.
        for (int i = 0; i < bm.booth_cos.childCount; i++) {
            Item it = bm.booth_cos.GetChild(i).GetComponent<Item>();
            if (!it.gameObject.activeSelf) continue;
            if (it.id == 0) {
                kongobj.Add(it);
                kongitem.Add(it);
            }
        }
        // Needs at least one head candidate and enough cells for max(num/boothnum,1) units of
        // volume cells, with empty cells counted in both lists. Example: num 5, boothnum 3 and
        // volume 2 need 1*2 = 2 cells.
        if (kongobj.Count <= 0 || kongobj.Count + kongitem.Count < Mathf.Max((num / boothnum), 1) * items.volume) {
            Tishitxt.text = "摊位空间已满";
        } else {
            chushu = 0;
            for (int i = 0; i < num; i++) {
                chushu = items.volume;
                // The head candidate leaves kongitem, so one cell cannot serve as both head and
                // extra for the same unit.
                if (kongobj.Count > 0) kongitem.Remove(kongobj[0]);
                if (kongobj.Count > 0 && items.volume - 1 <= kongitem.Count) {
                    bg.Bagnum(itemid, -1, gudong);
                    // Each unit goes to kongobj[0]: its num rises by 1, its price comes from the
                    // typed field, and its id comes from ItemIcon._instance.
                    bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongobj[0].index] =
                        new ItemMoney() {
                            itemid = ItemIcon._instance.id,
                            money = float.Parse(infid.text),
                            gudong = gudong,
                            num = bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongobj[0].index].num + 1,
                        };
                    kongobj[0].Initialize(ItemIcon._instance.id, ItemIcon._instance.gudong, -1, -1);
                    kongobj[0].Dingjia(bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongobj[0].index].num);
                    //摊位已满移除空
                    if (bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongobj[0].index].num == boothnum) {
                        // A cell that reaches boothnum stops being a head candidate, so the next
                        // unit uses the next partial or empty cell.
                        kongobj.Remove(kongobj[0]);
                    }
                    // Extra cells take the negated id and a rising count, and each is dropped from
                    // kongobj so it never becomes a head. A full one leaves kongitem with j and
                    // chushu stepped back, so volume-1 cells are still written per unit.
                    for (int j = 0; j < chushu - 1; j++) {
                        bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongitem[j].index] =
                        new ItemMoney() {
                            itemid = -ItemIcon._instance.id,
                            money = 0,
                            gudong = gudong,
                            num = bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongitem[j].index].num + 1,
                        };
                        kongitem[j].Initialize(-ItemIcon._instance.id, ItemIcon._instance.gudong, -1, -1);
                        kongitem[j].Dingjia(bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongitem[j].index].num);
                        //摊位已满移除空
                        kongobj.Remove(kongitem[j]);
                        if (bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongitem[j].index].num == boothnum) {
                            kongitem.Remove(kongitem[j]);
                            j--;
                            chushu--;
                        }
                    }
                    gameObject.SetActive(false);
                } else {
                    // The loop stops at the first unit without room; units already placed stay on
                    // the booth, and their bag units stay removed.
                    Tishitxt.text = "该摊位剩余空间不足";
                    break;
                }
            }
        }
    }
    //售甲下架
    public void Shouhui() {
        gameObject.SetActive(false);
        List<Item> kongobj = new List<Item>();
        List<Item> kongitem = new List<Item>();
        int chushu;
        for (int i = 0; i < bm.booth_cos.childCount; i++) {
            Item it = bm.booth_cos.GetChild(i).GetComponent<Item>();
            if (!it.gameObject.activeSelf) continue;
            if (it.id == itemid) {
                kongobj.Add(it);
            } else if (it.id == -itemid) {
                //物品统计
                kongitem.Add(it);
            }
        }
        chushu = 0;
        for (int i = 0; i < num; i++) {
            chushu = items.volume;
            // Stops at the first unit the bag refuses, so the rest stay on the booth.
            if (!bg.Bagnum(itemid, 1, gudong)) {
                break;
            }
            // The cell is read, changed, and written back to the booth data, then Dingjia
            // refreshes the view's count.
            ItemMoney ss = bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongobj[i].index];
            ss.num--;
            if (ss.num <= 0) {
                ss.itemid = 0;
                ss.money = 0;
                ss.gudong = "";
                kongobj[i].Initialize(0, "", -1, -1);
            }
            bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongobj[i].index] = ss;
            kongobj[i].Dingjia(bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongobj[i].index].num);
            //摊位不为空则继续从该格收回
            if (ss.num > 0) {
                // While the cell still holds units, num and i both step back, so the next unit
                // comes from the same cell and the loop still ends after the original count.
                // Example: num 3 on a cell of 5 leaves 2.
                num -= 1;
                i--;
            }

            // Each returned unit lowers every extra cell by one; cells reaching 0 are cleared and
            // leave kongitem, with j and chushu stepped back as in Sellbooth.
            for (int j = 0; j < chushu - 1; j++) {
                bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongitem[j].index] =
                new ItemMoney() {
                    itemid = -ItemIcon._instance.id,
                    money = 0,
                    gudong = gudong,
                    num = bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongitem[j].index].num - 1,
                };
                kongitem[j].Dingjia(bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongitem[j].index].num);
                kongobj.Remove(kongitem[j]);
                if (bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongitem[j].index].num <= 0) {
                    bm.boothlist[bm.type].bc[bm.Boothindex].Boothindex[kongitem[j].index] =
                        new ItemMoney() {
                            itemid = 0,
                            money = 0,
                            gudong = "",
                            num = 0,
                        };
                    kongitem[j].Initialize(0, "", -1, -1);
                    kongitem.Remove(kongitem[j]);
                    j--;
                    chushu--;
                }
            }
        }
    }
}
