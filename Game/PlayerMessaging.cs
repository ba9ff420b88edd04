using UnityEngine;

/// <summary>
/// The pop-ups of both games, on one object of the scene with their panels: a message (title and text) whose
/// OK button calls a method back on the caller's object and whose close button calls the close method; the
/// continue screen, whose buttons call the player (GameMenuManager.PlayerRef) back; and the coins screen. A
/// message with a tip key shows once: the key is kept in PlayerPrefs.
/// </summary>
[System.Serializable]
public class PlayerMessaging : MonoBehaviour
{
	public GameObject MessagePanel, CloseButton, ContinuePanel, CoinsPanel;
	public SpriteText TitleText, MessageText;

	static PlayerMessaging instance;
	GameObject target;
	string method, closeMethod;

	void Awake()
	{
		instance = this;
	}

	public static void BringMessage(string title, string message, string tipKey, GameObject target = null, string method = null, bool showClose = true)
	{
		Bring(title, message, tipKey, target, method, null, showClose);
	}

	public static void BringMessageWithClose(string title, string message, string tipKey, GameObject target, string method, string closeMethod)
	{
		Bring(title, message, tipKey, target, method, closeMethod, true);
	}

	static void Bring(string title, string message, string tipKey, GameObject target, string method, string closeMethod, bool showClose)
	{
		if (!string.IsNullOrEmpty(tipKey))
		{
			if (PlayerPrefs.HasKey(tipKey)) return;
			PlayerPrefs.SetInt(tipKey, 1);
		}
		instance.Show(instance.MessagePanel, target, method, closeMethod);
		instance.TitleText.Text = title;
		instance.MessageText.Text = message;
		instance.CloseButton.SetActive(showClose);
	}

	public static void BringInCoins(GameObject target = null, string method = null, string closeMethod = null)
	{
		instance.Show(instance.CoinsPanel, target, method, closeMethod);
	}

	public static void BringInContinue()
	{
		instance.ContinuePanel.SetActive(true);
		Debug.Log("PlayerMessaging: " + instance.ContinuePanel.name);
	}

	public static void OnContinueClose()
	{
		instance.ContinuePanel.SetActive(false);
	}

	void Show(GameObject panel, GameObject target, string method, string closeMethod)
	{
		this.target = target;
		this.method = method;
		this.closeMethod = closeMethod;
		panel.SetActive(true);
		Debug.Log("PlayerMessaging: " + panel.name);
	}

	// The panels' buttons.

	public void Button_Ok()
	{
		Close(method);
	}

	public void Button_Close()
	{
		Close(closeMethod);
	}

	void Close(string callback)
	{
		MessagePanel.SetActive(false);
		CoinsPanel.SetActive(false);
		if (target != null && !string.IsNullOrEmpty(callback)) target.SendMessage(callback);
	}

	public void Button_Continue()
	{
		GameMenuManager.PlayerRef.SendMessage("ExtraLifeCallBack");
	}

	public void Button_GiveUp()
	{
		GameMenuManager.PlayerRef.SendMessage("DefeatCallBack");
	}
}
