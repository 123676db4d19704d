// Stand-in for the Unity engine (outside code, not rebuilt): Application.
using System;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The folder in Unity's Assets role; the start or a test sets it.</summary>
		public static string dataPath;

		static Application()
		{
			// The engine's runtime reads GB2312; .NET needs the code-page provider for it.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		/// <summary>Writes the URL that the device would open.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}
}
