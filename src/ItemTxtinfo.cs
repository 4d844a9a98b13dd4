using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the whole table once in Awake. Lookups through _instance before this Awake runs fail.
/// </summary>
public class ItemTxtinfo : MonoBehaviour {
    public static ItemTxtinfo _instance;
    public TextAsset itemInfoText;
    public Dictionary<int, Items> IteminfoDict = new Dictionary<int, Items>();

    private void Awake()
    {
        _instance = this;
        InitItemInfoDict();
    }
    //根据物品id，返回物品信息
    public Items GetItemInfoById(int id)
    {
        Items info = null;
        IteminfoDict.TryGetValue(id, out info);
        return info;
    }
    private void InitItemInfoDict()
    {
        //分割每行数据，这里我设置的换行符为\n，需要依次校验文件的换行符
        string[] lineArray = itemInfoText.text.Split('\n');
        foreach (string line in lineArray)
        {
            // Skips empty lines, lone \r lines, and comment lines starting with '/'.
            if (line.Length == 0 || line.Substring(0, 1) == "/" || line == "\r") continue;
            //分割每行的每列的数据
            string[] rowArray = line.Split(',');

            //创建类对象，并初始化属性，注意数据转换
            Items info = new Items();
            // Columns: id, name, type, wholesale, market, lanxing, volume, gailv, ratio, enable. A
            // short row, a bad id or value or a duplicate id is skipped and logged, so the first copy
            // of an id wins.
            try
            {
                info.id =int.Parse(rowArray[0]);
                info.itemname = rowArray[1];
                info.itemtype = int.Parse(rowArray[2]);
                info.pifa_money = float.Parse(rowArray[3]);
                info.shichang_money = float.Parse(rowArray[4]);
                info.lanxing = int.Parse(rowArray[5]);
                info.volume = int.Parse(rowArray[6]);
                // gailv must be a whole number in the table; ratio is a price fraction and may
                // be a decimal.
                info.gailv = int.Parse(rowArray[7]);
                info.ratio = float.Parse(rowArray[8]);
                info.enable = int.Parse(rowArray[9]);

                //将类对象加入字典中
                IteminfoDict.Add(info.id, info);
            }
            catch {
                Debug.Log(info.id);
            }
            
         }
    }
}

/// <summary>
/// One table row. A shichang_money of -1 tells Item to derive the market price.
/// </summary>
public class Items
{
    /// <summary>
    /// 物品ID
    /// </summary>
    public int id;
    /// <summary>
    /// 物品名字
    /// </summary>
    public string itemname;
    /// <summary>
    /// 物品类型
    /// </summary>
    public int itemtype;
    /// <summary>
    /// 物品原材料
    /// </summary>
    public string itembase;
    /// <summary>
    /// 批发价
    /// </summary>
    public float pifa_money;
    /// <summary>
    /// 市场价
    /// </summary>
    public float shichang_money;
    /// <summary>
    /// 蓝星
    /// </summary>
    public int lanxing;
    /// <summary>
    /// 体积
    /// </summary>
    public int volume;
    /// <summary>
    /// 概率
    /// </summary>
    public int gailv;
    /// <summary>
    /// 价格波动
    /// </summary>
    public float ratio;
    /// <summary>
    /// 上架（1：上架，0：不上架）
    /// </summary>
    public int enable;

}
