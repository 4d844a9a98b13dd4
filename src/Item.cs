/*
 * Represents one grid slot that can show a good, its prices and its antique grade. Initialize
 * fills the slot from the item table through Setid, picks its sprite from gm.itemimglist and then
 * sets the price text for its state. The pointer and drag handlers pass the good to the shared
 * ItemIcon drag ghost and the Item_xinxi tooltip. When a drag ends, this slot's state together
 * with the state of ItemIcon.item chooses a Goumai_Panel mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {
    //商品ID
    public int id;
    //格子排列数
    public int index;
    //商品ID类型
    public int itemtype;
    public int volume;
    //商品名
    public string itemname;
    public string itembase;
    //两种价钱
    public float pifa_money;
    public float shichang_money;
    public float dingjia_money;
    //概率
    public float gailv;
    //蓝星
    public int lanxing;
    //古董
    public string gudong;

    public Image img;
    public Text moneytxt;
    public int num;
    public GameManager gm;
    public BoothManager bm;
    public BagManager bg;
    /*
     * 四种状态
     * -1 店铺黑背景未解锁
     * 0 放物品格子
     * 1 店铺黑背景已解锁
     * 2 物品（带价钱）
     * */
    public int itempar;
    Items iteminfo;
    /// <summary>
    /// par and ind overwrite itempar and index only when they are non-negative, so the default of
    /// -1 keeps the slot's current state and position. Setid must run before Dingjia, because the
    /// state-0 price text uses the pifa_money set there.
    /// </summary>
    public void Initialize(int number,string _gd,int par=-1,int ind = -1) {
        itemname = "";
        gudong = _gd;
        
        id = number;
        if (par >= 0) {
            itempar = par;
        }
        if (ind >=0) {
            index = ind;
        }
        Setid();//初始化物品
        cardimg();//物品图片
        Dingjia();
    }
    /// <summary>
    /// Stores mon as the set price, so a call with no argument resets it to 0. In state 2 the price
    /// is also truncated into num: 12.75 gives num 12 and the text 12.75. State 0 shows the
    /// wholesale price instead, and other states leave the text unchanged.
    /// </summary>
    public void Dingjia(float mon = 0){
        dingjia_money = mon;

        if (itempar == 2)
        {
            num = (int)mon;
            moneytxt.text = (System.Math.Round(dingjia_money, 2)).ToString();
        }
        else if (itempar == 0)
        {
            moneytxt.text = (System.Math.Round(pifa_money, 2)).ToString();

        }
    }
    private void Setid() {
        iteminfo = ItemTxtinfo._instance.GetItemInfoById(id);
        // An id that is not in the table leaves the fields from the slot's previous use in place,
        // except itemname, which Initialize has already cleared.
        if (iteminfo == null) {
            return;
        }
        itemtype = iteminfo.itemtype;
        itembase = iteminfo.itembase;
        pifa_money = iteminfo.pifa_money;
        // gd is the grade markup that is added to the table's ratio when the market price is
        // derived below.
        float gd = 0;
        // An empty grade rolls a new one. A saved grade is mapped back to its fixed markup in the
        // else branch, so a re-created good keeps its price. Types 1 to 6 get a fixed markup and
        // no grade label.
        if (gudong == "") {
            switch (itemtype) {
                case 1:
                    gd = 0.2f;
                    break;
                case 2:
                    gd = 0.4f;
                    break;
                case 3:
                    gd = 0.6f;
                    break;
                case 4:
                    gd = 0.8f;
                    break;
                case 5:
                    gd = 0.3f;
                    break;
                case 6:
                    gd = 0.5f;
                    break;
                case 7:
                    // The integer Range excludes its top value, so this roll is 0 to 7. Six of the
                    // eight values (0 to 5) give the -0.8 markup.
                    gd = UnityEngine.Random.Range(0, 8);
                    if (gd < 6)
                    {
                        gd = -0.8f;
                        gudong = "(假)";
                    }
                    else {
                        // The second roll is 0 to 15. It gives -0.3 for 6 of the 16 values, 0.5
                        // for 4, 1.5 for 3, 3.0 for 2 and 6 only for 15.
                        gd = UnityEngine.Random.Range(0, 16);
                        if (gd < 6)
                        {
                            gd = -0.3f;
                            gudong = "(碎片)";
                        }
                        else if (6 <= gd && gd < 10)
                        {
                            gd = 0.5f;
                            gudong = "(残缺)";
                        }
                        else if (10 <= gd && gd < 13)
                        {
                            gd = 1.5f;
                            gudong = "(瑕疵)";
                        }
                        else if (13 <= gd && gd < 15)
                        {
                            gd = 3.0f;
                            gudong = "(姣好)";
                        }
                        else if (15 == gd)
                        {
                            gd = 6f;
                            gudong = "(完美)";
                        }
                    }
                    break;
            }
        }
        else {
            // A label that is not in this list leaves gd at 0.
            switch (gudong) {
                case "(假)":gd = -0.8f; break;
                case "(碎片)": gd = -0.3f; break;
                case "(残缺)": gd = 0.5f; break;
                case "(瑕疵)": gd = 1.5f; break;
                case "(姣好)": gd = 3.0f; break;
                case "(完美)": gd = 6f; break;
            }
        }
        itemname = iteminfo.itemname;
        // A table market price of -1 means the price is derived: wholesale times (1 + gd + ratio),
        // rounded to 2 places. For example, wholesale 100, type 2 (gd 0.4) and ratio 0.1 give 150.
        if (iteminfo.shichang_money == -1)
        {
            shichang_money = (float)(System.Math.Round(pifa_money + pifa_money * (gd + iteminfo.ratio),2));
        }
        else {
            shichang_money = iteminfo.shichang_money;
        }
        volume = iteminfo.volume;
        gailv = iteminfo.gailv;
        lanxing = iteminfo.lanxing;
    }

    private void cardimg() {
        // Id 0 is an empty slot and hides the image. A negative id is drawn at half alpha but uses
        // the sprite of its absolute id.
        if (id != 0)
        {
            if (id < 0) {
                img.color = new Color(1, 1, 1, 0.5f);
            }
            else {
                img.color = new Color(1, 1, 1, 1f);
            }
            img.enabled = true;
            for (int i = 0; i < gm.itemimglist.Count; i++)
            {
                if (gm.itemimglist[i].id == System.Math.Abs(id))
                {
                    img.sprite = gm.itemimglist[i].CardFaceArtwork;
                    return;
                }
            }
            // When no entry matches, the first sprite in the list is used, so itemimglist must not
            // be empty.
            img.sprite = gm.itemimglist[0].CardFaceArtwork;
        }
        else {
            img.enabled = false;
            img.sprite = null;
        }
    }
    //开始拖拽
    public void OnBeginDrag()
    {
        // Empty (0) and negative ids cannot start a drag.
        if (id > 0) {
            ItemIcon._instance.Initialize(id,gudong,itempar,volume, transform.position);
        }
    }
    //拖拽中
    public void OnDrag()
    {
        ItemIcon._instance.Move();
    }
    public void OnPointerEnter()
    {
        if (id > 0) {
            Item_xinxi._instance.Show(this);
        }
    }
    public void OnPointerExit()
    {
        // Hides the tooltip unconditionally, even when it was never shown for this slot.
        Item_xinxi._instance.gameObject.SetActive(false);
    }

    public void OnEndDrag()
    {
        // The drag ghost is hidden on every path. A Goumai_Panel mode is chosen only when
        // ItemIcon.item is set and this slot holds a positive id.
        if (ItemIcon._instance.item != null && id > 0)
        {

            // Pairs of this slot's state and ItemIcon.item's state pick the mode. 0 with 1 gives
            // mode 0, 1 with 0 gives mode 1, 1 with 2 gives mode 2 when that item's id is
            // non-negative, and 2 with 1 gives mode 3. Any other pair opens nothing.
            switch (itempar)
            {
                case 0:
                    if (ItemIcon._instance.item.itempar == 1)
                    {
                        Goumai_Panel._instance.Show(this,0);
                    }
                    break;
                case 1:
                    if (ItemIcon._instance.item.itempar == 2 && ItemIcon._instance.item.id >= 0)
                    {
                        Goumai_Panel._instance.Show(this,2);
                    }
                    else if (ItemIcon._instance.item.itempar == 0) {
                        Goumai_Panel._instance.Show(this,1);
                    }
                    break;
                case 2:
                    if (ItemIcon._instance.item.itempar == 1)
                    {
                        Goumai_Panel._instance.Show(this,3);
                    }
                    break;
                default:
                    break;
            }
            ItemIcon._instance.gameObject.SetActive(false);
        }
        else
        {
            ItemIcon._instance.gameObject.SetActive(false);
        }
    }
}
