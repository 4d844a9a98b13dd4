/*
 * Runs the booth market and the player's own booths. Myboothlist records each rented or owned
 * booth as a Boothstate (id, state, district type). bm.boothlist[type].bc holds one cell array for
 * each booth that can be used for selling, and Zuling and Buy keep the two in step. BoothitemCreat
 * switches a panel of pooled BoothItem cards between the market and the player's booths in the
 * current district. The card picked through BoothItem.Choose becomes bi, and TextShow labels the
 * two action buttons by its state. Zuling and Buy apply the state change, redraw the booth view
 * and clear bi.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class BoothShichang : MonoBehaviour
{
    /// <summary>
    /// Ids of the booths for sale, passed to BoothItem.Setid when the market is shown.
    /// </summary>
    public List<int> boothlist;
    /// <summary>
    /// Records are found by building a Boothstate with the same id, state and type and passing it
    /// to Remove or IndexOf.
    /// </summary>
    public List<Boothstate> Myboothlist;
    public Transform boothitemcos;
    /// <summary>
    /// True while the market list is shown, false while the player's booths are shown.
    /// </summary>
    public bool Type;
    public Text typetxt;
    public Text txt;
    public Text zutxt;
    public Text buytxt;
    public List<BoothitemMoney> bimlist;
    public BoothItem bi= null;
    public BoothManager bm;

    /// <summary>
    /// Both branches leave Type as the opposite of its old value, so each call toggles the view
    /// whatever the argument. With Type true, a call with true or with false shows the player's
    /// booths.
    /// </summary>
    public void BoothitemCreat(bool type)
    {
        // The cards are rebuilt, so the selection and button labels are reset.
        bi = null;
        zutxt.text = "租赁";
        buytxt.text = "购买";
        if (Type != type)
        {
            Type = type;
            if (type)
            {
                for (int i = boothitemcos.childCount - 1; i >= 0; i--)
                {
                    LomList._instance.BoothitemPush(boothitemcos.GetChild(i).gameObject);
                }
                for (int i = 0; i < boothlist.Count; i++)
                {
                    GameObject pool = LomList._instance.BoothitemPop();
                    pool.GetComponent<BoothItem>().Setid(boothlist[i]);
                    pool.transform.SetParent(boothitemcos, false);
                }
                typetxt.text = "摊位市场";
                txt.text = "已购买/租赁";
            }
            else
            {
                for (int i = boothitemcos.childCount - 1; i >= 0; i--)
                {
                    LomList._instance.BoothitemPush(boothitemcos.GetChild(i).gameObject);
                }
                for (int i = 0; i < Myboothlist.Count; i++)
                {
                    // Only booths of the district currently open in BoothManager are listed.
                    if (Myboothlist[i].type == bm.type)
                    {
                        GameObject pool = LomList._instance.BoothitemPop();
                        pool.GetComponent<BoothItem>().Setid(Myboothlist[i].id, Myboothlist[i].state);
                        pool.transform.SetParent(boothitemcos, false);
                    }
                }
                typetxt.text = "我的摊位";
                txt.text = "摊位市场";
            }
        }
        else
        {
            Type = !type;
            if (Type)
            {
                for (int i = boothitemcos.childCount - 1; i >= 0; i--)
                {
                    LomList._instance.BoothitemPush(boothitemcos.GetChild(i).gameObject);
                }
                for (int i = 0; i < boothlist.Count; i++)
                {
                    GameObject pool = LomList._instance.BoothitemPop();
                    pool.GetComponent<BoothItem>().Setid(boothlist[i]);
                    pool.transform.SetParent(boothitemcos, false);
                }
                typetxt.text = "摊位市场";
                txt.text = "已购买/租赁";
            }
            else
            {
                for (int i = boothitemcos.childCount - 1; i >= 0; i--)
                {
                    LomList._instance.BoothitemPush(boothitemcos.GetChild(i).gameObject);
                }
                for (int i = 0; i < Myboothlist.Count; i++)
                {
                    if (Myboothlist[i].type == bm.type)
                    {
                        GameObject pool = LomList._instance.BoothitemPop();
                        pool.GetComponent<BoothItem>().Setid(Myboothlist[i].id, Myboothlist[i].state);
                        pool.transform.SetParent(boothitemcos, false);
                    }
                }
                typetxt.text = "我的摊位";
                txt.text = "摊位市场";
            }
        }
    }
    /// <summary>
    /// Labels the rent and buy buttons for the chosen card's state; bi must be set. State 0 offers
    /// rent and buy, 1 offers cancelling the rent and buying, 2 offers renting out and selling, and
    /// 3 offers taking back and selling.
    /// </summary>
    public void TextShow()
    {
        if (bi.state == 0)
        {
            zutxt.text = "租赁";
            buytxt.text = "购买";
        }
        else if (bi.state == 1)
        {
            zutxt.text = "取消租赁";
            buytxt.text = "购买";
        }
        else if (bi.state == 2)
        {
            zutxt.text = "出租";
            buytxt.text = "出售";
        }
        else if (bi.state == 3)
        {
            zutxt.text = "取消出租";
            buytxt.text = "出售";
        }
    }
    /// <summary>
    /// Handles the rent button. State 0 rents the booth (state 1) and state 1 cancels the rent.
    /// State 2 rents an owned booth out (state 3), and state 3 takes it back (state 2).
    /// </summary>
    public void Zuling()
    {
        if (bi == null)
        {
            Xinxi_ui._instance.TextShow("请选择一个摊位");
        }
        else
        {
            // Counts this district's booths that hold a selling place, rented or owned but not
            // rented out, against the limit of 8.
            int _num = 0;
            for (int i = 0; i < Myboothlist.Count; i++)
            {
                if (Myboothlist[i].type == bm.type && Myboothlist[i].state != 3)
                {
                    _num++;
                }
            }
            if (bi.state == 0)
            {
                // The limit is checked before any rent is charged. The card's rent already holds beishu.
                if (_num >= 8)
                {
                    Xinxi_ui._instance.TextShow("该地区的可出摊数已达到上限，无法继续租赁");
                }
                else if (GameManager._instance.Moneychange(-bi.zumoney))
                {
                    // A rented booth gets a record in state 1 and a new, empty cell array of the
                    // card's size, for example 12 for booth 2.
                    Myboothlist.Add(new Boothstate() { id = bi.boothid, state = 1, type = bm.type });
                    bm.boothlist[bm.type].bc.Add(new BoothClass() { Boothindex = new ItemMoney[bi.voluem] });
                }
                else
                    Xinxi_ui._instance.TextShow("金币不足,无法进行租赁");
            }
            else if (bi.state == 1)
            {
                // bc stores no booth id, so a booth is found by capacity. Each array of the same
                // size resets num, which then ends as -2 if that array holds goods or as its index
                // if empty. Only the last array of that size counts: with two 12-cell arrays, the
                // first empty and the second holding goods, num ends at -2.
                int num = -1;
                for (int i = 0; i < bm.boothlist[bm.type].bc.Count; i++)
                {
                    if (bm.boothlist[bm.type].bc[i].Boothindex.Length == bi.voluem)
                    {
                        num = -1;
                        for (int j = 0; j < bm.boothlist[bm.type].bc[i].Boothindex.Length; j++)
                        {
                            if (bm.boothlist[bm.type].bc[i].Boothindex[j].itemid != 0)
                            {
                                num = -2;
                                break;
                            }
                        }
                        if (num == -1)
                        {
                            num = i;
                        }
                    }
                }
                // When no array has the card's size, num stays -1 and nothing changes or is shown.
                if (num >= 0)
                {
                    bm.boothlist[bm.type].bc.RemoveAt(num);
                    // Removes the record that matches id, state 1 and district.
                    Myboothlist.Remove(new Boothstate() { id = bi.boothid, state = 1, type = bm.type });
                    // The card goes back to the pool because the booth is no longer the player's.
                    LomList._instance.BoothitemPush(bi.gameObject);
                }
                else if (num == -2)
                {
                    Xinxi_ui._instance.TextShow("请先将该摊位上的商品下架");
                }
            }
            else if (bi.state == 2)
            {
                // Renting out and taking back are allowed only before 8 o'clock in game time.
                if (UiManager._instance.hours >= 8 )
                {
                    Xinxi_ui._instance.TextShow("请在早上8点前进行出租");
                    return;
                }
                int num = -1;
                for (int i = 0; i < bm.boothlist[bm.type].bc.Count; i++)
                {
                    if (bm.boothlist[bm.type].bc[i].Boothindex.Length == bi.voluem)
                    {
                        num = -1;
                        for (int j = 0; j < bm.boothlist[bm.type].bc[i].Boothindex.Length; j++)
                        {
                            if (bm.boothlist[bm.type].bc[i].Boothindex[j].itemid != 0)
                            {
                                num = -2;
                                break;
                            }
                        }
                        if (num == -1)
                        {
                            num = i;
                        }
                    }
                }
                if (num >= 0)
                {
                    bm.boothlist[bm.type].bc.RemoveAt(num);
                    // Replacing the record in place keeps its position in Myboothlist. With its
                    // cell array gone, the booth stops counting toward the limit and gets no
                    // switch button.
                    Myboothlist[Myboothlist.IndexOf(new Boothstate() { id = bi.boothid, state = 2, type = bm.type })] = new Boothstate() { id = bi.boothid, state = 3, type = bm.type };
                    bi.Setid(bi.boothid, 3);
                }
                else if (num == -2)
                {
                    Xinxi_ui._instance.TextShow("请先将该摊位上的商品下架");
                }
            }
            else if (bi.state == 3)
            {
                if (UiManager._instance.hours >= 8 )
                {
                    Xinxi_ui._instance.TextShow("请在早上8点前进行回收");
                    return;
                }
                // Taking a booth back gives it a selling place again, so the same limit applies as
                // for renting.
                if (_num >= 8)
                {
                    Xinxi_ui._instance.TextShow("该地区的可出摊数已达到上限，请先清出空位");
                }
                else
                {
                    Myboothlist[Myboothlist.IndexOf(new Boothstate() { id = bi.boothid, state = 3, type = bm.type })] = new Boothstate() { id = bi.boothid, state = 2, type = bm.type };
                    // The booth returns with a fresh, empty array added at the end of bc.
                    bm.boothlist[bm.type].bc.Add(new BoothClass() { Boothindex = new ItemMoney[bi.voluem] });
                    bi.Setid(bi.boothid, 2);
                }
            }
            // BoothCreat(0, ...) keeps Boothindex, or falls back to the first booth if a removal
            // left the index past the end.
            bm.BoothCreat(0, bm.type);
            TextShow();
            // The next action needs a new choice of card.
            bi = null;
        }
    }

    /// <summary>
    /// Handles the buy button. State 0 buys a booth and state 1 buys the rented one. State 2 sells
    /// an owned booth, and state 3 is refused until the booth is taken back.
    /// </summary>
    public void Buy()
    {
        if (bi == null)
        {
            Xinxi_ui._instance.TextShow("请选择一个摊位");
        }
        else
        {
            int _num = 0;
            for (int i = 0; i < Myboothlist.Count; i++)
            {
                if (Myboothlist[i].type == bm.type && Myboothlist[i].state != 3)
                {
                    _num++;
                }
            }
            if (bi.state == 0)
            {
                // Money is charged first. At the limit the purchase still goes through, but the
                // booth is recorded as rented out (state 3) and gets no cell array.
                if (GameManager._instance.Moneychange(-bi.buymoney))
                {
                    if (_num >= 8)
                    {
                        Myboothlist.Add(new Boothstate() { id = bi.boothid, state = 3, type = bm.type });
                        Xinxi_ui._instance.TextShow("该地区的可出摊数已达到上限，该摊位自动出租");
                    }
                    else
                    {
                        Myboothlist.Add(new Boothstate() { id = bi.boothid, state = 2, type = bm.type });
                        bm.boothlist[bm.type].bc.Add(new BoothClass() { Boothindex = new ItemMoney[bi.voluem] });
                    }
                }
                else
                    Xinxi_ui._instance.TextShow("金币不足,无法进行购买");
            }
            else if (bi.state == 1)
            {
                // Buying a rented booth charges its price as a new purchase does.
                if (GameManager._instance.Moneychange(-bi.buymoney))
                {
                    Myboothlist[Myboothlist.IndexOf(new Boothstate() { id = bi.boothid, state = 1, type = bm.type })] = new Boothstate() { id = bi.boothid, state = 2, type = bm.type };
                    // The rented booth already has its cell array in bc, so only the record's
                    // state changes.
                    bi.Setid(bi.boothid, 2);
                }
                else
                    Xinxi_ui._instance.TextShow("金币不足,无法进行购买");
            }
            else if (bi.state == 2)
            {
                int num = -1;
                for (int i = 0; i < bm.boothlist[bm.type].bc.Count; i++)
                {
                    if (bm.boothlist[bm.type].bc[i].Boothindex.Length == bi.voluem)
                    {
                        num = -1;
                        for (int j = 0; j < bm.boothlist[bm.type].bc[i].Boothindex.Length; j++)
                        {
                            if (bm.boothlist[bm.type].bc[i].Boothindex[j].itemid != 0)
                            {
                                num = -2;
                                break;
                            }
                        }
                        if (num == -1)
                        {
                            num = i;
                        }
                    }
                }
                if (num >= 0)
                {
                    // A sold booth is found the same way Zuling finds one, then its card is
                    // pooled, its array removed and its record dropped.
                    LomList._instance.BoothitemPush(bi.gameObject);
                    // Selling refunds the full purchase price shown on the card.
                    GameManager._instance.Moneychange(bi.buymoney);
                    bm.boothlist[bm.type].bc.RemoveAt(num);
                    Myboothlist.Remove(new Boothstate() { id = bi.boothid, state = 2, type = bm.type });
                }
                else
                {
                    Xinxi_ui._instance.TextShow("请先将该摊位上的商品下架");
                }
            }
            else if (bi.state == 3)
            {
                // Returns early, so the booth view is not redrawn and bi stays selected.
                Xinxi_ui._instance.TextShow("请先将该摊位收回");
                return;
            }
            bm.BoothCreat(0, bm.type);
            TextShow();
            bi = null;
        }
        
    }
}
