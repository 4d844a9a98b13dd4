/*
 * Passes the dropdown's selected index to ym.OnGuyon1 on a button press, then hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Diaopai : MonoBehaviour
{
	public YonrenScManager ym;
	public Dropdown dd;

	private void Start()
	{

	}

	private void Update()
	{
	}

	public void BtnDown()
	{
		ym.OnGuyon1(dd.value);
		gameObject.SetActive(false);
	}
}
