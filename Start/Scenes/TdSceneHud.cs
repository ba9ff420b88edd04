using UnityEngine;

/// <summary>
/// The HUD of the "td" scene: a panel manager ("UI") with the HUD and the main menu, the HUD's dialogs
/// (Continue, PowerBand, PowerUpPurchase, Victory) and tutorials. Buttons are named for what they do or
/// by the field that holds them: Pause, BtnResumeGame, BtnSound / BtnSoundMute, Use Power Up, Coins,
/// Restart, Complete, Load Menu, Main Menu, Power Band, ArrowBtns 0 / 1 (turn while shooting); in Continue: Continue Run, Give Up;
/// in PowerBand: PowerBandResume, PowerBandTryAgain, BtnPowerBandHealth / Speed / Accuracy / Time,
/// BtnPowerBandBuy (all), Buy Speed, Buy Accuracy, Band Coins; in PowerUpPurchase: Buy Power Up, Close;
/// the messages' OK and Close Message, the coin screen's Close Coins.
/// </summary>
public partial class TdScene
{
	void BuildHud()
	{
		var ui = new GameObject("UI");
		ui.transform.position = new Vector3(0, 1000, 0);
		ui.AddComponent<UIPanelManager>();
		Obj("Main_Menu", ui.transform).SetActive(false);
		Hud = Add<TdHUD>("HUD", ui.transform);
		Transform hud = Hud.transform;
		Hud.Dialogs = Add<UIPanelManager>("Dialogs", hud);
		Hud.Tutorial = Add<UIPanelManager>("Tutorial", hud);
		Transform cont = Panel("Continue", Hud.Dialogs.transform);
		Transform band = Panel("PowerBand", Hud.Dialogs.transform);
		Transform purchase = Panel("PowerUpPurchase", Hud.Dialogs.transform);
		Panel("Victory", Hud.Dialogs.transform);
		foreach (string tutorial in new[] { "Panel Tutorial Shoot", "Panel Tutorial LineUp", "Panel Tutorial Turn" })
			Panel(tutorial, Hud.Tutorial.transform);
		Hud.BtnPowerBandHealth = Add<UIStateToggleBtn>("BtnPowerBandHealth", band);
		Hud.BtnPowerBandSpeed = Add<UIStateToggleBtn>("BtnPowerBandSpeed", band);
		Hud.BtnPowerBandAccuracy = Add<UIStateToggleBtn>("BtnPowerBandAccuracy", band);
		Hud.BtnPowerBandTime = Add<UIStateToggleBtn>("BtnPowerBandTime", band);
		Hud.BtnPowerBandBuy = Add<UIStateToggleBtn>("BtnPowerBandBuy", band);
		Hud.HUDFailsMessages = new[] { "So close!", "Keep dribbling!" };
		Fill(Hud, 10, field => field.StartsWith("Cont") ? cont
			: field.StartsWith("PowerBand") || field.StartsWith("PB") ? band : field == "PowerUpIcons" ? purchase : null);
		Hud.BtnResumeGame.SetActive(false);
		// Only a tutorial points these at something.
		Hud.TapTarget = Hud.DunkTarget = null;

		Button(Obj("Pause", hud), Hud, "Button_Pause");
		Button(Hud.BtnResumeGame, Hud, "Button_UnPause");
		Button(Hud.BtnSound, Hud, "Button_ToggleSound");
		Button(Hud.BtnSoundMute, Hud, "Button_ToggleSound");
		Button(Obj("Use Power Up", hud), Hud, "Button_UsePowerUp");
		Button(Obj("Coins", hud), Hud, "Button_Coin");
		Button(Obj("Restart", hud), Hud, "Button_RestartHelper");
		Button(Obj("Complete", hud), Hud, "Button_Complete");
		Button(Obj("Load Menu", hud), Hud, "Button_LoadMenuHelper");
		Button(Obj("Main Menu", hud), Hud, "GUI_LoadMenu");
		Button(Obj("Power Band", hud), Hud, "GUI_BringPowerBand");
		Button(Hud.ArrowBtns[0], Hud, "Button_TurnLeft");
		Button(Hud.ArrowBtns[1], Hud, "Button_TurnRight");
		Button(Obj("Continue Run", cont), Runner, "ExtraLifeCallBack");
		Button(Obj("Give Up", cont), Runner, "DefeatCallBack");
		Button(Hud.PowerBandResume, Hud, "Button_UnPausePowerBand");
		Button(Hud.PowerBandTryAgain, Hud, "Button_Replay");
		Button(Hud.BtnPowerBandHealth.gameObject, Hud, "Button_SetPowerBandModeHealth");
		Button(Hud.BtnPowerBandSpeed.gameObject, Hud, "Button_SetPowerBandModeSpeed");
		Button(Hud.BtnPowerBandAccuracy.gameObject, Hud, "Button_SetPowerBandModeAccuracy");
		Button(Hud.BtnPowerBandTime.gameObject, Hud, "Button_SetPowerBandModeTime");
		Button(Hud.BtnPowerBandBuy.gameObject, Hud, "Button_BuyAllPowerUp");
		Button(Obj("Buy Speed", band), Hud, "Button_BuySpeedPowerUp");
		Button(Obj("Buy Accuracy", band), Hud, "Button_BuyAccPowerUp");
		Button(Obj("Band Coins", band), Hud, "Button_BringInCoinsPaused");
		Button(Obj("Buy Power Up", purchase), Hud, "Button_BuyPowerUp");
		Button(Obj("Close", purchase), Hud, "Button_ClosePowerUpPurchase");

		Messaging("Messages", ui.transform, false, "Close Message", "Continue Offer", "Coin Screen", "Title", "Text");
	}
}
