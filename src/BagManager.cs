/*
 * Keeps the player's bag as a list of slots (item id, gudong string, count) and mirrors it into
 * pooled Item cells under bag_cos. BoothCreat sends every current cell back to the LomList pool
 * and pops one cell per slot. It shows all slots when the dropdown is at 0, otherwise only slots
 * whose item type, looked up through ItemTxtinfo, equals the dropdown value. Bagnum adds a signed
 * count to a matching stack or opens a new stack in the first empty slot, and Kuorong buys five
 * more slots. The pointer handlers point ItemIcon at a bag cell so a drop lands on the bag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class BagManager : MonoBehaviour {

    public List<BagClass> baglist = new List<BagClass>();
    public Transform bag_cos;
    public Transform bagbtn_cos;
    public Text Kuorongtxt;
    public Dropdown dn;
    public GameManager gm;
    public UiManager um;
    private Items iteminfo;
    // Use this for initialization
    void Start()
    {
        BoothCreat();
    }

    public void BoothCreat()
    {
        // The expansion price grows in steps of five slots: 10 slots show 10/5*200 = $400, and
        // integer division makes 12 slots show $400 too.
        Kuorongtxt.text = "扩容$" + (baglist.Count / 5 * 200);
        // All old cells go back to the pool before new ones are popped, so no cell from an earlier
        // filter stays on screen; walking from the last child down keeps each index valid while
        // the children change.
        for (int i = bag_cos.childCount - 1; i >= 0; i--)
        {
            LomList._instance.ItemPush(bag_cos.GetChild(i).gameObject);
        }
        for (int i = 0; i < baglist.Count; i++)
        {
            if (dn.value == 0)
            {
                GameObject pool = LomList._instance.ItemPop();
                pool.transform.SetParent(bag_cos, false);
                // The last argument is the slot index, which Bagnum compares with Item.index to
                // find the cell that shows slot i. The third argument is 1 here and 2 in the booth
                // view.
                pool.GetComponent<Item>().Initialize(baglist[i].id, baglist[i].gudong, 1, i);
                pool.GetComponent<Item>().moneytxt.text = baglist[i].num.ToString();
            }
            else
            {
                // Setid gives type 0 to an id that has no item info, so such a slot shows only in
                // the unfiltered view.
                if (dn.value == Setid(baglist[i].id))
                {
                    GameObject pool = LomList._instance.ItemPop();
                    pool.transform.SetParent(bag_cos, false);
                    pool.GetComponent<Item>().Initialize(baglist[i].id, baglist[i].gudong, 1, i);
                    pool.GetComponent<Item>().moneytxt.text = baglist[i].num.ToString();
                }
            }
        }
    }

    /// <summary>
    /// num may be negative to take items out. A stack matches only if both id and gudong match, so
    /// one item with two gudong strings fills two slots. Example: a slot holds id 7 with num 3, and
    /// Bagnum(7, -3, gd) takes it to 0 and clears its id. Returns false for itemid 0 or when no
    /// empty slot is left, otherwise true.
    /// </summary>
    public bool Bagnum(int itemid, int num, string _gd)
    {
        if (itemid == 0)
            return false;
        bool bo = true;
        for (int i = 0; i < baglist.Count; i++)
        {
            if (baglist[i].id == itemid && baglist[i].gudong == _gd)
            {
                bo = false;
                baglist[i].num = baglist[i].num + num;
                // Under a type filter cell i is not slot i: the shown cell of slot i has index i.
                foreach (Item it in bag_cos.GetComponentsInChildren<Item>(true))
                    if (it.index == i && it.gameObject.activeSelf) it.moneytxt.text = baglist[i].num.ToString();
                // A stack at zero or below turns into an empty slot (id 0) that a later add can
                // reuse; the rebuilt view follows the filter.
                if (baglist[i].num <= 0)
                {
                    baglist[i].id = 0;
                    BoothCreat();
                }
            }
        }
        // bo is still true only when no stack matched id and gudong.
        if (bo)
        {
            // A negative itemid with no match changes nothing and still returns true.
            if (itemid > 0)
            {
                bool bo2 = false;
                for (int i = 0; i < baglist.Count; i++)
                {
                    if (baglist[i].id == 0)
                    {
                        bo2 = true;
                        // A new stack starts at num but never below 1: Bagnum(5, -2, gd) on a bag
                        // without item 5 makes a stack of 1.
                        baglist[i] = new BagClass() { id = itemid, num = Mathf.Max(1, num), gudong = _gd };
                        BoothCreat();
                        break;
                    }
                }
                if (!bo2)
                {
                    Xinxi_ui._instance.TextShow("背包已满!!");//无法放置物品
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Maps an item id to its itemtype, which the dropdown filter compares against; 0 when
    /// ItemTxtinfo has no info for the id. The lookup result is kept in the iteminfo field.
    /// </summary>
    private int Setid(int id)
    {
        this.iteminfo = ItemTxtinfo._instance.GetItemInfoById(id);
        if (iteminfo == null)
            return 0;
        else
            return iteminfo.itemtype;
    }

    public void Kuorong()
    {
        // The price is taken from the slot count before the five new slots are added, so it
        // matches the label BoothCreat wrote. Slots are added only if Moneychange reports success.
        if (gm.Moneychange(-(baglist.Count / 5 * 200)))
        {
            for (int i = 0; i < 5; i++)
            {
                // New slots have id 0, which Bagnum treats as free; their gudong stays null.
                baglist.Add(new BagClass() { id = 0, num = 0 });
            }
            BoothCreat();
        }
        else
            Xinxi_ui._instance.TextShow("金币不足");
    }

    public void OnPointerEnter()
    {
        // A filter that shows nothing can leave the bag with no cell: a hidden empty bag cell still
        // marks the drop as onto the bag.
        if (bag_cos.childCount == 0)
        {
            GameObject pool = LomList._instance.ItemPop();
            pool.transform.SetParent(bag_cos, false);
            pool.GetComponent<Item>().Initialize(0, "", 1);
            LomList._instance.ItemPush(pool);
        }
        // Points the drag icon at the first bag cell, which may be the hidden placeholder made
        // just above.
        ItemIcon._instance.item = bag_cos.GetChild(0).GetComponent<Item>();
    }

    public void OnPointerExit()
    {
        // Leaving the bag clears the drop target.
        ItemIcon._instance.item = null;
    }

}

/// <summary>
/// One bag slot; id 0 marks it as empty and free for Bagnum.
/// </summary>
[System.Serializable]
public class BagClass
{
    //背包物品信息
    public int id;//id
    /// <summary>
    /// Compared together with id, so it forms part of a stack's identity.
    /// </summary>
    public string gudong;
    public int num;//数量
}
