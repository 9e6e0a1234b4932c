using System.Collections.Generic;

/// <summary>
/// One page of the story popup: an image from an ending atlas and the lines shown under it.
/// </summary>
public class StoryData
{
	public string mAtlasFileName = string.Empty;
	public string mImageFileName = string.Empty;
	public List<string> mMessageContainer = new List<string>();

	public static StoryData CreateStoryData(string _atlasFileName, string _imageFileName)
	{
		StoryData _data = new StoryData();
		_data.mAtlasFileName = _atlasFileName;
		_data.mImageFileName = _imageFileName;
		return _data;
	}
}
