/*
 * Extracts zip archives read with SharpZipLib into a target folder. UnZip keeps its progress in
 * static fields, and beginLoad and checkNext call each other once per entry: beginLoad reads the
 * next entry and checkNext writes it. UnZip2 does the same work in one loop with local variables.
 * Both write only entries that have a file name, non-zero compressed size and a path that
 * isInsidePath accepts. Decryption and UnDecryption remove or add a single leading byte.
 */
using UnityEngine;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;

public class ZipUtil
{
		/// <summary>
		/// These statics are shared by every caller; a second UnZip started before the first has
		/// finished replaces them.
		/// </summary>
		static ICSharpCode.SharpZipLib.Zip.ZipInputStream  zipInputStream;
		static List<ZipEntry> allFile;
		static int currentIndex = 0;
		static int totalIndex = 0;
		static string unzippath = "";
		static ZipEntry theEntry;
		public ZipUtil()
		{
				
		}
		
		public static void createDirectory(string path)
		{
		}
		
		public static List<string> addAllFilesFromDirRecursion(List<string> allFiles, string dir)
		{
			return allFiles;
	
		}
		
		public static List<string> addAllFilesPathToList(List<string> allFiles, string[] files){
			foreach(string file in files){
				allFiles.Add(file);
			}
			
			return allFiles;
		}
		
		/// <summary>
		/// Returns null, not an empty array, when the directory does not exist.
		/// </summary>
		public static string[] getAllFilesFromDir(string dir)
		{
		string[] files =null;
			if (Directory.Exists(dir)) {
				files = Directory.GetFiles(dir);			  
			}
			
			return files;
		}
		
	/// <summary>
	/// Drops the first byte: {1,7,9} becomes {7,9}. An empty array gives a length of -1 and throws.
	/// </summary>
	public static byte[] Decryption(byte[] data){	
			byte[] result = new byte[data.Length-1];
			for(int j = 1; j<data.Length;j++)result[j-1] = data[j];
			return result;
		}
		
	/// <summary>
	/// Prepends a byte 1: {7,9} becomes {1,7,9}, so Decryption(UnDecryption(x)) returns x.
	/// </summary>
	public static byte[] UnDecryption(byte[] data){
			byte[] result = new byte[data.Length+1];
			result[0] = 1;
			for(int j = 1; j<=data.Length;j++)result[j] = data[j-1];
			return result;
	}	
	public static void zipFile(byte[] info, string path){
		
	}
	public  static void CreateZip(string sourceFilePath, string destinationZipFilePath)
		{
			}
	private static void CreateZipFiles(string sourceFilePath, ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream)
	{
	}
	
	public static Stream BytesToStream(byte[] bytes){
		return new MemoryStream(bytes);
	}
		
		private static void checkNext()
	{
		// The output path is built by plain concatenation, so the base path needs a trailing
		// separator: "out/" + "a/b.txt" gives "out/a/b.txt".
		string dirPath = Path.GetDirectoryName(unzippath);
		string fileName = Path.GetFileName(theEntry.Name);
		Directory.CreateDirectory(dirPath);
		
		//以下两种可以说明压缩包里面既有文件又有目录的情况
		if (fileName != string.Empty && theEntry.CompressedSize > 0 && isInsidePath(unzippath, unzippath + theEntry.Name))
		{
			//在项目目录创建文件的目录
			dirPath = Path.GetDirectoryName(unzippath + theEntry.Name);
			Directory.CreateDirectory(dirPath);

			// This branch runs only for a named entry with compressed bytes that resolves inside
			// the base path. Other entries, including folders, are skipped and the next one is
			// read.
			FileStream streamWriter = File.Create(unzippath + theEntry.Name);
			int size = 2048;
			byte[] data = new byte[size];

			while (true)
			{
			// Read returns the current entry's data in chunks of up to 2048 bytes and returns 0 at
			// the end of the entry.
			size = zipInputStream.Read(data, 0, data.Length);
			if (size > 0)
			{
				streamWriter.Write(data, 0, size);
			}
			else
			{
				break;
			}
			}

			streamWriter.Close();

		// Each written entry adds another nested beginLoad/checkNext call, so the call depth grows
		// with the number of entries.
		beginLoad();
		}
		else //文件夹情况
		{
		beginLoad();
		}
    }

