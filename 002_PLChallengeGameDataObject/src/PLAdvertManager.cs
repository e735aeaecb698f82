/*
 * Fetches a banner advert from an ad server, shows its image on a UI object, opens its link on
 * request, and keeps an AdMob interstitial loaded. RetrieveAdvert subscribes to the AdMob events
 * and sends a request whose JSON reply gives an image URL and a link URL. A second coroutine then
 * downloads the image, and SetAdSprite puts it on the object given to SetAdsObject. The instance
 * lives on a GameObject that persists across scene loads.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;
using System.Collections;

public class PLAdvertManager : MonoBehaviour
{
    GameObject advertGO = null;
    public Texture2D adImageTexture = null;
    
    private static PLAdvertManager instance = null;
    /// <summary>
    /// Created on first access, on a new GameObject named PLAdvertManager.
    /// </summary>
    public static PLAdvertManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject gameObj = new GameObject ();
				gameObj.name = "PLAdvertManager";
                instance = gameObj.AddComponent<PLAdvertManager>();
                DontDestroyOnLoad (gameObj);
            }
            return instance;
        }
    }

    private string adSourceURL = "http://www.ads-server.example/adsMAPI.aspx";
    private string adImageURL = string.Empty;
    private string adNavigateURL = string.Empty;
    
    private bool isAdvert = true;
    
    private PLAdvertManager ()
    {
    }

    /// <summary>
    /// Each handler is removed before it is added, so repeated calls, one per RetrieveAdvert, never
    /// subscribe the same handler twice.
    /// </summary>
    public void Instantiate ()
    {
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
        AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
    }
    
    public void RetrieveAdvert ()
    {
        Instantiate ();
        // PL_SERVER_URL, when set, points the advert request at that server too.
        string serverURL = Environment.GetEnvironmentVariable ("PL_SERVER_URL");
        // Trailing slashes are trimmed, so appending the path gives exactly one slash.
        if (!string.IsNullOrEmpty (serverURL)) adSourceURL = serverURL.TrimEnd ('/') + "/adsMAPI.aspx";
        if (isAdvert)
        {
            WWW www = new WWW (adSourceURL);
            Debug.Log ("Sending request for url: " + adSourceURL);
            StartCoroutine (RetrieveAdvertRequest (www));
        }
        LoadAdmobInterstitialAd ();
    }

    IEnumerator RetrieveAdvertRequest (WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            Debug.Log ("WWW Ok!: " + www.text);
            // output is null when the reply is not a JSON object, and then neither URL is read. A
            // missing key leaves the value from an earlier request in place.
            IDictionary output = MiniJSON.Json.Deserialize (www.text) as IDictionary;
            
            if (output != null && output.Contains ("imageURL"))
            {
                adImageURL = (string) output["imageURL"];
            }
            if (output != null && output.Contains ("navigateURL"))
            {
                adNavigateURL = (string) output["navigateURL"];
            }

            if (adImageURL != string.Empty)
            {
                RetrieveAdImage ();      
            }
        }
        else {
            Debug.Log ("Retrieve Advert Error: " + www.error);
        }
    }
    
    void RetrieveAdImage ()
    {
        WWW www = new WWW (adImageURL);
        Debug.Log ("Sending request for url: " + adImageURL);
        StartCoroutine (RetrieveAdImageRequest (www));
    }

    IEnumerator RetrieveAdImageRequest (WWW www)
    {
        yield return www;
        
        if (www.error == null)
        {
            Debug.Log ("Ad image successfully retrieved");
            adImageTexture = new Texture2D (960, 150);
            adImageTexture = www.texture;
            SetAdSprite ();
        }
        else {
            Debug.Log ("Retrieve Advert Error: " + www.error);
        }
    }

    public void SetAdsObject (GameObject advertObject)
    {
        advertGO = advertObject;
    }
    
    /// <summary>
    /// advertGO must be set through SetAdsObject before the image arrives, because it is used
    /// without a null check. The sprite covers the whole texture, with a centred pivot and 100
    /// pixels per unit.
    /// </summary>
    void SetAdSprite ()
    {
        if (advertGO.GetComponent<Image> () != null)
        {
            Image img = advertGO.GetComponent<Image> ();
            img.sprite = Sprite.Create (adImageTexture, new Rect(0f, 0f, adImageTexture.width, adImageTexture.height), new Vector2(0.5f, 0.5f), 100);
			img.color = new Color(255f, 255f, 255f, 255f);
        }
    }

    void SetAdImage ()
    {
        if (adImageTexture != null)
        {
            advertGO = new GameObject ();
            SpriteRenderer renderer = advertGO.AddComponent <SpriteRenderer>();
            renderer.sprite = Sprite.Create (adImageTexture, new Rect(0f, 0f, adImageTexture.width, adImageTexture.height), new Vector2(0.5f, 0.5f), 100);
            // Scales the sprite to 960 by 150 pixels. For example, a 480 by 75 texture gives
            // ratios of 2 and 2, and the collider of 4.8 by 0.75 local units becomes 9.6 by 1.5
            // world units after scaling.
            float ratioWidth = 960f / adImageTexture.width;
            float ratioHeight = 150f / adImageTexture.height;
            advertGO.transform.localScale = new Vector3(ratioWidth, ratioHeight, 1);
            BoxCollider2D boxCollider = advertGO.AddComponent <BoxCollider2D>();
            boxCollider.size = new Vector2(9.6f/ratioWidth, 1.5f/ratioHeight);
        }
    }
    
    public void LoadAdvertLink ()
    {
        if (adNavigateURL != string.Empty)
        {
            // Only absolute http or https links are opened; anything else is logged and skipped.
            if (!IsWebLink (adNavigateURL))
            {
                Debug.Log ("Ad link ignored: " + adNavigateURL);
                return;
            }
            Debug.Log ("Opening ad link");
            Application.OpenURL (adNavigateURL);
        }
    }

    private static bool IsWebLink (string url)
    {
        Uri uri;
        return Uri.TryCreate (url, UriKind.Absolute, out uri)
            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }

    /// <summary>
    /// Called at the end of each RetrieveAdvert, whether or not the banner request was sent.
    /// </summary>
    public void LoadAdmobInterstitialAd ()
    {
        AdmobAd.Instance ().LoadInterstitialAd (true);
    }

    public void ShowAdmobInterstitialAd ()
    {
        AdmobAd.Instance ().ShowInterstitialAd ();
    }

    /// <summary>
    /// Each failure requests a new interstitial straight away.
    /// </summary>
    private void OnFailedToReceiveAdInterstitial (string error)
    {
        LoadAdmobInterstitialAd ();
    }

    private void OnReceiveAdInterstitial ()
    {
    }
}
