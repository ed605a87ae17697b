/*
 * Serializable data holding the latest version and patches, each with from and to versions and a
 * file name.
 */
using System;

[Serializable]
public class PatchInfo
{
	[Serializable]
	public class Patch
	{
		public int		from;
		public int		to;
		public string	filename;
	}
	
	public	int			lastVersion;
	public	Patch[]		patches;
}
