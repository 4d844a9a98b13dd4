/*
 * A falling pickup of one of five kinds. Initialize sets its kind, size, sprite and booth type,
 * and it falls as a dynamic body until it reaches y -2, where it is frozen. Moving the pointer
 * onto it pays out stars or money by kind. Show hides it unless its booth type is the one on view,
 * and Shanchu returns it to the LomList pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour
{
    public int id;
    public int bmtype;

    public List<Sprite> splist;

    SpriteRenderer sr;
    Rigidbody2D rd;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        rd = GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
        // Reset on every enable so a pooled pickup that was frozen falls again.
        rd.bodyType = RigidbodyType2D.Dynamic;
    }

    void Update()
    {
        if (transform.position.y <= -2)
        {
            rd.bodyType = RigidbodyType2D.Static;
        }
    }

    public void Initialize(int _id, int _bmtype)
    {
        id = _id;
        // An id outside 0–4 keeps its current scale but still indexes splist, which needs an entry
        // for it.
        switch (id)
        {
            case 0: transform.localScale = new Vector2(0.6f, 0.6f); break;
            case 1: transform.localScale = new Vector2(0.3f, 0.3f); break;
            case 2: transform.localScale = new Vector2(0.4f, 0.4f); break;
            case 3: transform.localScale = new Vector2(0.5f, 0.5f); break;
            case 4: transform.localScale = new Vector2(0.6f, 0.6f); break;
        }
        bmtype = _bmtype;
        sr.sprite = splist[id];
    }

    public void Shanchu()
    {
        // Also unsubscribes Show from myAction so a pooled pickup stops responding to that event.
        LomList._instance.MoneyPush(gameObject);
        GameManager._instance.myAction -= Show;
    }

    public void PointerEnter()
    {
        // Kind 0 gives one star; kinds 1 to 4 give 0.1, 1, 10 and 100 money.
        switch (id)
        {
            case 0: GameManager._instance.Starschange(1); break;
            case 1: GameManager._instance.Moneychange(0.1f); break;
            case 2: GameManager._instance.Moneychange(1); break;
            case 3: GameManager._instance.Moneychange(10); break;
            case 4: GameManager._instance.Moneychange(100); break;
            default: break;
        }
    }

    public void Show()
    {
        if (BoothManager._in.type == bmtype)
        {
            GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
