/*
 * Draws a full-screen texture whose alpha fades out from opaque at scene start and back up once
 * the stage ends. While checkEndgame holds, Update watches PlayerControllerNew.loadlevel on the
 * Avatar object and sets stage1Completed, which starts fadeOut; after two seconds fadeOut turns
 * the fade direction up and clears both flags.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class fadeInOut : MonoBehaviour
{
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.3f;
	public GameObject player;
	public bool stage1Completed;
	public bool checkEndgame = true;
	
	public int drawDepth = -1000;
	private float alpha = 1f;
	private int fadeDir = -1;
	
	void OnGUI()
	{
		// At 0.3 per second a full fade takes about 3.3 seconds, and the clamp keeps alpha within
		// 0 to 1.
		alpha +=  fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		Color guiColor = GUI.color;
		guiColor.a = alpha;
		GUI.color = guiColor;
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), fadeOutTexture);
	}
	
	
	
	void fadeIn()
	{
		fadeDir = -1;
	}
	IEnumerator fadeOut()
	{
		yield return new WaitForSeconds(2);
		fadeDir = 1;
		stage1Completed = false;
		checkEndgame = false;
	}
		
	void Start()
	{
		player = GameObject.Find("Avatar");
		alpha = 1;
		fadeIn();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(((player.GetComponent("PlayerControllerNew") as PlayerControllerNew).loadlevel == 1) && checkEndgame)
		{
			stage1Completed = true;
		}
		
		if(stage1Completed)
		{
			StartCoroutine(fadeOut());
		}
	}
}
