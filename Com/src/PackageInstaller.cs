/*
 * Extracts a zip archive held in memory into a destination folder and reports progress through
 * public fields. install creates folders and files entry by entry and rejects any entry that
 * resolves outside destPath. On failure it logs the exception and stores its message in error;
 * isFinished is raised in both cases.
 */
using System;
using System.IO;
using Ionic.Zip;
using UnityEngine;

public class PackageInstaller
{
	protected byte[] pkgData;
	protected string destPath;
	
	/// <summary>
	/// These fields are volatile, so a reader on another thread sees the latest progress values.
	/// </summary>
	public volatile int totalCount;
	public volatile int extractedCount;
	public volatile string currentEntityName;
	public volatile bool isFinished;
	public volatile string error;
	
	public PackageInstaller(byte[] pkgData, string destPath)
	{
		this.pkgData = pkgData;
		this.destPath = destPath;
		totalCount = 0;
		extractedCount = 0;
		currentEntityName = string.Empty;
		isFinished = false;
	}
	
	public void install()
	{
		Directory.CreateDirectory(destPath);
		MemoryStream msZip = new MemoryStream(pkgData);
		string errStr = "NONAME"; 
		try
		{
			using (ZipFile zip = ZipFile.Read(msZip))
			{
				errStr = zip.Name;
				totalCount = zip.Count;
				extractedCount = 0;
				foreach (ZipEntry e in zip)
				{
					// The count is raised before extraction, so it includes the entry in progress.
					extractedCount++;
					currentEntityName = e.FileName;
					checkEntryPath(e.FileName);
					if (e.IsDirectory)
					{
						Directory.CreateDirectory(destPath + "/" + e.FileName);
					}
					else
					{
						// Parent folder of the file: for entry a/b.txt it is destPath/a.
						string dirName = destPath + "/" + e.FileName;
						dirName = dirName.Substring(0, dirName.LastIndexOf("/"));
						Directory.CreateDirectory(dirName);
						FileStream fs = new FileStream(destPath + "/" + e.FileName, FileMode.Create);
						e.Extract(fs);
						fs.Close();
					}
				}
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(string.Format("Install package \"{0}\" failed! Exception: {1}",errStr,ex.ToString()));
			error = ex.Message;
		}	
		
		// isFinished is set even when extraction fails; error then tells the failure.
		isFinished = true;
		msZip.Dispose();
	}
	
	private void checkEntryPath(string entryName)
	{
		// Both paths are resolved and stripped of trailing separators. An entry must equal the
		// base or start with the base plus a separator. So ../x is rejected, and so is an entry
		// resolving to a sibling folder such as dest2 beside dest, even though dest2 starts with
		// the text dest.
		string basePath = Path.GetFullPath(destPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		string fullPath = Path.GetFullPath(destPath + "/" + entryName).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		if (fullPath != basePath && !fullPath.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.Ordinal))
		{
			throw new IOException(string.Format("Package entry \"{0}\" is outside of \"{1}\"", entryName, destPath));
		}
	}
}
