using UnityEngine;

/// <summary>
/// One entry of the brainCloud file list, as BrainCloudFiles reads it from "fileDetails".
/// </summary>
public class BCFileData
{
	public string gameId = string.Empty;
	public string fileId = string.Empty;
	public string shortName = string.Empty;
	public string fileName = string.Empty;
	public string type = string.Empty;
	public string subType = string.Empty;
	public string category = string.Empty;
	public long fileSize = 0;
	/// <summary>
	/// Milliseconds since 1970, as the backend sends it.
	/// </summary>
	public long dateUploaded = 0;
	public string relativeUrl = string.Empty;
	public string absoluteUrl = string.Empty;
	public string md5Hash = string.Empty;
}
