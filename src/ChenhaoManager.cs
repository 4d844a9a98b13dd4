/*
 * Manages titles. chlist_zong is the catalogue of ids and names, and chlist holds the player's
 * titles with their time left. The dropdown chdd lists held titles by display name. The worn title
 * chstate gives its bonus through ChenhaoShow1, which adds it with +1 or takes it back with -1 in
 * GameManager. To switch titles, the old bonus is taken back, chstate changes and the new bonus is
 * added. SetChid turns a display name back into an id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class ChenhaoManager : MonoBehaviour
{
    public static ChenhaoManager _in;
    public List<chenhao> chlist_zong;
    public List<chenhao1> chlist;
    public int chstate = 0;
    public Dropdown chdd;
    public Text txt_base;

    private void Awake()
    {
        _in = this;
        // Registers the instance, then hides the panel until it is opened.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// A new title's time defaults to -1, which SetChname shows with no days. Removing the title
    /// being worn switches to title 0 first, so its bonus is taken back. Removal builds a chenhao1
    /// with the same id and time and passes it to Remove.
    /// </summary>
    public void Chenhaoadd(int _id, int _time = -1, bool add = true)//加称号
    {
        if (add)
            chlist.Add(new chenhao1() { id = _id, time = _time });
        else
        {
            if (_id == chstate)//摘掉戴着的称号换回称号0
                ChenhaoShow(0);
            chlist.Remove(new chenhao1() { id = _id, time = _time });
        }
        // Rebuilds the list with _load false, so the worn title's bonus is taken back and added
        // again rather than doubled.
        Chstart(false);
    }

    /// <summary>
    /// _bo true is for first set-up, when no bonus has been applied yet, so nothing is taken back
    /// before the bonus is added.
    /// </summary>
    public void Chstart(bool _bo = true)//初始化称号下拉列表
    {
        chdd.options.Clear();
        for (int i = 0; i < chlist.Count; i++)
        {
            chdd.options.Add(new Dropdown.OptionData() { text = SetChname(chlist[i].id) });
        }
        ChenhaoShow(chstate, _bo);
    }

    /// <summary>
    /// Catalogue name plus the days left in parentheses when the held time is above 0: name X with
    /// time 3 gives "X(3天)". Returns "" when the id is not in the catalogue or not held.
    /// </summary>
    public string SetChname(int _id)
    {
        for (int i = 0; i < chlist_zong.Count; i++)
        {
            if (_id == chlist_zong[i].id)
            {
                for (int j = 0; j < chlist.Count; j++)
                {
                    if (chlist[j].id == _id)
                    {
                        if (chlist[j].time > 0)
                        {
                            return chlist_zong[i].name + "(" + chlist[j].time + "天)";
                        }
                        else
                        {
                            return chlist_zong[i].name;
                        }
                    }
                }
            }
        }
        return "";
    }

    /// <summary>
    /// Works like ChenhaoShow but leaves the dropdown selection as it is; -1 reads the id from the
    /// selected option.
    /// </summary>
    public void ChenhaoShow2(int _id)//称号展示2
    {
        ChenhaoShow1(-1);
        if (_id == -1)
        {
            _id = SetChid(chdd.options[chdd.value].text);
        }
        chstate = _id;
        UiManager._instance.chenhaotxt.text = SetChname(chstate);
        ChenhaoShow1();
    }

    public void ChenhaoShow(int _id, bool _load = false)//称号展示
    {
        if (!_load)
            ChenhaoShow1(-1);
        if (_id == -1)
        {
            _id = SetChid(chdd.options[chdd.value].text);
        }
        chstate = _id;
        // FindIndex gives -1 for a title that is not held, which Mathf.Max turns into the first
        // option.
        chdd.value = Mathf.Max(0, chlist.FindIndex(x => x.id == _id));
        // Sets the caption from the chosen option, or empties it when the list has no options.
        chdd.captionText.text = chdd.options.Count > 0 ? chdd.options[chdd.value].text : "";
        UiManager._instance.chenhaotxt.text = SetChname(chstate);
        ChenhaoShow1();
    }

    /// <summary>
    /// _ddnum 1 adds the worn title's bonus and -1 removes it, so titles 0–4 change kladd or the
    /// first itemtypegailvlist1 rate by ±10, ±100, ±30, ±60 or ±100. Other ids change nothing.
    /// </summary>
    public void ChenhaoShow1(int _ddnum = 1)//称号展示1
    {
        switch (chstate)
        {
            case 0://新来的老板：“小有名气”—增加10点客流量
                GameManager._instance.kladd += 10 * _ddnum;
                txt_base.text = "描述:增加10点客流量";
                break;
            case 1://成了街坊里的常客：“风云人物”—增加100点客流量
                GameManager._instance.kladd += 100 * _ddnum;
                txt_base.text = "描述:增加100点客流量";
                break;
            case 2://也许你再补充点柴米油盐，大家会买的更多：“过日子专家”1阶—提高30点日常用品出售率
                GameManager._instance.itemtypegailvlist1[0] += 30 * _ddnum;
                txt_base.text = "描述:提高30点日常用品出售率";
                break;
            case 3://可以多准备些日常生活用品：“生活小能手”2阶—提高60点日常用品出售率
                GameManager._instance.itemtypegailvlist1[0] += 60 * _ddnum;
                txt_base.text = "描述:提高60点日常用品出售率";
                break;
            case 4://哪个小朋友会拒绝糖果：“甜品小天使”3阶—提高100点日常用品出售率
                GameManager._instance.itemtypegailvlist1[0] += 100 * _ddnum;
                txt_base.text = "描述:提高100点日常用品出售率";
                break;
        }
    }

    /// <summary>
    /// The greedy pattern takes the text between the last "(" and the last ")", for example "3天"
    /// from "X(3天)". Without parentheses the pattern does not match and returns the whole name, so
    /// "X" becomes "X(X)" and is compared as catalogue name plus "(X)". Returns 0 when nothing
    /// matches.
    /// </summary>
    public int SetChid(string _name)
    {
        string _kuohao = Regex.Replace(_name, @"(.*\()(.*)(\).*)", "$2");
        if (_kuohao == _name)
        {
            _name += "(" + _kuohao + ")";
        }
        for (int i = 0; i < chlist_zong.Count; i++)
        {
            if (_name == chlist_zong[i].name + "(" + _kuohao + ")")
                return chlist_zong[i].id;
        }
        return 0;
    }
}
