/*
 * Fetches one cross-promotion banner at startup and shows it in a panel until the player answers.
 * Start asks the promo server synchronously for a banner description. If the reply's codigo is "1"
 * and this banner was never clicked on this device, a coroutine downloads its image into
 * promoImage, sets isReadyToShow and, when show_auto is on, opens promoPanel. The OK button opens
 * the click URL and stores a PlayerPrefs flag so that banner is skipped in later sessions; Cancel
 * only hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RenmeTraCrosspromo : MonoBehaviour {
	
	public static RenmeTraCrosspromo Instance;
	public static string PLATFORM = "android";
	
	public int gameID;
	[HideInInspector] public bool isReadyToShow;
	
	public Image promoImage;
	public GameObject promoPanel;
	
	private string id_banner;
	private string titulo;
	private string descripcion;
	public bool show_auto = true;
	
	/// <summary>
	/// Keeps the first instance alive across scene loads and destroys the whole GameObject of any
	/// later duplicate, so the banner is requested once per run.
	/// </summary>
	void Awake () {
		if (Instance != null && Instance != this) {
			Destroy(this.gameObject);
			return;
		}
		
		Instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start () {
		preloadPromo();
	}

	void preloadPromo () {

		try {

			string res = HTTPRequest.getResponse("http://promo.example/banner_server.php?id_producto="+gameID+"&accion=impresion&platform="+PLATFORM+"&version=2&lang="+Application.systemLanguage.ToString());
			bool success = false;
			// A failed decode leaves success false and skips the block; a reply missing one of the
			// keys throws into the catch, which leaves id_banner empty.
			var banner = (Dictionary<string,object>) fastJSON.JsonParser.JsonDecode (res, ref success);
			if( success && banner["codigo"].ToString () == "1" ){
				
				id_banner = banner["id_banner"].ToString();
				titulo = banner["titulo"].ToString();
				descripcion = banner["descripcion"].ToString();
				
				// The flag key is per banner: banner 42 uses CrossPromoShown42, and 0 means it has
				// not been clicked yet.
				int shown = PlayerPrefs.GetInt ("CrossPromoShown"+id_banner, 0);
				if( shown == 0 ){
					StartCoroutine(fetchImageAsyncTask ("http://promo.example/images/banners/banner"+id_banner+".png"));
				}
				else {
					id_banner = string.Empty;
				}
				
			}

		} catch (System.Exception) {
			id_banner = string.Empty;
		}
		
	}
	
	
	IEnumerator fetchImageAsyncTask (string url) {
		
		WWW connector = new WWW(url);
		yield return connector;
		
		bool success = string.IsNullOrEmpty(connector.error);
		Texture2D tex = null;
		
		if (success) {
			
			tex = connector.texture;
			// The sprite covers the whole texture, with its pivot at the bottom-left and 128
			// pixels per unit.
			Sprite sp = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0, 0), 128);
			promoImage.sprite = sp;
			
			isReadyToShow = true;
			
			if( show_auto ){
				showPanel ();
			}
		}
		
		connector.Dispose();
	}
	
	public void buttonOKClicked () {
		
		Application.OpenURL ("http://promo.example/banner_server.php?id_producto="+gameID+"&accion=click&id_banner="+id_banner+"&platform="+PLATFORM);
		PlayerPrefs.SetInt ("CrossPromoShown"+id_banner, 1);
		PlayerPrefs.Save ();
		
		id_banner = string.Empty;
		
		promoPanel.SetActive (false);
		isReadyToShow = false;
	}
	
	public void buttonCancelClicked () {

		promoPanel.SetActive (false);
		isReadyToShow = false;
	}
	
	void showPanel () {
		
		if( !isReadyToShow )
			return;
		
		promoPanel.SetActive (true);
	}
}
