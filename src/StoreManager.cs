using UnityEngine;

/// <summary>
/// The wholesale store. Each time it opens it lists every item whose enable is 1, at its
/// wholesale price (store cells are itempar 0).
/// </summary>
public class StoreManager : MonoBehaviour {

    public Transform store_cos;

    void OnEnable()
    {
        // Old cells go back to the pool first, then one cell per listed item.
        for (int i = store_cos.childCount - 1; i >= 0; i--)
        {
            LomList._instance.ItemPush(store_cos.GetChild(i).gameObject);
        }
        int index = 0;
        foreach (Items info in ItemTxtinfo._instance.IteminfoDict.Values)
        {
            if (info.enable == 1)
            {
                GameObject pool = LomList._instance.ItemPop();
                pool.transform.SetParent(store_cos, false);
                pool.GetComponent<Item>().Initialize(info.id, "", 0, index);
                index++;
            }
        }
    }

    public void OnPointerEnter()
    {
        ItemIcon._instance.item = store_cos.GetChild(0).GetComponent<Item>();
    }

    public void OnPointerExit()
    {
        ItemIcon._instance.item = null;
    }

}
