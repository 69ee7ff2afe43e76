using UnityEngine;
using SimpleJSON;

/// <summary>
/// The texts of one language, read from the JSON file of that name under Resources.
/// </summary>
public class TextMgr {

	private static TextMgr instance;
	private JSONNode texts;

	private TextMgr() {
	}

	public static TextMgr getInstance() {
		if(instance == null) {
			instance = new TextMgr();
		}
		return instance;
	}

	public void loadLanguage(string name) {
		TextAsset asset = (TextAsset)Resources.Load(name);
		texts = JSON.Parse(asset.text);
	}

	/// <summary>
	/// A missing key gives an empty text.
	/// </summary>
	public string getText(string key) {
		return texts[key];
	}
}
