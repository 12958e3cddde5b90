// Stand-in for the Unity web player and the AirWars game server; the program's start:
// dotnet run -- FOLDER URL, URL a loopback address such as http://127.0.0.1:8000/
using System.Net;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Player
{
	public static void Main(string[] args)
	{
		string folder = args[0], url = args[1];
		var listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		Task.Run(() =>
		{
			while (true)
			{
				var context = listener.GetContext();
				string path = Path.Combine(folder, context.Request.Url.AbsolutePath.Substring(1));
				string version = Path.Combine(folder, "version");
				byte[] body = new byte[0];
				if (context.Request.Url.AbsolutePath == "/php/callback2.php" && new StreamReader(context.Request.InputStream).ReadToEnd() == "callback=getGameVersion")
					body = Encoding.UTF8.GetBytes(File.Exists(version) ? File.ReadAllText(version).Trim() : "dberror");
				else if (File.Exists(path))
					body = File.ReadAllBytes(path);
				else
					context.Response.StatusCode = 404;
				context.Response.Close(body, false);
			}
		});

		GameLoader.gameFilePath = url;
		GameLoader.phpPath = url + "php/";
		var loader = new GameLoader();
		loader.customSkin = new GUISkin();
		loader.bg = new Texture();
		loader.Start();
		var flags = BindingFlags.NonPublic | BindingFlags.Instance;
		var onGUI = typeof(GameLoader).GetMethod("OnGUI", flags);
		var isReady = typeof(GameLoader).GetField("isReady", flags);
		// Unity calls OnGUI itself on each GUI event; here this loop calls it every 100 ms until
		// isReady turns true.
		while (!(bool)isReady.GetValue(loader))
		{
			onGUI.Invoke(loader, null);
			Thread.Sleep(100);
		}
	}
}
