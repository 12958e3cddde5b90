// Stand-in for the Unity engine: only what GameLoader calls.
using System.Collections;
using System.Text;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Runs the coroutine to its end at once and ignores what it yields, unlike Unity, which
		/// steps it once per frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext()) ;
		}
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// Sleeps here, unlike Unity, which waits only when a coroutine yields it.
		/// </summary>
		public WaitForSeconds(float seconds)
		{
			Thread.Sleep((int)(seconds * 1000));
		}
	}

	public class WWWForm
	{
		public Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}
	}

	public class WWW
	{
		static HttpClient client = new HttpClient();
		string url;
		byte[] bytes = new byte[0];
		public volatile bool isDone;
		public string error;
		public string text = "";
		public float progress;

		public WWW(string url, WWWForm form = null)
		{
			this.url = url;
			Task.Run(async () =>
			{
				try
				{
					var response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					bytes = await response.Content.ReadAsByteArrayAsync();
					text = Encoding.UTF8.GetString(bytes);
					progress = 1;
					response.EnsureSuccessStatusCode();
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				isDone = true;
			});
		}

		public void Dispose() { }

		public void LoadUnityWeb()
		{
			Console.WriteLine("LoadUnityWeb:" + url + " (" + bytes.Length + " bytes)");
		}
	}

	public class GUI
	{
		public static GUISkin skin;

		public static void Label(Rect position, string text)
		{
			Console.WriteLine(text);
		}

		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class GUILayout
	{
		public static void Space(float pixels) { }
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public enum TextAnchor { UpperCenter }

	public class Texture { }

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}

	public class Screen
	{
		public static int width = 1024, height = 768;
	}
}
