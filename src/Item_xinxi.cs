/*
 * Fills and shows a tooltip with a good's name, type, prices, volume and demand rate, placing it
 * on the side opposite the hovered Item.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Item_xinxi : MonoBehaviour {
    public static Item_xinxi _instance;
    //商品名字
    public Text nametxt;
    //标签
    public Text typetxt;
    //批发价
    public Text pifatxt;
    //市场价
    public Text shichangtxt;
    //体积
    public Text tijitxt;
    //制作材料
    public Text basetxt;

    private RectTransform m_RectTransform;
    private Vector2 pos;
    private void Awake()
    {
        _instance = this;
        m_RectTransform = transform.parent.GetComponent<RectTransform>();
        gameObject.SetActive(false);
    }
    public void Show(Item item) {
        

        // A slot at or right of world x = 0 puts the tooltip at local x -100; otherwise it goes to
        // local x 200. The tooltip's y is kept either way.
        if (item.transform.position.x >= 0)
        {
            transform.localPosition = new Vector2(-100, transform.localPosition.y);
        }
        else {
            transform.localPosition = new Vector2(200, transform.localPosition.y);
        }
        gameObject.SetActive(true);

        // A type outside 1 to 7 leaves the previous type label in place.
        switch (item.itemtype) {
            case 1:
                typetxt.text = "日常用品";
                break;
            case 2:
                typetxt.text = "蔬菜";
                break;
            case 3:
                typetxt.text = "家电";
                break;
            case 4:
                typetxt.text = "奢饰品";
                break;
            case 5:
                typetxt.text = "书籍";
                break;
            case 6:
                typetxt.text = "玩具";
                break;
            case 7:
                typetxt.text = "古玩";
                break;
        }
        // A positive lanxing replaces the money wholesale price with a star count.
        if (item.lanxing > 0)
        {
            pifatxt.text = "批发价:✰" + item.lanxing;
        }
        else {
            pifatxt.text = "批发价:$" + item.pifa_money;
        }
        // An antique (type 7) in state 0 hides both its market price and its grade suffix. In
        // every other case the suffix is appended to the name.
        if (item.itemtype == 7 && item.itempar == 0)
        {
            shichangtxt.text = "市场价: ???";
            nametxt.text = item.itemname;
        }
        else {
            shichangtxt.text = "市场价:" + (System.Math.Round(item.shichang_money, 2));
            nametxt.text = item.itemname + item.gudong;
        }
        tijitxt.text = "体积:" + item.volume;
        basetxt.text = "市场需求率:" + item.gailv + "%(越高越容易卖出去)";
    }
}
