// Scene 1 "loading", built in code as the scene file would hold it: the loading texts with the
// try-again button, the ads on this screen, Drop, and a spinning model the camera keeps in view.
using UnityEngine;
using UnityEngine.UI;

public static class LoadingScene
{
    public static void Build()
    {
        GameObject canvas = Kit.Ui("Canvas", null, 1920);
        canvas.AddComponent<Canvas>();
        Text loading = Kit.Label("Loading", canvas, "Loading");
        loading.gameObject.AddComponent<Loading>().LoadingText = loading;
        Text status = Kit.Label("Status", canvas, "Loading textures...");
        Statuses statuses = status.gameObject.AddComponent<Statuses>();
        statuses.Status = status;
        Button tryAgain = Kit.Press("TryAgain", canvas);
        tryAgain.gameObject.SetActive(false);
        Relay.On(tryAgain, status.gameObject);
        statuses.ButtonTryAgain = tryAgain.gameObject;
        Kit.Press("UnityAds", canvas).gameObject.AddComponent<UnityAdsShower>();
        Kit.Press("Drop", canvas).gameObject.AddComponent<Drop>();

        GameObject ads = Kit.Obj("Ads");
        ads.AddComponent<AdsInitialize>().keyAds = "loading-interstitial";
        Kit.Set(ads.AddComponent<AddsShower>(), "_adsDelay", 60f);
        Kit.Obj("BannerHider").AddComponent<BannerHider>();
        // Long enough to see the statuses end and the try-again button (90 s).
        Kit.Set(Kit.Obj("DropApp").AddComponent<DropAppScript>(), "delay", 120f);

        GameObject model = Kit.Obj("Model");
        model.AddComponent<Rigidbody>();
        model.AddComponent<Rotate>();
        Kit.Obj("Body", model).transform.localPosition = new Vector3(0, 1, 0);
        GameObject cameraObject = Kit.Obj("Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        cameraObject.transform.position = new Vector3(0, 5, -10);
        cameraObject.transform.eulerAngles = new Vector3(20, 0, 0);
        Kit.Set(cameraObject.AddComponent<CameraController>(), "_target", model);
    }
}
