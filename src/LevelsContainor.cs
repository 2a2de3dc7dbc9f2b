using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The levels of Levels.xml, in file order.
/// </summary>
[XmlRoot("Levels")]
public class LevelsContainor
{
	[XmlElement("Level")]
	public List<Level> Levels = new List<Level>();

	public static LevelsContainor LoadFromTextAsset(TextAsset levelsXML)
	{
		return new XmlSerializer(typeof(LevelsContainor)).Deserialize(new StringReader(levelsXML.text)) as LevelsContainor;
	}
}

[System.Serializable]
public class Level
{
	public int LevelID;
	public LevelSettings LevelSettings;
}

[System.Serializable]
public class LevelSettings
{
	// The score at which the level begins.
	public int RequiredScore;
}
