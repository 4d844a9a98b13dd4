/*
 * One card in the booth market list. Setid takes a booth id from 1 to 5 and sets its capacity in
 * steps of 6 cells. It reads rent and price for the current district from BoothShichang.bimlist,
 * multiplied by GameManager.beishu, and writes the labels. Choose makes this card the only
 * highlighted one and hands it to BoothShichang as the selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoothItem : MonoBehaviour
{
    public int boothid;
    public Text voluemTxt;
    public Text zumoneyTxt;
    public Text buymoneyTxt;
    public Text stateTxt;
    public float zumoney;
    public float buymoney;
    public int voluem;
    public int state;//0默认1已租赁2已购买3已出租
    public GameObject chooseimg;
    public BoothShichang bs;
    public BoothManager bm;

    public void Setid(int id, int st = 0)
    {
        boothid = id;
        state = st;
        // Capacity is 6 cells per id step: id 3 gives 18. Any other id leaves voluem unchanged.
        switch (id)
        {
            case 1:
                voluem = 6;
                break;
            case 2:
                voluem = 12;
                break;
            case 3:
                voluem = 18;
                break;
            case 4:
                voluem = 24;
                break;
            case 5:
                voluem = 30;
                break;
        }
        // id - 1 indexes the district's price arrays, so booth 1 reads element 0, and bm.type
        // picks the district.
        zumoney = bs.bimlist[bm.type].zumoney[id - 1] * GameManager._instance.beishu;
        buymoney = bs.bimlist[bm.type].buymoney[id - 1] * GameManager._instance.beishu;
        voluemTxt.text = "规格:      " + voluem + "格";
        zumoneyTxt.text = "每日租金: $" + zumoney;
        buymoneyTxt.text = "购买价格: $" + buymoney;
        if (st == 0)
            stateTxt.text = "";
        else if (st == 1)
            stateTxt.text = "已租赁";
        else if (st == 2)
            stateTxt.text = "已购买";
        else if (st == 3)
            stateTxt.text = "已出租";
    }

    public void Choose()
    {
        // Hides the highlight on every card before showing this one's, so only one card looks
        // chosen; bs.bi is what Zuling and Buy act on.
        for (int i = 0; i < bs.boothitemcos.childCount; i++)
        {
            bs.boothitemcos.GetChild(i).GetComponent<BoothItem>().chooseimg.SetActive(false);
        }
        bs.bi = this;
        bs.TextShow();
        chooseimg.SetActive(true);
    }

}
