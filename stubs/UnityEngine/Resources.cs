// Stand-in for Unity's Resources: a text asset is read from Resources/<path>.<extension> beside the program.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>
		/// The type is ignored: any file found loads as a TextAsset.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(file);
			if(!Directory.Exists(folder))
			{
				return null;
			}

			string[] found = Directory.GetFiles(folder, Path.GetFileName(file) + ".*");
			return found.Length == 0 ? null : new TextAsset(File.ReadAllText(found[0]));
		}
	}

	public class TextAsset : Object
	{
		private readonly string text;

		public TextAsset(string text)
		{
			this.text = text;
		}

		public override string ToString()
		{
			return text;
		}
	}
}
