/*
 * Keeps a sales log: Show adds a numbered line with the game time, the item name looked up by id,
 * and the money earned, and Clear resets both the numbering and the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DealXinxi : MonoBehaviour {

    public static DealXinxi _in;
    public Text xinxi_txt;
    private int index = 0;
    private Items iteminfo;

    private void Awake()
    {
        _in = this;
        this.gameObject.SetActive(false);
    }
    public void Show(string _tx, string _money)
    {
        // A blank line separates entries, with none before the first.
        if (xinxi_txt.text != "")
        {
            xinxi_txt.text += "\n\n";
        }
        // _tx must be an item id as a decimal string, or int.Parse throws. Minutes are cut to
        // whole numbers and not padded, so 9 hours and 5.7 minutes show as "9:5".
        _tx = SetType(int.Parse(_tx));
        index++;
        xinxi_txt.text += index+"、你于"+UiManager._instance.hours+":"+(int)UiManager._instance.minutes
            +"  售卖<color=red>" + _tx + "</color>  获得$<color=yellow>" + _money + "</color>";
        //消息具体到玩家点击出售物品的时间。
    }

    public void Clear()
    {
        index = 0;
        xinxi_txt.text = "";
    }

    private string SetType(int _id)
    {
        this.iteminfo = ItemTxtinfo._instance.GetItemInfoById(_id);
        if (iteminfo == null)
            return "未知品";//获取物品名称
        else
            return iteminfo.itemname;
    }
}
