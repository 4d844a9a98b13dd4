/*
 * Drives a booth customer or a passer-by. Star walks a customer from off-screen right to its slot
 * pos at the speed from mm.rdlist[id]. OnMoveEnd then shows the bubble and patience bar and starts
 * Panduan. Update drains patience, and Panduan watches whether every Demand card in dmlist is
 * sold; either path calls Move, which frees the slot in gm.poslist and walks the customer off
 * left. Destor returns the cards and this object to pools. Guoke instead sends a passer-by across
 * the screen. Show hides or shows all renderers depending on whether the displayed booth is
 * bmtype.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Dialog : MonoBehaviour
{
	public int id;
	public float time_s;
	public List<Demand> dmlist;
	public int index;
	public Vector2 pos;
	public int state;
	public int bmtype;
	public SpriteRenderer timeimg;
	public SpriteRenderer dialog;
	public GameManager gm;
	public Animator anim;
	public float xpos;
	public MaijiaManager mm;

    private float time;

	private void Awake()
	{
		// Relies on child order: the last child is the patience bar and the second-to-last is the
		// speech bubble.
		timeimg = transform.GetChild(transform.childCount - 1).GetComponent<SpriteRenderer>();
		dialog = transform.GetChild(transform.childCount - 2).GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
	}

	private void OnEnable()
	{
		// Resets a pooled object: it starts hidden at (10, -1), off to the right, with state 0.
		transform.localScale = new Vector3(1.8f, 1.8f, 1);
		state = 0;
		timeimg.gameObject.SetActive(false);
		dialog.gameObject.SetActive(false);
		transform.position = new Vector2(10, -1);
		time = 0;
	}

	/// <summary>
	/// _bo picks patience: 20 seconds if true, 2 seconds otherwise. Each child sprite gets layer 23
	/// - index, so index 0 uses "23" and index 1 uses "22".
	/// </summary>
	public void Star(int inde, bool _bo)
	{
		index = inde;
		if (_bo)
		{
			time_s = 20f;
		}
		else
		{
			time_s = 2f;
		}
		foreach (var s in GetComponentsInChildren<Transform>())
		{
			if (s.GetComponent<SpriteRenderer>())
			{
				s.GetComponent<SpriteRenderer>().sortingLayerName = (23 - index).ToString();
			}
		}
		timeimg.transform.localScale = new Vector2(xpos, 0.2f);
		Show();
		anim.SetBool("Move", true);
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.parent.TransformPoint(pos), "speed", mm.rdlist[id].speed, "oncomplete", "OnMoveEnd",
				"onCompleteTarget", gameObject, "EaseType", "linear"));
	}

	/// <summary>
	/// A passer-by walks at a random height of 2 to 3 and picks its direction by a coin flip; a
	/// negative x scale mirrors it when walking right. The integer Range(8, 14) gives 8 to 13
	/// seconds. On arrival Destor runs with state 0, so the object goes back to the passer-by pool.
	/// </summary>
	public void Guoke()
	{
		var u = Random.Range(2.0f, 3.0f);
		anim.SetBool("Move", true);
		if (Random.Range(0, 2) == 0)
		{
			transform.localScale = new Vector3(1.6f, 1.6f, 1);
			transform.position = new Vector2(10, u);
			iTween.MoveTo(gameObject, iTween.Hash("position", transform.parent.TransformPoint(new Vector2(-10, u)),"time",Random.Range(8, 14), "oncomplete", "OnMoveEnd1",
				"onCompleteTarget", gameObject, "EaseType", "linear"));
		}
		else
		{
			transform.localScale = new Vector3(-1.6f, 1.6f, 1);
			transform.position = new Vector2(-10, u);
			iTween.MoveTo(gameObject, iTween.Hash("position", transform.parent.TransformPoint(new Vector2(10, u)), "time", Random.Range(8, 14), "oncomplete", "OnMoveEnd1",
				"onCompleteTarget", gameObject, "EaseType", "linear"));
		}
	}

	private void Update()
	{
		if (state == 1)
		{
			// The bar shrinks linearly from xpos to 0. With time_s 20 it turns yellow at 8 s and
			// red at 14 s, and the customer leaves at 20 s.
			time = Mathf.Max(0, time + Time.deltaTime);
			timeimg.transform.localScale = new Vector2(xpos * (time_s - time) / time_s, 0.2f);
			if (time >= 0.7 * time_s)
			{
				timeimg.color = new Color(1, 0, 0, 1);
			}
			else if (time >= 0.4 * time_s)
			{
				timeimg.color = new Color(1, 1, 0, 1);
			}
			if (time >= time_s)
			{
				// The served check stops too, so Move runs only once.
				StopCoroutine("Panduan");
				Move();
				time = 0;
			}
		}
	}

	/// <summary>
	/// iTween calls this when the customer reaches pos; state 1 starts the countdown in Update.
	/// </summary>
	public void OnMoveEnd()
	{
		state = 1;
		anim.SetBool("Move", false);
		timeimg.gameObject.SetActive(true);
		dialog.gameObject.SetActive(true);
		timeimg.color = new Color(0, 1, 0, 1);
		StartCoroutine("Panduan");
	}

	public void OnMoveEnd1()
	{
		Destor();
	}

	/// <summary>
	/// state 2 stops the countdown and tells Destor this was a customer. Clearing the position
	/// entry frees the spot for another customer.
	/// </summary>
	private void Move()
	{
		state = 2;
		timeimg.gameObject.SetActive(false);
		dialog.gameObject.SetActive(false);
		timeimg.color = new Color(0, 1, 0, 0);
		gm.poslist[bmtype].pos[index] = 0;
		anim.SetBool("Move", true);
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.parent.TransformPoint(new Vector2(-10, -1)), "speed", mm.rdlist[id].speed,"oncomplete", "OnMoveEnd1",
				"onCompleteTarget", gameObject, "EaseType", "linear"));
	}

	/// <summary>
	/// Each card is deactivated and pooled, and dmlist is emptied. State 2 means the object came
	/// through Move and goes back to the customer pool, also leaving myAction; otherwise it goes to
	/// the passer-by pool.
	/// </summary>
	public void Destor()
	{
		for (var i = 0; i < dmlist.Count; i++)
		{
			dmlist[i].gameObject.SetActive(false);
			LomList._instance.DemandPush(dmlist[i].gameObject);
		}
		dmlist.Clear();
		if (state == 2)
		{
			LomList._instance.DialogPush(gameObject);
			GameManager._instance.myAction -= Show;
		}
		else
		{
			LomList._instance.GuokePush(gameObject);
		}
	}


	/// <summary>
	/// Besides each card's own renderer, the renderer of its first child is toggled too.
	/// </summary>
	public void Show()
	{
		if (BoothManager._in.type == bmtype)
		{
			foreach (var s in GetComponentsInChildren<Transform>())
			{
				if (s.GetComponent<SpriteRenderer>())
				{
					s.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
			dialog.enabled = true;
			timeimg.enabled = true;
			for (var i = 0; i < dmlist.Count; i++)
			{
				dmlist[i].GetComponent<SpriteRenderer>().enabled = true;
				dmlist[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		else
		{
			foreach (var s in GetComponentsInChildren<Transform>())
			{
				if (s.GetComponent<SpriteRenderer>())
				{
					s.GetComponent<SpriteRenderer>().enabled = false;
				}
			}
			timeimg.enabled = false;
			dialog.enabled = false;
			for (var i = 0; i < dmlist.Count; i++)
			{
				dmlist[i].GetComponent<SpriteRenderer>().enabled = false;
				dmlist[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			}
		}
	}

	/// <summary>
	/// f counts sold cards. With an empty dmlist, f = 0 &gt;= 0, so the customer leaves at the
	/// first check.
	/// </summary>
	private IEnumerator Panduan()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			var f = 0;
			for (var i = 0; i < dmlist.Count; i++)
			{
				if (dmlist[i].state)
				{
					f++;
				}
			}
			if (f >= dmlist.Count)
			{
				StopAllCoroutines();
				Move();
			}
		}
	}
}
