/*
 * Drives the cross-promotion component against the loopback server. Each case serves a banner
 * answer, puts a fresh component in a new scene and runs one frame. It then checks the panel, the
 * sprite, the click URL and the PlayerPrefs mark kept for each banner id. OK marks a banner and
 * cancel does not, and a marked banner stays hidden on later starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrosspromoTests : Scene
{
	RenmeTraCrosspromo promo;

	// Serves this banner, or answers 404 when there is none, and starts the promo of a new scene.
	void start(string banner)
	{
		serve("banner.json", banner);
		// The stub's Destroy makes the old component compare equal to null, and FindObjectOfType
		// skips it, so Instance afterwards points at the new one.
		if (RenmeTraCrosspromo.Instance != null)
			UnityEngine.Object.Destroy(RenmeTraCrosspromo.Instance.gameObject);
		promo = newObject().AddComponent<RenmeTraCrosspromo>();
		promo.gameID = 3;
		promo.promoPanel = newObject();
		promo.promoPanel.SetActive(false);
		promo.promoImage = promo.promoPanel.AddComponent<Image>();
		// Start runs on this frame, and the banner is fetched and shown during it, so the asserts
		// need no further frames.
		MonoBehaviour.RunFrame();
	}

	[Fact]
	public void StartShowsTheBannerAndOkOpensItsClickAndMarksIt()
	{
		start("{\"codigo\":\"1\",\"id_banner\":7,\"titulo\":\"t\",\"descripcion\":\"d\"}");
		Assert.True(promo.promoPanel.activeSelf);
		// The served banner.png is 4 by 2 pixels, and the stub's Texture2D reads those sizes from
		// the PNG header.
		Assert.Equal(4, promo.promoImage.sprite.texture.width);
		Assert.Equal(2, promo.promoImage.sprite.texture.height);
		Assert.Equal(128, promo.promoImage.sprite.pixelsPerUnit);
		promo.buttonOKClicked();
		// The URL combines gameID 3 as id_producto with id_banner 7 from the served JSON; the
		// newline comes from Console.WriteLine.
		Assert.Contains("Application.OpenURL http://promo.example/banner_server.php?id_producto=3&accion=click&id_banner=7&platform=android\n", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("CrossPromoShown7", 0));
		Assert.False(promo.promoPanel.activeSelf);
		Assert.False(promo.isReadyToShow);
	}

	[Fact]
	public void CancelOnlyHidesAndAClickedBannerIsNotShownAgain()
	{
		string banner = "{\"codigo\":\"1\",\"id_banner\":8,\"titulo\":\"t\",\"descripcion\":\"d\"}";
		start(banner);
		promo.buttonCancelClicked();
		Assert.False(promo.promoPanel.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("CrossPromoShown8", 0));
		start(banner);
		Assert.True(promo.promoPanel.activeSelf);
		// Setting the mark by hand does what OK would have done to banner 8.
		PlayerPrefs.SetInt("CrossPromoShown8", 1);
		start(banner);
		Assert.False(promo.promoPanel.activeSelf);
		Assert.False(promo.isReadyToShow);
	}

	[Fact]
	public void NothingIsShownWhenTheServerFailsOrHasNoBanner()
	{
		// A null banner makes the server answer 404, and codigo "0" means there is no banner; in
		// both cases no sprite is made.
		start(null);
		Assert.False(promo.promoPanel.activeSelf);
		start("{\"codigo\":\"0\"}");
		Assert.False(promo.promoPanel.activeSelf);
		Assert.Null(promo.promoImage.sprite);
	}
}
