/*
 * Displays one employee row and lets it be selected. Initialize stores the record's fields, clears
 * old ability rows, then clones the obj template once for each category with a positive level,
 * labelling it and filling its second child with icons, before writing the wage text and calling
 * StateShow. Choose clears the highlight on every row under cos, hands itself to ym as the
 * selected row and asks ym to refresh its hire or fire button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YonrenItem : MonoBehaviour
{

    public int id;
    public int state;
    /// <summary>
    /// Position of the record in the manager list that built this row; the manager indexes and
    /// removes list entries with it.
    /// </summary>
    public int index;
    public int bmtype;
    public float money;
    public List<int> nenglilist;
    public List<Sprite> imglist;
    public GameObject obj;
    public Transform objcos;
    public GameObject img;
    public GameObject chooseimg;
    public Text stateTxt;
    public Text moneyTxt;
    public YonrenScManager ym;
    public Transform cos;

    public void Initialize(int _index,int _id,int _state,float _money,int _bmtype,List<int> _list)
    {
        index = _index;
        bmtype = _bmtype;
        id = _id;
        state = _state;
        money = _money;
        nenglilist = _list;
        // Counts down and stops at 1, so the child at index 0 under objcos is kept while every
        // later child is destroyed.
        for (int i = (objcos.childCount - 1); i>0;i--)
        {
            Destroy(objcos.GetChild(i).gameObject);
        }
        // Entry j is the level of category j; only indices 0 to 6 get a label, and a later index
        // keeps the template's text.
        for (int j = 0; j < nenglilist.Count; j++)
        {
            if (nenglilist[j]>0)
            {
                GameObject go = Instantiate(obj);
                go.SetActive(true);
                go.transform.SetParent(objcos,false);
                switch (j)
                {
                    case 0:
                        go.transform.GetChild(0).GetComponent<Text>().text = "日常用品 ";
                        break;
                    case 1:
                        go.transform.GetChild(0).GetComponent<Text>().text = "蔬菜 ";
                        break;
                    case 2:
                        go.transform.GetChild(0).GetComponent<Text>().text = "家电 ";
                        break;
                    case 3:
                        go.transform.GetChild(0).GetComponent<Text>().text = "奢侈品 ";
                        break;
                    case 4:
                        go.transform.GetChild(0).GetComponent<Text>().text = "书籍 ";
                        break;
                    case 5:
                        go.transform.GetChild(0).GetComponent<Text>().text = "玩具 ";
                        break;
                    case 6:
                        go.transform.GetChild(0).GetComponent<Text>().text = "古玩 ";
                        break;
                    default:

                        break;

                }
                // Each pair of levels becomes one icon using imglist[0], and an odd remainder adds
                // one imglist[1] icon: a level of 5 gives two of the first and one of the second.
                for (int i = 0; i < nenglilist[j]/2; i++)
                {
                    Image imgg = Instantiate(img).GetComponent<Image>(); 
                    imgg.transform.SetParent(go.transform.GetChild(1),false);
                    imgg.gameObject.SetActive(true);
                    imgg.sprite = imglist[0];
                }
                if (nenglilist[j]%2==1)
                {
                    GameObject imgh = Instantiate(img); 
                    imgh.SetActive(true);
                    imgh.transform.SetParent(go.transform.GetChild(1),false);
                    imgh.GetComponent<Image>().sprite = imglist[1];
                }
            }
        } 
        moneyTxt.text = "每日租金:$"+money;
        StateShow();
        
    }

    public void StateShow()
    {
        // State 1 means hired; the district label is appended only for bmtype 0 or 1, and any
        // other state clears the text.
        if (state == 1)
        {
            stateTxt.text = "已雇佣\n";
            switch (bmtype)
            {
                case 0:
                    stateTxt.text += "住宅区";
                    break;
                case 1:
                    stateTxt.text += "菜市场";
                    break;
                default:
                    break;
            }
        }
        else
        {
            stateTxt.text = "";
        }
    }

    public void Choose()
    {
        // Assumes every child of cos carries a YonrenItem.
        for (int i = 0; i < cos.childCount;i++)
        {
            cos.GetChild(i).GetComponent<YonrenItem>().chooseimg.SetActive(false);
        }
        ym.yi = this;
        ym.TextShow();
        chooseimg.SetActive(true);
    }
}
