using UnityEngine;

// holds the skin that every menu draws with
public class GUIManager
{
	public GUISkin guiSkin;

	static GUIManager _instance;
	public static GUIManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GUIManager();
				_instance.guiSkin = new GUISkin();
				_instance.guiSkin.name = "GUISkin";
			}
			return _instance;
		}
	}
}