    /// <summary>
    /// Unzip
    /// </summary>
    /// <param name="stream">压缩流</param>
    /// <param name="path">解压缩路径,是解压后要存放的路径</param>
	public static void UnZip(Stream stream, string path) {
		unzippath = path;
		// The reset happens before the first beginLoad, which starts the chain; the whole archive
		// is extracted before UnZip returns.
		zipInputStream = new ZipInputStream(stream);
		allFile = new List<ZipEntry>();
		currentIndex = 0;
		totalIndex = allFile.Count;
		beginLoad();
	}
		
	/// <summary>
	/// The root is the parent of the resolved base path, with a separator added. For "C:/out/" the
	/// root is "C:\out\", while for "C:/out" it is "C:\". The target must start with that root,
	/// compared case-sensitively. An empty base resolves to the current directory.
	/// </summary>
	private static bool isInsidePath(string basePath, string target)
	{
		string full = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." + Path.DirectorySeparatorChar : basePath);
		string root = Path.GetDirectoryName(full) ?? full;
		if (!root.EndsWith(Path.DirectorySeparatorChar.ToString())) root += Path.DirectorySeparatorChar;
		return Path.GetFullPath(target).StartsWith(root, System.StringComparison.Ordinal);
	}
		
	private static void beginLoad(){
		// A null entry means the archive is finished; the stream is closed and the static state is
		// cleared.
		theEntry = zipInputStream.GetNextEntry();
		if(theEntry!=null){
			checkNext();
		}else{
			zipInputStream.Close();
			zipInputStream = null;
			allFile.Clear();
		}
	}
	
    /// <summary>
    /// Unzip
    /// </summary>
    /// <param name="stream">压缩流</param>
    /// <param name="unzippath">解压缩路径,是解压后要存放的路径</param>
	public static void UnZip2(Stream stream, string unzippath)
	{
		ZipInputStream zipInputStream = new ZipInputStream(stream);
		ZipEntry theEntry;
			bool hasNext = true;
			while (hasNext && ((theEntry = zipInputStream.GetNextEntry()) != null) )
			{
				// Every branch below sets this back to true, so the loop ends when GetNextEntry
				// returns null.
				hasNext = false;
				string dirPath = Path.GetDirectoryName(unzippath);
				string fileName = Path.GetFileName(theEntry.Name);
				Directory.CreateDirectory(dirPath);
			
			//以下两种可以说明压缩包里面既有文件又有目录的情况
			if (fileName != string.Empty )
			{
				// Entries with zero compressed size are skipped, so no empty file is created for
				// them.
				if(theEntry.CompressedSize==0){
					hasNext = true;
					continue;
				}
				// Entries whose names resolve outside the allowed root, such as "../../x", are
				// skipped.
				if(!isInsidePath(unzippath, unzippath + theEntry.Name)){
					hasNext = true;
					continue;
				}
				//在项目目录创建文件的目录
				dirPath = Path.GetDirectoryName(unzippath + theEntry.Name);
				Directory.CreateDirectory(dirPath);

				FileStream streamWriter = File.Create(unzippath + theEntry.Name);
				int size = 2048;
				byte[] data = new byte[size];

				while (true)
				{
				size = zipInputStream.Read(data, 0, data.Length);
				if (size > 0)
				{
					streamWriter.Write(data, 0, size);
				}
				else
				{
					break;
				}
				}

				streamWriter.Close();
					hasNext = true;
			}
			else //文件夹情况
			{
				hasNext = true;
			}
        }
	zipInputStream.Close();
	}
	
}
