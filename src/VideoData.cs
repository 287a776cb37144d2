/*
 * Serializable game video record whose runtime thumbnail texture is excluded from serialization.
 */
using System;
using UnityEngine;

[Serializable]
public class VideoData
{
	public string myName;
	public string opponentName;
	public string FilePath;
	public string id;
	public string name;
	public bool isShare;
	public GameType type;
	public byte[] dataThumbnail;
	[NonSerialized]
	public Texture2D textureThumbnail;
}
