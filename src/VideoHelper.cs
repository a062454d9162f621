/*
 * Offers a rewarded video under the RefillBalls key; when the reward callback runs, it adds one
 * game and reloads the current scene.
 */
using UnityEngine;

public class VideoHelper
{
    static AdVideoManager.OnVideoViewed hk;

    public static void RefillVideo()
    {
        // Does nothing when no video is available; IsThereAwardVideo runs the same check.
        if (AdVideoManager.isAwardedVideoAvailable("RefillBalls"))
            AdVideoManager.ShowAwardedVideo("RefillBalls", 
                (string name, int n) =>
                {
                    GlobalData.addGamesLeft(1);
                    Application.LoadLevel(Application.loadedLevelName);
                    return;
                }
            );
    }


    public static bool IsThereAwardVideo()
    {
        return AdVideoManager.isAwardedVideoAvailable("RefillBalls");
    }
}
