/*
 * Fetches a version string from a server script at startup, then downloads the matching web player
 * bundle and loads it once complete, drawing a background and a percentage label meanwhile. Start
 * runs GetGameVersion as a coroutine, which calls StartDownload when finished; OnGUI polls the
 * shared www request every frame, with started and isReady gating the download display and the
 * single load.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class GameLoader : MonoBehaviour
{
	//GameLoader info
	[System.NonSerialized]
	public static string gameFilePath = "http://games.example/games/AirWars/";
	[System.NonSerialized]
	public static string phpPath = "http://games.example/games/AirWars/php/";
	[System.NonSerialized]
	public static string gameName = "AirWars_";
	[System.NonSerialized]
	public static string gameVersion;
	[System.NonSerialized]
	public static string hash = "YOUR_HASH";
	
	//Loading info
	public float				loadingTxtScreenCoef_xpos = 0.5f;
	public float				loadingTxtScreenCoef_ypos = 0.5f;
	public float				loadingTxtScreenCoef_width = 0.5f;
	public float				loadingTxtScreenCoef_height = 0.5f;
	
	//Feedback
	private WWW					www;
	private string				loadingDescription = string.Empty;
	private bool				isReady = false;
	private bool				started = false;
	
	//Custom Skin
	public GUISkin	customSkin;
	public Texture	bg;
	
	public void Start ()
	{
		StartCoroutine(GetGameVersion());
	}	
	
	
	public IEnumerator GetGameVersion()
	{
		WWWForm form = new WWWForm();
		form.AddField( "callback", "getGameVersion");
		WWW wwwGetVersion = new WWW(phpPath + "callback2.php", form);
		
		// The loop polls every 0.2 seconds and ends early on a request error.
		while (!wwwGetVersion.isDone && wwwGetVersion.error == null)
			yield return new WaitForSeconds(0.2f);
		
		// An error or a "dberror" reply leaves gameVersion null, so StartDownload falls back to
		// the unversioned bundle name.
		if(wwwGetVersion.error !=null || wwwGetVersion.text == "dberror"){
			print ("ERROR:" + wwwGetVersion.text + ":"+ wwwGetVersion.error);
			gameVersion = null;			
		}else{
			gameVersion =  wwwGetVersion.text;
			print("FOUND gameVersion:" + gameVersion);
		}
		wwwGetVersion.Dispose();
		StartDownload();
	}
	
	
	public void StartDownload()
	{
		started = true;
		if(string.IsNullOrEmpty(gameVersion))
		{
			print ("WARNING:  No game version found!  Pulling from:" + gameFilePath+gameName + ".unity3d");
			www = new WWW(gameFilePath+gameName + ".unity3d");
		}
		else
		{
			// With gameName "AirWars_" and version "3", this gives "AirWars_3.unity3d".
			string downUrl = gameName +gameVersion + ".unity3d";
			print("StartDownload:" + gameFilePath + downUrl);
			www = new WWW(gameFilePath + downUrl);
		}
	}
		
	void OnGUI ()
	{
		GUI.skin = customSkin;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		
		GUILayout.Space (Screen.height*0.2f);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), bg);
					
		// The background is drawn before this check so it shows while the version request is
		// pending.
		if(www == null || !started) return;
		
		int curProg = 0;
		
		if(www.error == null)
			curProg = (int)(www.progress *100);
				
		else{
			GUI.Label(new Rect(0,Screen.height*0.5f,900,256), "Unable to connect!\nPlease check your internet!  ;)");
			print("Error=" + www.error);
		}
		
		// isReady makes LoadUnityWeb run once, although OnGUI keeps running.
		if(www.isDone && !isReady)
		{	
			isReady  = true;
			www.LoadUnityWeb();
		}
		else
		{
				// With the default 0.5 coefficients, x is width/2 minus width/2, i.e. 0, and the
				// label spans half the screen.
				GUI.Label(new Rect(Screen.width/2-Screen.width * loadingTxtScreenCoef_xpos,Screen.height * loadingTxtScreenCoef_ypos,loadingTxtScreenCoef_width*Screen.width,loadingTxtScreenCoef_height * Screen.height),curProg+"%");
		}
		
	}
}
