/*
 * Shows one booth of the current district. boothlist holds, for each district type 0–7, a list bc
 * of booths, each an array of ItemMoney cells. BoothCreat picks the district and booth, sets the
 * start/stop label and district name, repools the cells, and pops one priced Item per cell. It
 * then rebuilds one switch button per rented or owned booth in that district. Booth_zhihuan reads
 * a booth number from a pressed button, and Boothweizhi buys places in front of the booth, first
 * for money and then for stars.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class BoothManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other classes, such as ChooseManager, can reach this manager.
    /// </summary>
    public static BoothManager _in;
    public List<BoothGroup> boothlist = new List<BoothGroup>();
    public Transform booth_cos;
    public Transform boothbtn_cos;

    public int Boothindex;
    public int type;//0~7
    public Text posnameTxt;

    public Text txt_kenum;

    public GameManager gm;
    public UiManager um;
    public BoothShichang bs;

    private void Awake()
    {
        _in = this;
    }

    private void OnEnable()
    {
        Weizhitxt();
    }



    /// <summary>
    /// Passing 0 to BoothCreat keeps the current booth index while the timer starts and customers
    /// are turned on.
    /// </summary>
    public void Star()
    {
        NetworkTime._instance.Star();//摆摊计时
        BoothCreat(0, type);
        gm.Guoke(true);
        this.gameObject.SetActive(false);
    }

    public void Booth_zhihuan()
    {
        // The pressed button's first child Text must hold a 1-based booth number: "2" selects
        // Boothindex 1. Text that is not a number makes int.Parse throw.
        GameObject me = EventSystem.current.currentSelectedGameObject;
        Text te = me.transform.GetChild(0).GetComponent<Text>();
        BoothCreat(int.Parse(te.text), this.type);
    }

    public void BoothCreat(int num = 0, int ty = 0)
    {
        // num is 1-based, and 0 keeps the booth that was already selected.
        if (num != 0)
            Boothindex = num - 1;
        type = ty;
        // gm.BoothState holds one flag per district, which sets the button label to start or stop.
        if(!gm.BoothState[type])
            gm.Boothbtntxt.text = "开 始 摆 摊";
        else 
            gm.Boothbtntxt.text = "结 束 摆 摊";
        switch(type)
        {
            case 0:
                posnameTxt.text = "住宅区";
                break;
            case 1:
                posnameTxt.text = "菜市场";
                break;
            case 2:
                posnameTxt.text = "学校";
                break;
            case 3:
                posnameTxt.text = "商业街";
                break;
            case 4:
                posnameTxt.text = "古董市场";
                break;
            case 5:
                posnameTxt.text = "夜市";
                break;
            case 6:
                posnameTxt.text = "批发市场";
                break;
            case 7:
                posnameTxt.text = "银行";
                break;
        }
        for (int i = booth_cos.childCount - 1; i >= 0; i--)
        {
            LomList._instance.ItemPush(booth_cos.GetChild(i).gameObject);
        }
        // Draws the selected booth only when the district has booths and the index falls inside
        // its list.
        if (boothlist[type].bc.Count > 0 && Boothindex < boothlist[type].bc.Count)
        {
            for(int i = 0; i< boothlist[type].bc[Boothindex].Boothindex.Length;i++)
            {
                GameObject pool = LomList._instance.ItemPop();
                pool.transform.SetParent(booth_cos, false);
                pool.GetComponent<Item>().Initialize(boothlist[type].bc[Boothindex].Boothindex[i].itemid,
                        boothlist[type].bc[Boothindex].Boothindex[i].gudong, 2, i);
                pool.GetComponent<Item>().Dingjia(boothlist[type].bc[Boothindex].Boothindex[i].num);
            }
        }
        // An index outside this district's booth list falls back to its first booth.
        if(Boothindex >= boothlist[type].bc.Count && boothlist[type].bc.Count > 0)
        {
            Boothindex = 0;
            for (int i = 0; i < boothlist[type].bc[Boothindex].Boothindex.Length; i++)
            {
                GameObject pool = LomList._instance.ItemPop();
                pool.transform.SetParent(booth_cos, false);
                pool.GetComponent<Item>().Initialize(boothlist[type].bc[Boothindex].Boothindex[i].itemid,
                        boothlist[type].bc[Boothindex].Boothindex[i].gudong, 2, i);
                pool.GetComponent<Item>().Dingjia(boothlist[type].bc[Boothindex].Boothindex[i].num);
            }
        }
        // Switch buttons go back to their pool and are then popped again, one for each rented (1)
        // or bought (2) booth of this district. numm counts them from 1 in Myboothlist order.
        for (int k = boothbtn_cos.childCount - 1; k >= 0; k--)
        {
            LomList._instance.Boothbtn_Push(boothbtn_cos.GetChild(k).gameObject);
        }
        int numm = 0;
        for (int i = 0; i < bs.Myboothlist.Count;i++ )
        {
            // Booths rented out to others (state 3) get no button; Zuling removes their cell array
            // from bc.
            if(bs.Myboothlist[i].state == 1 || bs.Myboothlist[i].state == 2)
            {
                if (bs.Myboothlist[i].type == type)
                {
                    numm++;
                    LomList._instance.Boothbtn_Pop(numm).transform.SetParent(boothbtn_cos, false);
                }
            }
        }
    }

    public void Boothweizhi()
    {
        // Below 15 places the next one costs 50*(count-4) money, so with 10 places it costs $300.
        // From 15 to 20 it costs 5*(count-14) stars, so at 15 it costs 5. At 21 nothing more can
        // be bought. A place is added only if the charge succeeds.
        if(GameManager._instance.poslist[type].pos.Count < 15)
        {
            if(GameManager._instance.Moneychange(-50 * (GameManager._instance.poslist[type].pos.Count - 4)))
            {
                GameManager._instance.poslist[type].pos.Add(0);
            }
        }
        else if(GameManager._instance.poslist[type].pos.Count < 21)
        {
            if (GameManager._instance.Starschange(-5 * (GameManager._instance.poslist[type].pos.Count - 14)))
            {
                GameManager._instance.poslist[type].pos.Add(0);
            }
        }
        Weizhitxt();
    }

    /// <summary>
    /// Shows the place count and the price of the next place with the same formulas as Boothweizhi,
    /// or Max at 21 and above. It runs on OnEnable and after each purchase.
    /// </summary>
    void Weizhitxt()
    {
        if (GameManager._instance.poslist[type].pos.Count < 15)
            txt_kenum.text = "摊  前  位  置   " + GameManager._instance.poslist[type].pos.Count + " $" + (50 * (GameManager._instance.poslist[type].pos.Count - 4));
        else if (GameManager._instance.poslist[type].pos.Count < 21)
            txt_kenum.text = "摊  前  位  置   " + GameManager._instance.poslist[type].pos.Count + " ☆" + (5 * (GameManager._instance.poslist[type].pos.Count - 14));
        else
            txt_kenum.text = "摊  前  位  置   " + GameManager._instance.poslist[type].pos.Count+" Max";
    }

    public void OnPointerEnter()
    {
        // No placeholder is made here, unlike in the bag, so booth_cos must already have a cell.
        ItemIcon._instance.item = booth_cos.GetChild(0).GetComponent<Item>();
    }

    public void OnPointerExit()
    {
        ItemIcon._instance.item = null;
    }

}
