/*
 * Models one wanted-item card held by a customer. Initialize stores the item id, growth factor,
 * booth type and customer index, and prices the item and picks its art before activating the
 * object. While the card is active, Panduan checks every half second whether a slot of booth
 * bmtype holds the item at or below money * growth, and may call OnMouseDown to sell it. A sale
 * flies the card to the money icon, adds customer and booth experience, pays out, takes stock from
 * the slot and rebuilds the booth. It then sets state, which Dialog reads to see that the card is
 * done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Demand : MonoBehaviour
{
	public int id;
	public int dialog;
	public string gudong;
	public int volume;
	public int bmtype;
	public float money;
	public float growth;
	public SpriteRenderer sp;
	public SpriteRenderer sp1;
	public bool state;
	public Transform moneyimg_cos;
	public GameManager gm;
	public BoothManager bm;
	public BagManager bg;
	public MaijiaManager mm;
	public TaskManager tm;
	private Items iteminfo;
	private bool c_money;
	private Animator anim;


	private void Awake()
	{
		sp = GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
	}

	private void OnEnable()
	{
		state = false;
		// The sprite is only switched on here, when the booth shown matches this card's booth;
		// otherwise its enabled flag is left as it was.
		if (bm.type == bmtype)
		{
			sp.enabled = true;
		}
		// Sorting layers are named by numbers; the card sits on "25" and is raised to "26" when it
		// flies off after a sale.
		sp.sortingLayerName = 25.ToString();
		// Polling runs until a sale stops all coroutines, or until the object is deactivated,
		// which also stops them.
		StartCoroutine("Panduan");
	}

	/// <summary>
	/// Price, volume and sprite are set before SetActive(true), so OnEnable and the polling see
	/// this item's values.
	/// </summary>
	public void Initialize(int sid, float gr, int _bt, int _digid)
	{
		id = sid;
		bmtype = _bt;
		growth = gr;
		dialog = _digid;
		Setid();
		cardimg();
		gameObject.SetActive(true);
		transform.localScale = new Vector3(0.78f, 0.78f, 1);
		transform.localPosition = new Vector3(0, 0.1f, 0);
	}

	private void Setid()
	{
		// When the id is unknown the method returns early, so money and volume keep whatever they
		// held before.
		iteminfo = ItemTxtinfo._instance.GetItemInfoById(id);
		if (iteminfo == null)
		{
			return;
		}
		var k = 0f;
		// k is a markup fraction chosen by item type; a type outside 1 to 7 leaves it at 0.
		switch (iteminfo.itemtype)
		{
			case 1:
				k = 20 / 100f;
				break;
			case 2:
				k = 40 / 100f;
				break;
			case 3:
				k = 60 / 100f;
				break;
			case 4:
				k = 80 / 100f;
				break;
			case 5:
				k = 30 / 100f;
				break;
			case 6:
				k = 50 / 100f;
				break;
			case 7:
				{
					// Type 7 draws a grade. Range(0, 8) gives 0 to 7, and d < 6 (6 in 8) gives k =
					// -0.8. Otherwise a roll of 0 to 15 sets k: 0–5 gives -0.3, 6–9 gives 0.5,
					// 10–12 gives 1.5, 13–14 gives 3 and 15 gives 6. Each grade also writes its
					// label into gudong.
					var d = Random.Range(0, 8);
					if (d < 48 / 8)
					{
						k = -80 / 100f;
						gudong = "(假)";
					}
					else
					{
						d = Random.Range(0, 16);
						if (d < 96 / 16)
						{
							k = -30 / 100f;
							gudong = "(碎片)";
						}
						else if (d >= 96 / 16 && d < 160 / 16)
						{
						    k = 50 / 100f;
							gudong = "(残缺)";
						}
						else if (d >= 160 / 16 && d < 208 / 16)
						{
						    k = 150 / 100f;
							gudong = "(瑕疵)";
						}
						else if (d >= 208 / 16 && d < 240 / 16)
						{
						    k = 300 / 100f;
							gudong = "(姣好)";
						}
						else if (d == 240 / 16)
						{
							k = 600 / 100f;
							gudong = "(完美)";
						}
					}
				}
				break;
		}

		// A market price of -1 means the price is computed: pifa + pifa * (k + (50 - min(gailv,
		// 50)) / 100) + ratio. For example, pifa 10, k 0.4, gailv 20 and ratio 1 give 10 + 10 *
		// 0.7 + 1 = 18. A gailv of 50 or more adds nothing.
		if (iteminfo.shichang_money == -1)
		{
			money = iteminfo.pifa_money +
			        (iteminfo.pifa_money * (k + (50 - Mathf.Min(iteminfo.gailv, 50)) / 100f) +
			         iteminfo.ratio);
		}
		else
		{
			money = iteminfo.shichang_money;
		}
		// Rounded to two decimals; Panduan and OnMouseDown compare slot prices against this value
		// times growth.
		money = (float)Math.Round(money, 2);
		// volume is the number of booth slots the item takes; a sale also takes stock from volume
		// - 1 slots that hold -id.
		volume = iteminfo.volume;
	}


	/// <summary>
	/// Returns the item type, or 0 for an unknown id. It also overwrites iteminfo as a side effect.
	/// </summary>
	private int SetType(int _id)
	{
		iteminfo = ItemTxtinfo._instance.GetItemInfoById(_id);
		if (iteminfo == null)
		{
			return 0;
		}
		return iteminfo.itemtype;
	}

	private void cardimg()
	{
		// The art is matched on the absolute id, so a negative id shows the same art; when nothing
		// matches, the first entry's art is used.
		if (id != 0)
		{
			for (var i = 0; i < gm.itemimglist.Count; i++)
			{
				if (gm.itemimglist[i].id == System.Math.Abs(id))
				{
					sp.sprite = gm.itemimglist[i].CardFaceArtwork;
                    return;
				}
			}
			sp.sprite = gm.itemimglist[0].CardFaceArtwork;
		}
		else
		{
			// With id 0 the sprite is cleared; the renderer itself stays for later use.
			sp.sprite = null;
		}
	}

	/// <summary>
	/// c_money is cleared on each pass and set if any slot has this item priced within budget. For
	/// example, money 18 and growth 1.5 give a budget of 27, so a slot priced 25 matches. The sale
	/// fires only when the helper returned for bmtype reports the same bmtype and the card is not
	/// yet sold.
	/// </summary>
	private IEnumerator Panduan()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			c_money = false;
			for (var i = 0; i < bm.boothlist[bmtype].bc.Count; i++)
			{
				for (var j = 0; j < bm.boothlist[bmtype].bc[i].Boothindex.Length; j++)
				{
					if (bm.boothlist[bmtype].bc[i].Boothindex[j].itemid == id &&
					    bm.boothlist[bmtype].bc[i].Boothindex[j].money <= money * growth)
					{
						c_money = true;
						if (YonrenScManager._in.Setshux(bmtype).bmtype == bmtype && !state)
						{

							OnMouseDown();
						}
					}
				}
			}
		}
	}
	private bool Bagid(int bagid)
	{
		for (var i = 0; i < bg.baglist.Count; i++)
		{
			if (bg.baglist[i].id == bagid)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Called by iTween when the one-second flight ends; it triggers the money counter animation
	/// and coin sound, then hides the card.
	/// </summary>
	public void OnMoveEnd()
	{
		gm.anim_money.SetTrigger("Jihuo");
		SoundManager._in.Play("金币");
		sp.enabled = false;
	}

	public void OnMouseDown()
	{
		// A card already sold sells nothing more while it flies away.
		if (state) return;
		// Only the first matching slot is sold from; the method returns after it. When Panduan has
		// found one within the budget (c_money), only such a slot is taken.
		for (var i = 0; i < bm.boothlist[bmtype].bc.Count; i++)
		{
			for (var j = 0; j < bm.boothlist[bmtype].bc[i].Boothindex.Length; j++)
			{
				if (bm.boothlist[bmtype].bc[i].Boothindex[j].itemid == id &&
				    (!c_money || bm.boothlist[bmtype].bc[i].Boothindex[j].money <= money * growth))
				{
					// yr is read before any changes; a non-negative yr.id later selects the pay
					// formula with the skill bonus.
					var yr = YonrenScManager._in.Setshux(bmtype);
					// The flight and sound play only while the card is visible; on a booth that
					// isn't shown, the sale still goes through without them.
					if (transform.GetComponent<SpriteRenderer>().enabled)
					{
						SoundManager._in.Play("出售");
						anim.SetTrigger("Jihuo");
						tm.taskxiechen(SetType(id));
						// Moving the card up one level in the hierarchy keeps it from following
						// its old parent while it flies.
						transform.parent = transform.parent.parent;
						sp.sortingLayerName = 26.ToString();
						iTween.MoveTo(gameObject, iTween.Hash("position", moneyimg_cos.parent.TransformPoint(moneyimg_cos.localPosition), "time", 1.0f, "oncomplete", "OnMoveEnd","onCompleteTarget", gameObject));

					}
					// Customer level-up at ex_max. ex_max is multiplied by the new level + 1, so
					// going from level 1 to 2 with ex_max 10 gives 30. At level 10 ex keeps
					// counting and nothing more rises.
					var renma = mm.rdlist[dialog];
					renma.ex += 1;
					if (renma.ex >= renma.ex_max)
					{
						if (renma.lv < 10)
						{
						    renma.lv += 1;
							renma.ex_max *= renma.lv + 1;
							renma.ex = 0;
							renma.speed += renma.speed_up;
							renma.money_multiple += renma.money_multiple_up;
							renma.money_add += renma.money_add_up;
							renma.stars_gl += renma.stars_gl_up;
							gm.kllist[dialog] += 10 / 100f;

							// rwgllist also holds value copies, so the raised num is stored back.
							var gai = mm.rwgllist[dialog];
							gai.num += renma.gailv_up;
							mm.rwgllist[dialog] = gai;
						}
					}
					// rdlist holds value copies, so the changed copy is written back on every sale.
					mm.rdlist[dialog] = renma;
					// Booth experience: on reaching ex_max, this booth's level rises and ex_max is
					// multiplied by the new level, so level 1 to 2 with ex_max 20 gives 40.
					gm.ex += 1;
					if (gm.ex >= gm.ex_max)
					{
						gm.lv[bmtype] += 1;
						gm.ex_max *= gm.lv[bmtype];
						Xinxi_ui._instance.TextShow("摊铺等级提升！");
					}
					// The star roll uses stars_gl read after any level-up above, so a raised
					// chance applies to this very sale.
					suiji(mm.rdlist[dialog].stars_gl);
					// This local money is the payout; the field money, the card's reference price,
					// is left unchanged.
					var money = 0f;

					// Example with a slot priced 20, nengli[type - 1] = 4, money_multiple 1.5 and
					// money_add 2: 20 * 1.2 * 1.5 + 2 = 38. Without a helper the same numbers give
					// 20 * 1.5 + 2 = 32.
					if (yr.id >= 0)
					{
						money = bm.boothlist[bmtype].bc[i].Boothindex[j].money *
									(1 + yr.nengli[SetType(id) - 1] * 0.05f) *
									mm.rdlist[dialog].money_multiple + mm.rdlist[dialog].money_add;
						gm.Moneychange(money);
						DealXinxi._in.Show(id.ToString(), money.ToString());
					}
					else
					{
						money = bm.boothlist[bmtype].bc[i].Boothindex[j].money * mm.rdlist[dialog].money_multiple +
						        mm.rdlist[dialog].money_add;
						gm.Moneychange(money);
						DealXinxi._in.Show(id.ToString(), money.ToString());
					}
					// The per-booth sales totals are replaced as a whole value, adding this payout
					// and one to the count.
					Mianban.ytlist[bmtype] = new Yltype
					{
						money = Mianban.ytlist[bmtype].money + money,
						num = Mianban.ytlist[bmtype].num + 1,
					};
					// One unit of stock leaves the slot; a slot that reaches zero is reset to an
					// empty state with itemid 0.
					ItemMoney item = bm.boothlist[bmtype].bc[i].Boothindex[j];
					item.num -= 1;
					if (item.num <= 0)
					{
						item.itemid = 0;
						item.money = 0;
						item.gudong = "";
						item.num = 0;
					}
					bm.boothlist[bmtype].bc[i].Boothindex[j] = item;
					// The other cells of a multi-slot item hold -id in the same row and lose one
					// unit each. With volume 3, one scan handles two such cells and the loops end.
					for (var l = 0; l < volume - 1; l++)
					{
						for (var o = 0; o < bm.boothlist[bmtype].bc[i].Boothindex.Length && l < volume - 1; o++)
						{
							if (bm.boothlist[bmtype].bc[i].Boothindex[o].itemid == -id)
							{
								item = bm.boothlist[bmtype].bc[i].Boothindex[o];
								item.num -= 1;
								if (item.num <= 0)
								{
									item.itemid = 0;
									item.money = 0;
									item.gudong = "";
									item.num = 0;
								}
								bm.boothlist[bmtype].bc[i].Boothindex[o] = item;
								l++;
							}
						}
					}
					// Rebuilds the display of the booth type currently shown.
					bm.BoothCreat(0, bm.type);
					// state marks the card as sold, for Dialog's Panduan, and stopping the
					// coroutines ends this card's polling.
					state = true;
					StopAllCoroutines();
					return;
				}
			}
		}
	}

	/// <summary>
	/// a is 0 to 100 inclusive, 101 values, so a star is given with chance about b / 101; b = 10
	/// gives 10 in 101.
	/// </summary>
	public void suiji(float b)
	{
		var a = UnityEngine.Random.Range(0, 100 + 1);
		if (a >= 0 && a < b)
		{
			gm.Starschange(1);
		}
	}


	private void MoneyItemCreat(float a)
	{
		var x = (int)a / 100;
		var y = ((int)a - x * 100) / 10;
		var z = (int)a - x * 100 - y * 10;
		var b = (int)((a - (int)a) * 10);
		for (var i = 0; i < x; i++)
		{
			var moneyItem = LomList._instance.MoneyPop();
			moneyItem.GetComponent<Money>().Initialize(4, bmtype);
			moneyItem.transform.position = transform.position;
			GameManager._instance.myAction += moneyItem.GetComponent<Money>().Show;
		}

		for (var i = 0; i < y; i++)
		{
			var moneyItem = LomList._instance.MoneyPop();
			moneyItem.GetComponent<Money>().Initialize(3, bmtype);
			moneyItem.transform.position = transform.position;
			GameManager._instance.myAction += moneyItem.GetComponent<Money>().Show;
		}

		for (var i = 0; i < z; i++)
		{
			var moneyItem = LomList._instance.MoneyPop();
			moneyItem.GetComponent<Money>().Initialize(2, bmtype);
			moneyItem.transform.position = transform.position;
			GameManager._instance.myAction += moneyItem.GetComponent<Money>().Show;
		}

		for (var i = 0; i < b; i++)
		{
			var moneyItem = LomList._instance.MoneyPop();
			moneyItem.GetComponent<Money>().Initialize(1, bmtype);
			moneyItem.transform.position = transform.position;
			GameManager._instance.myAction += moneyItem.GetComponent<Money>().Show;
		}
	}

}
