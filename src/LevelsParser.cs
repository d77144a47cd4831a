using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the levels resource: packs of worlds (each with a title) holding levels.
/// </summary>
public class LevelsParser : MonoBehaviour
{
	public static LevelsParser levelParser;

	public static int selectedPack;

	public static int selectedWorld;

	public static int selectedLevel;

	// One icon per world.
	public Sprite[] iconImage;

	public XmlNodeList packs;

	private void Awake()
	{
		levelParser = this;
		XmlDocument document = new XmlDocument();
		document.LoadXml(Resources.Load<TextAsset>("levels").text);
		packs = document.DocumentElement.ChildNodes;
	}
}
