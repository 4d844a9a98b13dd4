/*
 * Fills the statistics panel for the booth type picked in the dropdown: visitor and customer flow,
 * today's profit and sales from the shared static ytlist, and reputation. On enable it also plots
 * yinlilist, the daily profit history that Meirijiesuan shifts and fills, as a line chart. The x
 * positions come from the TongjiDown labels, the TongjiLeft labels get an even money scale, and
 * pooled points from LomList are placed and joined by line segments. Setdd runs before the texts
 * so dd.value points at the right ytlist slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mianban : MonoBehaviour
{
    public Transform TongjiDown;
    public Transform TongjiLeft;

    public Text renliutxt;
    public Text timetxt;
    public Text keliutxt;
    public Text yinlitxt;
    public Text csnumtxt;
    public Text lvtxt;

    public Dropdown dd;

    /// <summary>
    /// One money and sales tally per type, indexed by dd.value. It is static, so it is shared with
    /// Meirijiesuan, which reads and clears it at day end, and it lasts across scene loads.
    /// </summary>
    public static List<Yltype> ytlist = new List<Yltype>(8)
    {
        new Yltype{ money = 0, num = 0},
        new Yltype{ money = 0, num = 0},
        new Yltype{ money = 0, num = 0},
        new Yltype{ money = 0, num = 0},
        new Yltype{ money = 0, num = 0},
        new Yltype{ money = 0, num = 0},
        new Yltype{ money = 0, num = 0},
        new Yltype{ money = 0, num = 0},
    };
    /// <summary>
    /// Daily profit history, newest at index 0.
    /// </summary>
    public List<Tongji> yinlilist;

    /// <summary>
    /// Chart point positions in Diancos space, one per plotted day.
    /// </summary>
    public Vector2[] dianposlist;

    public BoothManager bm;

    private void OnEnable()
    {
        Setdd();
        if (UiManager._instance.hours < 10)
        {
            if (UiManager._instance.minutes < 10)
                timetxt.text = UiManager._instance.years + "年" + UiManager._instance.month + "月" + UiManager._instance.day + "日";
            else
                timetxt.text = UiManager._instance.years + "年" + UiManager._instance.month + "月" + UiManager._instance.day + "日";
        }
        else
        {
            if (UiManager._instance.minutes < 10)
                timetxt.text = UiManager._instance.years + "年" + UiManager._instance.month + "月" + UiManager._instance.day + "日";
            else
                timetxt.text = UiManager._instance.years + "年" + UiManager._instance.month + "月" + UiManager._instance.day + "日";
        }
        renliutxt.text = "人流量:" + UiManager._instance.rlllist[bm.type];
        // Customer flow is visitors times the type's rate plus a flat bonus, truncated: 120
        // visitors at 0.25 plus 3 gives 33.
        keliutxt.text = "客流量:" + (int)(UiManager._instance.rlllist[bm.type] * GameManager._instance.kllist[bm.type] + GameManager._instance.kladd);

        yinlitxt.text = "今日盈利:" + ytlist[dd.value].money;
        csnumtxt.text = "今日售额:" + ytlist[dd.value].num;
        lvtxt.text = "声誉:" + GameManager._instance.lv[bm.type];

        float maxmoney = 0;
        // Only as many days are plotted as there are both x labels and history entries.
        for (int i = 0; i < TongjiDown.childCount && i < yinlilist.Count; i++)
        {
            TongjiDown.GetChild(i).GetComponent<Text>().text = yinlilist[i].time;
            maxmoney = Mathf.Max(maxmoney, yinlilist[i].money);
            dianposlist[i].x = TongjiDown.GetChild(i).transform.localPosition.x;
        }
        // maxmoney now holds the step between y labels: with 7 labels and a top profit of 250 it
        // is ceil(250/6) = 42, giving labels 0, 42 … 252.
        maxmoney = Mathf.Ceil(maxmoney / (TongjiLeft.childCount - 1));
        for (int i = 0; i < TongjiLeft.childCount; i++)
        {
            TongjiLeft.GetChild(i).GetComponent<Text>().text = (maxmoney * i).ToString();
            if (i < yinlilist.Count)
            {
                // Height is the label span scaled by money over six steps, so 126 of 252 sits
                // halfway; Max(…, 1) keeps an all-zero history from dividing by zero.
                dianposlist[i].y = (TongjiLeft.GetChild(TongjiLeft.childCount - 1).transform.localPosition.y - TongjiLeft.GetChild(0).transform.localPosition.y) * (yinlilist[i].money / Mathf.Max(maxmoney * 6, 1));
            }
        }

        // Returns every current point to the pool first; counting down keeps the loop correct if
        // DianPush takes the child out of Diancos.
        for (int i = LomList._instance.Diancos.childCount - 1; i >= 0; i--)
            LomList._instance.DianPush(LomList._instance.Diancos.GetChild(i).gameObject);

        for (int i = 0; i < dianposlist.Length && i < yinlilist.Count; i++)
        {
            Transform t = LomList._instance.DianPop().transform;
            t.localPosition = dianposlist[i];
            // The last point has no next point, so its segment has zero length (a reused point keeps
            // no old line); line ends sit 1 unit nearer the camera on z.
            int n = i < dianposlist.Length - 1 && i < yinlilist.Count - 1 ? i + 1 : i;
            // Line ends are converted from Diancos space to world space.
            t.GetComponent<LineRenderer>().SetPosition(0, LomList._instance.Diancos.transform.TransformPoint(dianposlist[i]) - new Vector3(0, 0, 1));
            t.GetComponent<LineRenderer>().SetPosition(1, LomList._instance.Diancos.transform.TransformPoint(dianposlist[n]) - new Vector3(0, 0, 1));
        }
    }

    public void Setdd()
    {
        // Selects the option whose text equals the name for the current chstate; with no match
        // dd.value stays as it was, and with several matches the last one wins.
        for (int i = 0; i < dd.options.Count; i++)
        {
            if (dd.options[i].text == ChenhaoManager._in.SetChname(ChenhaoManager._in.chstate))
            {
                dd.value = i;
            }
        }
    }

    public void Show()
    {
        // Refreshes the texts only, without redrawing the chart or calling Setdd.
        if (UiManager._instance.hours < 10)
        {
            if (UiManager._instance.minutes < 10)
                timetxt.text = UiManager._instance.years + "年" + UiManager._instance.month + "月" + UiManager._instance.day + "日";
            else
                timetxt.text = UiManager._instance.years + "年" + UiManager._instance.month + "月" + UiManager._instance.day + "日";
        }
        else
        {
            if (UiManager._instance.minutes < 10)
                timetxt.text = UiManager._instance.years + "年" + UiManager._instance.month + "月" + UiManager._instance.day + "日";
            else
                timetxt.text = UiManager._instance.years + "年" + UiManager._instance.month + "月" + UiManager._instance.day + "日";
        }
        renliutxt.text = "人流量:" + UiManager._instance.rlllist[dd.value];
        keliutxt.text = "客流量:" + (int)(UiManager._instance.rlllist[bm.type] * GameManager._instance.kllist[bm.type] + GameManager._instance.kladd);
        yinlitxt.text = "今日盈利:" + ytlist[dd.value].money;
        csnumtxt.text = "今日售额:" + ytlist[dd.value].num;
        lvtxt.text = "声誉:" + GameManager._instance.lv[bm.type];
    }
}
