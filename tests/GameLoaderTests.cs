/*
 * Runs the stub player for each case on its own port and temp folder. It expects the trimmed
 * version in the game file name, an empty name part when there is no version file, or a connect
 * error when the game file is missing.
 */
using Xunit;

public class GameLoaderTests
{
	[Theory]
	[InlineData(8701, "7\n", "7", "LoadUnityWeb:http://127.0.0.1:8701/AirWars_7.unity3d (4 bytes)")]
	[InlineData(8702, null, "", "LoadUnityWeb:http://127.0.0.1:8702/AirWars_.unity3d (4 bytes)")]
	[InlineData(8703, "8", null, "Unable to connect!")]
	public void LoadsTheGame(int port, string version, string game, string expected)
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		if (version != null)
			File.WriteAllText(Path.Combine(folder, "version"), version);
		if (game != null)
			File.WriteAllText(Path.Combine(folder, "AirWars_" + game + ".unity3d"), "game");
		var output = new StringWriter();
		Console.SetOut(output);
		// Fails if Main has not returned within 30 seconds.
		Assert.True(Task.Run(() => Player.Main(new[] { folder, "http://127.0.0.1:" + port + "/" })).Wait(30000));
		Assert.Contains(expected, output.ToString());
	}
}
