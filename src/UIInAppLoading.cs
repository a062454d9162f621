/*
 * Fills the in-app loading screen from static text: callers set title and message beforehand, and
 * Start copies them into the two labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInAppLoading : MonoBehaviour {
	
	public Text labelTitle;
	public Text labelMessage;

	public static string title = null;
	public static string message;


	private static UIInAppLoading _instance;

	void Start()
	{
		labelTitle.text = title;
		labelMessage.text = message;
	}

	/// <summary>
	/// Searches the scene only while in_app_loading is the loaded level; otherwise it returns
	/// whatever is already cached.
	/// </summary>
	public static UIInAppLoading Instance
	{
		get
		{
			if(_instance == null && Application.loadedLevelName == "in_app_loading")
				_instance = FindObjectOfType(typeof(UIInAppLoading)) as UIInAppLoading;

			return _instance;
		}
	}
}
