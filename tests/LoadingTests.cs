using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The loading scene, reached by Play on the menu's main panel.</summary>
public class LoadingTests
{
    private static List<string> Play()
    {
        TestHost.Start();
        // The closing 0.02 s wait is one frame, enough for the scene load requested by Play to
        // appear in the returned log.
        List<string> log = TestHost.Do("tap Canvas/main/Battle OnConfimClick", "tap Canvas/level/Battle OnArmyPanel",
            "tap Canvas/army/Back OnMainPanel", "tap Canvas/main/Play OnPlay", "wait 0.02");
        Assert.Contains("[scene] loaded loading", log);
        return log;
    }

    private static string Text(string path)
    {
        return TestHost.Find<Text>(path).text;
    }

    [Fact]
    public void DotsAnimateStatusesStepAdsShowAndTryAgainOpensTheGame()
    {
        Play();
        Assert.Equal("Loading textures...", Text("Canvas/Status"));
        var dots = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            TestHost.Do("wait 0.5");
            dots.Add(Text("Canvas/Loading"));
        }
        // Sampled every half second, the dots run 2, 3, 1, 2: after three dots the count wraps
        // back to one.
        Assert.Equal(new[] { "Loading..", "Loading...", "Loading.", "Loading.." }, dots);

        // That is 10.1 s after loading (2 s of dots plus 8.1), by which time the status has
        // reached the models step.
        TestHost.Do("wait 8.1");
        Assert.Equal("Loading 3d models...", Text("Canvas/Status"));
        // Together these two waits place the one ad between 57.1 and 67.1 s after loading and rule
        // out any earlier ad.
        Assert.DoesNotContain("Show ads", TestHost.Do("wait 47"));
        Assert.Single(TestHost.Do("wait 10"), l => l == "Show ads");
        TestHost.Do("wait 20");
        Assert.Equal("Loading the scene...", Text("Canvas/Status"));
        Assert.Null(GameObject.Find("Canvas/TryAgain"));

        // At 97.1 s the status is either empty or ends with "try again...", and the button is
        // shown; ten more seconds leave that text unchanged.
        TestHost.Do("wait 10");
        string error = Text("Canvas/Status");
        Assert.True(error == "" || error.EndsWith("try again..."), error);
        Assert.NotNull(GameObject.Find("Canvas/TryAgain"));
        TestHost.Do("wait 10");
        Assert.Equal(error, Text("Canvas/Status"));
        Assert.Contains("[scene] loaded game", TestHost.Do("tap Canvas/TryAgain OnTryAgain", "wait 0.1"));
        // The army panel seen before Play still chooses and places a unit: its price comes off.
        TestHost.Do("tap Canvas/main/Battle OnConfimClick", "tap Canvas/level/Battle OnArmyPanel",
            "tap Canvas/army/Units/List/2 OnUnitClick", "tap Canvas/army/Grid/Grid0/1_1 OnClicked");
        // The price of unit 2 comes off the displayed gold, leaving 520.
        Assert.Equal("520", Text("Canvas/army/Gold/Amount"));
    }

    [Fact]
    public void BannerHidesAdButtonCallsThePlugInDropLogsModelSpinsAndTheAppQuits()
    {
        List<string> log = Play();
        Assert.Contains("[android] com.external.ads.AndroidApi.hideBanner()", log);
        Assert.Contains("HideBanner - Here", log);

        log = TestHost.Do("tap Canvas/UnityAds ButtonUnityAds");
        Assert.Contains("[android] com.external.ads.AndroidApi.showUnity()", log);
        Assert.Contains("[android] com.external.analytics.FlurryApi.option = \"UnityAds\"", log);
        Assert.Equal(new[] { "inter - unityads", "UnityAds - Here" }, log.Where(l => !l.StartsWith("[")));
        // Drop logs only "Dropped", with no plug-in call.
        Assert.Equal(new[] { "Dropped" }, TestHost.Do("tap Canvas/Drop DropApp"));

        Transform model = GameObject.Find("Model").transform, camera = GameObject.Find("Camera").transform;
        TestHost.Do("wait 2");
        // One radian a second about Y, slowed a little by the rigidbody's angular drag.
        Assert.InRange(model.eulerAngles.y, 105, 120);
        // The camera keeps a fixed offset of 5 up and 10 back from the model.
        Assert.Equal(model.position + new Vector3(0, 5, -10), camera.position);

        // Quit must be requested between 117 and 122 s after loading: not yet after 2 + 115 s, but
        // by 2 + 115 + 5 s.
        TestHost.Do("wait 115");
        Assert.False(EngineHost.QuitRequested);
        TestHost.Do("wait 5");
        Assert.True(EngineHost.QuitRequested);
    }
}
