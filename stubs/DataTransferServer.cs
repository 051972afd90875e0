// Stand-in for the game's transfer server: keeps each uploaded text under a new code in the folder
// of the setting DATA_TRANSFER_DIR (else one under the temp folder).
using System;
using System.IO;
using System.Linq;

public static class DataTransferServer
{
	private static string folder => Directory.CreateDirectory(Environment.GetEnvironmentVariable("DATA_TRANSFER_DIR") ?? Path.Combine(Path.GetTempPath(), "data_transfer")).FullName;

	public static string Upload(string text)
	{
		string code;
		do
		{
			code = Random.Shared.Next(10000000, 100000000).ToString();
		}
		while (File.Exists(Path.Combine(folder, code)));
		File.WriteAllText(Path.Combine(folder, code), text);
		return code;
	}

	// The text kept under the code, or null for an unknown one.
	public static string Download(string code)
	{
		var path = Path.Combine(folder, code);
		return code.All(char.IsDigit) && File.Exists(path) ? File.ReadAllText(path) : null;
	}
}
