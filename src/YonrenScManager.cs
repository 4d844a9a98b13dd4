/*
 * Runs the employee screen: generated candidates in yrlist and hired employees in myyrlist, both
 * shown as YonrenItem rows under yrcos. Start fills yrlist once, using Gailv to turn nenglilist
 * weights into draw ranges, NengliCreat to roll category levels and Money to price them. A row's
 * Choose sets yi; OnGuyon then opens diaopai for hiring or fires, OnDiaopai opens it for
 * reassigning, and OnGuyon1 applies the chosen district according to state. Each change ends with
 * Show to rebuild rows and GuyuanShow to sync guyuan with bm.type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YonrenScManager : MonoBehaviour
{
  public static YonrenScManager _in;
    public YonrenItem yi;
    public Text guyontxt;
    public Text myguyontxt;
    /// <summary>
    /// 0 makes OnGuyon1 hire yi from yrlist; 1 makes it move an already hired yi to another
    /// district.
    /// </summary>
    public int state;
    public bool type;
    public GameObject tiaopaibtn;
    public List<yritem> yrlist;
    public List<yritem> myyrlist;
    public List<Gailv> nenglilist;
    public GameObject yritem;
    public Transform yrcos;
    public GameObject diaopai;
    public GameObject guyuan;
    public Dropdown dd;
   public BoothManager bm;
    void Awake()
    {
        _in = this;
        // Hiding here means Start, and so candidate generation, waits until the screen is first
        // activated.
        this.gameObject.SetActive(false);
    }

    void Start()
    {
        //生成随机雇员
        List<int> nengli = new List<int>();
        float moneys = 0;
        // Candidates are generated only when yrlist is empty, so a list that already has entries
        // is kept.
        if (yrlist.Count == 0)
        {
            for (int i = 0; i < 30; i++)
            {
                nengli = NengliCreat();
                moneys = Money(nengli);
                // A wage of exactly 40 means every level rolled zero; that roll is dropped and the
                // extra i++ also spends a slot, so fewer than 30 candidates can be added.
                if (moneys!=40)
                {
                    yritem y = new yritem();
                    y.id = 0;
                    y.state = 0;
                    y.bmtype = -1;
                    y.money = moneys;
                    y.nengli = nengli;
                    _in.yrlist.Add(y);
                }
                else
                {
                    i++;
                }
            }
        }
        Show();
    }
    //Money金额计算
    private float Money(List<int> _list)
    {
        // Base 40, plus for each positive level L in category i a rate times L, the rate growing
        // with max(L/2, 1) in integer division: L=5 in category 0 adds (5+2)*5=35 for 75; L=1 in
        // category 1 adds 11.5 for 51.5.
        float _money = 40;
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i]>0)
            {
                switch (i)
                {
                    case 0:
                        _money = _money + (5 + Mathf.Max((_list[i] / 2), 1))*_list[i];
                        break;
                    case 1:
                        _money = _money + (10 + Mathf.Max((_list[i] / 2),1)*1.50f)*_list[i];
                        break;
                    case 2:
                        _money = _money + (25 + Mathf.Max((_list[i] / 2),1)*3)*_list[i];
                        break;
                    case 3:
                        _money = _money + (35 + Mathf.Max((_list[i] / 2),1)*4)*_list[i];
                        break;
                    case 4:
                        _money = _money + (15 + Mathf.Max((_list[i] / 2),1)*2)*_list[i];
                        break;
                    case 5:
                        _money = _money + (20 + Mathf.Max((_list[i] / 2),1) * 2.50f)*_list[i];
                        break;
                    case 6:
                        _money = _money + (30 + Mathf.Max((_list[i] / 2),1) * 3.50f)*_list[i];
                        break;
                }
            }
        }
        return _money;
    }

    private List<int> NengliCreat()
    {
        // nenglilist must be non-empty and its ids must lie in 0 to 6, since the last range bounds
        // the draw and ids index ints.
        List<Gai> gaisi = Gailv(nenglilist);
        int rd = 0;
        // Unity's integer Range excludes the maximum, so this gives 1 to 3 draws, and levels below
        // run 1 to 10.
        int cishu = Random.Range(1, 4);
        int[] ints = { 0,0,0,0,0,0,0 };
        List<int> list = new List<int>();
        for (int i = 0; i < cishu; i++)
        {
            // The draw runs from 0 up to but excluding the last scope_max, and the first range
            // containing it wins.
            rd = Random.Range(0,gaisi[gaisi.Count-1].scope_max);
            for (int j = 0; j < gaisi.Count; j++)
            {
                if (gaisi[j].scope_min <= rd && gaisi[j].scope_max >= rd)
                {
                   if (ints[gaisi[j].id] == 0)
                    {
                        ints[gaisi[j].id] = Random.Range(1,11);
                        break;
                    }
                    else
                    {
                        // A repeat draw of a category already set uses up an extra attempt, so
                        // fewer categories than cishu may end up filled.
                        i++;
                        break;
                    }
                }
            }
        }
        for (int i = 0; i < ints.Length; i++)
        {
            list.Add(ints[i]);
        }
        return list;
    }

    public List<Gai> Gailv(List<Gailv> _list)
    {//计算概率取值
        // A positive weight num gets num+1 values after the previous range, and a zero weight gets
        // a single value equal to the previous top. For nums 3, 0, 2 the ranges are 0..3, 3..3 and
        // 4..6; since the first match wins and the top is never drawn, 0..3 picks the first id and
        // 4..5 the third.
        int qq = -1;
        List<Gai> gai = new List<Gai>();
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].num>0)
            {
                Gai gaj = new Gai();
                gaj.id = _list[i].id;
                gaj.scope_min = qq+1;
                gaj.scope_max = qq = qq + (_list[i].num + 1);
                gai.Add(gaj);
            }
            else
            {
                Gai gaj = new Gai();
                gaj.id = _list[i].id;
                gaj.scope_min = qq;
                gaj.scope_max = qq;
                gai.Add(gaj);
            }
        }
        return gai;
    }

    public void Show_btn()
    {
        // Flipping type switches Show between yrlist filtered by the dropdown band and the whole
        // of myyrlist.
        type = !type;
        if (type)
        {
            myguyontxt.text = "我的雇员";
        }
        else
        {
            myguyontxt.text = "人才市场";
        }
        Show();
    }
    //显示雇员
    public void Show()
    {
        // Every row under yrcos goes back to LomList's pool before rows are taken for the current
        // list.
        for (int i = yrcos.childCount - 1; i >= 0;i--)
        {
            LomList._instance.YrPush(yrcos.GetChild(i).gameObject);
        }
        if (type)
        {
            for (int i = 0; i < yrlist.Count; i++)
            {
                if (DDpanding(yrlist[i].money))
                {
                    GameObject obj = LomList._instance.YrPop();
                    obj.SetActive(true);
                    // The index passed is the position in the full yrlist even when the band
                    // filter skips entries, so OnGuyon1 can index yrlist with it.
                    obj.GetComponent<YonrenItem>().Initialize(i, yrlist[i].id, yrlist[i].state, yrlist[i].money, yrlist[i].bmtype, yrlist[i].nengli);
                }
            }
        }
        else
        {
            for (int i = 0; i < myyrlist.Count; i++)
            {
                GameObject obj = LomList._instance.YrPop();
                obj.SetActive(true);
                obj.GetComponent<YonrenItem>().Initialize(i, myyrlist[i].id, myyrlist[i].state, myyrlist[i].money, myyrlist[i].bmtype, myyrlist[i].nengli);
            }
        }
    }
    //显示的雇员判断
    private bool DDpanding(float _money)
    {
        // The dropdown order sets the wage bands; the last takes every wage above 800.
        switch (dd.value)
        {
            case 0:
                if (_money <= 100)
                    return true;
                break;
            case 1:
                if (_money <= 300 && _money > 100)
                    return true;
                break;
            case 2:
                if (_money <= 500 && _money > 300)
                    return true;
                break;
            case 3:
                if (_money <= 800 && _money > 500)
                    return true;
                break;
            case 4:
                if (_money > 800)
                    return true;
                break;
        }
        return false;
    }

    public void TextShow()
    {
        // A null or destroyed yi shows the hire text and hides tiaopaibtn.
        if (yi)
        {
            if (yi.state == 1)
            {
                guyontxt.text = "解雇";
                tiaopaibtn.SetActive(true);
            }
            else
            {
                guyontxt.text = "雇佣";
                tiaopaibtn.SetActive(false);
            }
        }
        else
        {
            guyontxt.text = "雇佣";
            tiaopaibtn.SetActive(false);
        }
    }

    public void OnGuyon()
    {
        if (yi)
        {
            // Marks the next OnGuyon1 call as a hire.
            state = 0;
            if (yi.state == 0)
            {
                diaopai.SetActive(true);
            }
            else
            {
                // Firing removes the entry by the row index; the rebuild renumbers the other rows.
                myyrlist.RemoveAt(yi.index);
                Show();
                GuyuanShow();
            }
        }
    }
    //显示店铺雇员
    public void GuyuanShow()
    {
        // Setshux returns id -1 when no hired employee is assigned to bm.type.
        if (Setshux(bm.type).id != -1)
        {
            guyuan.SetActive(true);
        }
        else
        {
            guyuan.SetActive(false);
        }
    }

    public void OnDiaopai()
    {
        state = 1;
        diaopai.SetActive(true);
    }
    //雇佣btn1 参数：雇佣地点
    public void OnGuyon1(int _bt)
    {
        if (state == 0)
        {
            // Hiring proceeds only when Moneychange with the negated wage returns true.
            if (GameManager._instance.Moneychange(-yi.money))
            {
                // yritem is a struct, so y is a copy, and the changed copy is what goes into
                // myyrlist.
                yritem y = yrlist[yi.index];
                y.state = 1;
                y.bmtype = _bt;
                myyrlist.Add(y);
                yrlist.RemoveAt(yi.index);
                Show();
                TextShow();
                GuyuanShow();
            }
            else
            {
                Xinxi_ui._instance.TextShow("金币不足，无法雇佣");
            }
        }
        else
        {
            // The copy must be written back into myyrlist; yi is updated too, so its row shows the
            // new district without a rebuild.
            yritem y = myyrlist[yi.index];
            y.state = 1;
            y.bmtype = _bt;
            myyrlist[yi.index] = y;
            yi.bmtype = _bt;
            yi.StateShow();
            TextShow();
            GuyuanShow();
        }
    }

    /// <summary>
    /// Returns the first hired employee whose bmtype matches, or a new record with id and bmtype
    /// -1.
    /// </summary>
    public yritem Setshux(int _bt)
    {
        for (int i = 0; i < myyrlist.Count; i++)
        {
            if (myyrlist[i].bmtype == _bt)
            {
                return myyrlist[i];
            }
        }
        yritem y = new yritem();
        y.id = -1;
        y.bmtype = -1;
        return y;
    }
}
