// The head's IFileLoader: files kept in the app's files folder.
using System;
using System.IO;
using System.Threading.Tasks;
using BrideLor.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(BrideLor.Droid.FileLoaderDependencyService))]
namespace BrideLor.Droid
{
	public class FileLoaderDependencyService : IFileLoader
	{
		static string FilesFolder =>
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrideLor", "files");

		/// <summary>
		/// Writes the stream to the files folder under fileName, replacing any older copy, and returns its path.
		/// </summary>
		public async Task<string> SaveFile(Stream stream, string fileName)
		{
			Directory.CreateDirectory(FilesFolder);
			var path = Path.Combine(FilesFolder, fileName);
			using (var file = File.Create(path))
			{
				await stream.CopyToAsync(file);
			}
			return path;
		}

		/// <summary>
		/// The path of fileName in the files folder, or null when it is not there.
		/// </summary>
		public string CheckFileExists(string fileName)
		{
			var path = Path.Combine(FilesFolder, fileName);
			return File.Exists(path) ? path : null;
		}
	}
}
