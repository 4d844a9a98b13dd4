/*
 * Keeps one reuse pool for each kind of UI object: goods, booth buttons, demand, dialog, Guoke,
 * booth items, dian, yr and money objects. Each Push hides an active object and files it, or
 * destroys it once its list already holds maxCount. Each Pop takes the object pooled longest ago
 * from index 0, or instantiates the prefab when the pool is empty. DialogPop instead rolls a
 * dialog id by weighted chance from the MaijiaManager table and reuses only a pooled dialog with
 * that id.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

//对象池（所有loam对象）
public class LomList : MonoBehaviour
{
    
    public static LomList _instance;//公开该对象池
    public List<GameObject> boothbtnlist;
    public GameObject boothbtn;

    public List<GameObject> Itemlist;
    public GameObject Item;

    public List<GameObject> demandlist;
    public GameObject Demand;

    public List<GameObject> dialoglist;
    public List<GameObject> Guokelist;
    /// <summary>
    /// Dialog prefabs indexed by dialog id. DialogPop instantiates Dialog[id], so the ids from the
    /// weighted table must be valid indexes here.
    /// </summary>
    public List<GameObject> Dialog;
    /// <summary>
    /// Parent for both dialog and Guoke objects.
    /// </summary>
    public Transform Dialogcos;

    public List<GameObject> boothitemlist;
    public GameObject boothitem;

    public List<GameObject> dianlist;
    public Transform Diancos;
    public GameObject dian;

    public List<GameObject> yritemlist;
    public GameObject yritem;
    public Transform yrcos;

    public List<GameObject> moneylist;
    public GameObject money;
    public Transform moneycos;

    /// <summary>
    /// One cap shared by every pool list.
    /// </summary>
    public int maxCount;//最大数量
    /// <summary>
    /// Supplies rwgllist, the weight table that DialogPop rolls against.
    /// </summary>
    public MaijiaManager mm;
    void Awake()
    {
        _instance = this;

    }
    public void ItemPush(GameObject go)
    {

        // Only active objects are accepted. Pushing an object that is already pooled, and
        // therefore inactive, does nothing instead of adding a duplicate entry.
        if (go.activeSelf)
        {
            //往对象池返回对象的时候，首先要判断场景中的对象数量是否超标
            if (Itemlist.Count < maxCount)
            {
                //没超标就返还:1、让对象隐藏 2、集合这个对象
                go.SetActive(false);
                // Pooled goods are moved to the end of their parent's children.
                go.transform.SetAsLastSibling();
                Itemlist.Add(go);
            }
            else
            {
                //超标就删除
                GameObject.Destroy(go);
            }
        }
    }
    public GameObject ItemPop()
    {   //根据情况返回对象池中的对象
        if (Itemlist.Count > 0)
        {
            // Pools are first in, first out: index 0 holds the object pushed earliest.
            GameObject go = Itemlist[0];//取出第一个打开
            go.SetActive(true);//打开这个对象
            Itemlist.RemoveAt(0);//移除在对象池中的这个对象
            return go; //返回这个对象
        }
        //对象池没有的时候，生成一个新的
        GameObject newgo = GameObject.Instantiate(Item);
        newgo.SetActive(true);
        return newgo; //返回这个新的对象
    }
    public void Boothbtn_Push(GameObject go)
    {
        if (go.activeSelf)
        {
            //往对象池返回对象的时候，首先要判断场景中的对象数量是否超标
            if (boothbtnlist.Count < maxCount)
            {
                //没超标就返还:1、让对象隐藏 2、集合这个对象
                go.SetActive(false);
                boothbtnlist.Add(go);
            }
            else
            {
                //超标就删除
                GameObject.Destroy(go);
            }
        }
    }
    /// <summary>
    /// index is written into the first child's Text as the button label.
    /// </summary>
    public GameObject Boothbtn_Pop(int index)
    {   //根据情况返回对象池中的对象
        if (boothbtnlist.Count > 0)
        {
            GameObject go = boothbtnlist[0];//取出第一个打开
            go.SetActive(true);//打开这个对象
            go.transform.GetChild(0).GetComponent<Text>().text = (index).ToString();
            // Only a pooled button is moved to sibling position index. A new instance keeps the
            // place Instantiate gives it.
            go.transform.SetSiblingIndex(index);
            boothbtnlist.RemoveAt(0);//移除在对象池中的这个对象     
            return go; //返回这个对象
        }
        //对象池没有的时候，生成一个新的
        GameObject newgo = GameObject.Instantiate(boothbtn);
        newgo.transform.GetChild(0).GetComponent<Text>().text = (index).ToString();
        newgo.SetActive(true);
        return newgo; //返回这个新的对象
    }
    public void DemandPush(GameObject go)
    {
        if (go.activeSelf)
        {
            //往对象池返回对象的时候，首先要判断场景中的对象数量是否超标
            if (demandlist.Count < maxCount)
            {
                //没超标就返还:1、让对象隐藏 2、集合这个对象
                go.SetActive(false);
                demandlist.Add(go);
            }
            else
            {
                //超标就删除
                GameObject.Destroy(go);
            }
        }
    }
    public GameObject DemandPop()
    {   //根据情况返回对象池中的对象
        if (demandlist.Count > 0)
        {
            GameObject go = demandlist[0];//取出第一个打开
            demandlist.RemoveAt(0);//移除在对象池中的这个对象
            go.SetActive(true);//打开这个对象
            // A reused demand object is moved to the end of its parent's children.
            go.transform.SetAsLastSibling();
            return go; //返回这个对象
        }
        //对象池没有的时候，生成一个新的
        GameObject newgo = GameObject.Instantiate(Demand);
        newgo.SetActive(true);
        return newgo; //返回这个新的对象
    }
    public void DialogPush(GameObject go)
    {
        if (go.activeSelf)
        {
            //往对象池返回对象的时候，首先要判断场景中的对象数量是否超标
            if (dialoglist.Count < maxCount)
            {
                //没超标就返还:1、让对象隐藏 2、集合这个对象
                go.SetActive(false);
                dialoglist.Add(go);
            }
            else
            {
                //超标就删除
                GameObject.Destroy(go);
            }
        }
    }
    public GameObject DialogPop()
    {   //根据情况返回对象池中的对象
        // Each Gai entry covers scope_min to scope_max inclusive. The roll runs from 0 to one
        // below the last entry's scope_max.
        List<Gai> gl = YonrenScManager._in.Gailv(mm.rwgllist);
        int rand = UnityEngine.Random.Range(0, gl[gl.Count - 1].scope_max);
        for (int i = 0; i < gl.Count; i++)
        {
            // A roll inside a range is replaced by that range's id. For example, with ranges 0-29
            // for id 0 and 30-99 for id 1, a roll of 10 yields id 0.
            if (gl[i].scope_min <= rand && gl[i].scope_max >= rand)
            {
                rand = gl[i].id;
            }
        }



        if (dialoglist.Count > 0)
        {
            // Only a pooled dialog whose id equals the rolled id is reused. If none matches, a new
            // one is made even when other dialogs sit in the pool.
            for (int i = 0; i < dialoglist.Count; i++) {
                if (dialoglist[i].GetComponent<Dialog>().id == rand) {
                    GameObject go1 = dialoglist[i];//找出第一个打开
                    go1.SetActive(true);//打开这个对象
                    // Passing false to SetParent keeps the object's local position, rotation and
                    // scale under Dialogcos instead of its world placement.
                    go1.transform.SetParent(Dialogcos, false);
                    dialoglist.RemoveAt(i);//移除在对象池中的这个对象
                    return go1; //返回这个对象
                }
            }
        }
        //对象池没有的时候，生成一个新的
        GameObject newgo = GameObject.Instantiate(Dialog[rand]);
        newgo.GetComponent<Dialog>().id = rand;
        newgo.transform.SetParent(Dialogcos, false);
        newgo.SetActive(true);
        return newgo; //返回这个新的对象
    }
    public void GuokePush(GameObject go)
    {
        if (go.activeSelf)
        {
            //往对象池返回对象的时候，首先要判断场景中的对象数量是否超标
            if (Guokelist.Count < maxCount)
            {
                //没超标就返还:1、让对象隐藏 2、集合这个对象
                go.SetActive(false);
                Guokelist.Add(go);
            }
            else
            {
                //超标就删除
                GameObject.Destroy(go);
            }
        }
    }
    public GameObject GuokePop()
    {   //根据情况返回对象池中的对象
        if (Guokelist.Count > 0)
        {
            GameObject go = Guokelist[0];//取出第一个打开
            go.SetActive(true);//打开这个对象
            go.transform.SetParent(Dialogcos, false);
            Guokelist.RemoveAt(0);//移除在对象池中的这个对象
            return go; //返回这个对象
        }
        //对象池没有的时候，生成一个新的
        GameObject newgo = GameObject.Instantiate(Dialog[UnityEngine.Random.Range(0, Dialog.Count)]);
        newgo.transform.SetParent(Dialogcos, false);
        newgo.SetActive(true);
        return newgo; //返回这个新的对象
    }
    public void BoothitemPush(GameObject go)
    {
        if (go.activeSelf)
        {
            //往对象池返回对象的时候，首先要判断场景中的对象数量是否超标
            if (boothitemlist.Count < maxCount)
            {
                //没超标就返还:1、让对象隐藏 2、集合这个对象
                go.GetComponent<BoothItem>().chooseimg.SetActive(false);
                go.transform.SetSiblingIndex(go.transform.parent.childCount-1);
                go.SetActive(false);
                boothitemlist.Add(go);
            }
            else
            {
                //超标就删除
                GameObject.Destroy(go);
            }
        }
    }
    public GameObject BoothitemPop()
    {   //根据情况返回对象池中的对象
        if (boothitemlist.Count > 0)
        {
            GameObject go = boothitemlist[0];//取出第一个打开
            go.SetActive(true);//打开这个对象
            boothitemlist.RemoveAt(0);//移除在对象池中的这个对象
            return go; //返回这个对象
        }
        //对象池没有的时候，生成一个新的
        GameObject newgo = GameObject.Instantiate(boothitem);
        newgo.SetActive(true);
        return newgo; //返回这个新的对象
    }
    public void DianPush(GameObject go)
    {
        if (go.activeSelf)
        {
            //往对象池返回对象的时候，首先要判断场景中的对象数量是否超标
            if (dianlist.Count < maxCount)
            {
                //没超标就返还:1、让对象隐藏 2、集合这个对象
                go.SetActive(false);
                dianlist.Add(go);
            }
            else
            {
                //超标就删除
                GameObject.Destroy(go);
            }
        }
    }
    public GameObject DianPop()
    {   //根据情况返回对象池中的对象
        if (dianlist.Count > 0)
        {
            GameObject go = dianlist[0];//取出第一个打开
            go.SetActive(true);//打开这个对象
            dianlist.RemoveAt(0);//移除在对象池中的这个对象
            return go; //返回这个对象
        }
        //对象池没有的时候，生成一个新的
        GameObject newgo = GameObject.Instantiate(dian);
        // Only a new dian object is parented to Diancos. A pooled one keeps its current parent.
        newgo.transform.SetParent(Diancos, false);
        newgo.SetActive(true);
        return newgo; //返回这个新的对象
    }
    public void YrPush(GameObject go)
    {
        if (go.activeSelf)
        {
            //往对象池返回对象的时候，首先要判断场景中的对象数量是否超标
            if (yritemlist.Count < maxCount)
            {
                //没超标就返还:1、让对象隐藏 2、集合这个对象
                go.SetActive(false);
                yritemlist.Add(go);
            }
            else
            {
                //超标就删除
                GameObject.Destroy(go);
            }
        }
    }
    public GameObject YrPop()
    {   //根据情况返回对象池中的对象
        if (yritemlist.Count > 0)
        {
            GameObject go = yritemlist[0];//取出第一个打开
            go.SetActive(true);//打开这个对象
            yritemlist.RemoveAt(0);//移除在对象池中的这个对象
            return go; //返回这个对象
        }
        //对象池没有的时候，生成一个新的
        GameObject newgo = GameObject.Instantiate(yritem);
        // Only a new yr object is parented to yrcos. A pooled one keeps its current parent.
        newgo.transform.SetParent(yrcos, false);
        newgo.SetActive(true);
        return newgo;//返回这个新的对象
    }
    public void MoneyPush(GameObject go)
    {
        if (go.activeSelf)
        {
            //往对象池返回对象的时候，首先要判断场景中的对象数量是否超标
            if (moneylist.Count < maxCount)
            {
                //没超标就返还:1、让对象隐藏 2、集合这个对象
                go.SetActive(false);
                moneylist.Add(go);
            }
            else
            {
                //超标就删除
                GameObject.Destroy(go);
            }
        }
    }
    public GameObject MoneyPop()
    {   //根据情况返回对象池中的对象
        if (moneylist.Count > 0)
        {
            GameObject go = moneylist[0];//取出第一个打开
            go.SetActive(true);//打开这个对象
            moneylist.RemoveAt(0);//移除在对象池中的这个对象
            return go; //返回这个对象
        }
        //对象池没有的时候，生成一个新的
        GameObject newgo = GameObject.Instantiate(money);
        // Only a new money object is parented to moneycos. A pooled one keeps its current parent.
        newgo.transform.SetParent(moneycos, false);
        newgo.SetActive(true);
        return newgo;//返回这个新的对象
    }
}
