/*
 * Drives the single drag ghost shown while a good is dragged. Awake registers the instance, caches
 * the parent RectTransform and hides the ghost. Initialize shows the ghost at the start position,
 * copies the good's id, grade, state and volume, and picks its sprite. Move then keeps the ghost
 * under the mouse.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; 

public class ItemIcon : MonoBehaviour {
    public static ItemIcon _instance;
    //id
    public int id;
    public string gudong;
    //父Item
    public int itempar;
    public int volume;

    public Image img;
    public Item item;
    public GameManager gm;
    

    private RectTransform m_RectTransform;
    private Vector2 pos;
    private void Awake() {
        _instance = this;
        m_RectTransform = transform.parent.GetComponent<RectTransform>();
        gameObject.SetActive(false);
    }
    public void Initialize(int number,string _gd,int par,int vol, Vector2 pos) {
        gameObject.SetActive(true);
        gameObject.transform.position = pos;
        id = number;
        gudong = _gd;
        itempar = par;
        volume = vol;
        cardimg();
    }
    private void cardimg()
    {
        // For a non-positive id the sprite from the previous drag is kept. A positive id with no
        // match falls back to the first entry.
        if (id > 0) {
            for (int i = 0; i < gm.itemimglist.Count; i++)
            {
                if (gm.itemimglist[i].id == id)
                {
                    img.sprite = gm.itemimglist[i].CardFaceArtwork;
                    return;
                }
            }
            img.sprite = gm.itemimglist[0].CardFaceArtwork;
        }
    }

    public void Move()
    {
                // 将屏幕坐标转换为RectTransform下坐标

        RectTransformUtility.ScreenPointToLocalPointInRectangle(

            m_RectTransform, Input.mousePosition, Camera.main, out pos);

        transform.localPosition = pos;
    }
}
