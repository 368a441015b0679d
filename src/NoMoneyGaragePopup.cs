/*
 * Tells the player they lack coins for a purchase and offers to go back or open the shop scene.
 * The static price must be set before the popup starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NoMoneyGaragePopup : GenericPopup
{
	public static int price;
	public Text labelText;
	public Text backBtnLabel;
	public Text shopBtnLabel;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		StartCoroutine(Initialize());
	}

	private IEnumerator Initialize()
	{
		//wait for GameManager to be initialized
		yield return new WaitForEndOfFrame();
		
		// In the template, %X% becomes the price in red and %Y% the player's coins in yellow. With
		// price 500 and 120 coins, "500 coins" and "120 coins" go in, followed by the localized
		// coins word.
		string noMoneytext = textManager.GetText("noMoney");
		string priceString = GeneralFunctions.ColoredText(price + " " + textManager.GetText("coins"), "red");
		noMoneytext = noMoneytext.Replace("%X%" , priceString);
		
		string moneyString = GameManager.Instance.GetGameStatus().savedProperties.coins + " " + textManager.GetText("coins");
		moneyString = GeneralFunctions.ColoredText(moneyString, "yellow");
		noMoneytext = noMoneytext.Replace("%Y%" , moneyString);
		
		labelText.text = noMoneytext;
		
		backBtnLabel.text = textManager.GetText("back");
		shopBtnLabel.text = textManager.GetText("shop");
	}
	
	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.Back_NoMoneyGarage_Popup.ToString() || button.name == "ScriptsHolder") {
			ClosePopup();
		}
		if (button.name == AllButtons.Shop_NoMoneyGarage_Popup.ToString()) {
			loader.LoadNewScene(SceneNames.Shop , true , LoadingDirection.Default , LoadingGraphics.LoadingPrefab.ToString());
		}
	}
}
