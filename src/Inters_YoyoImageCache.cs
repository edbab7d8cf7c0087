/*
 * Keeps one scene-surviving object that fetches a JSON promo feed from GameConstants.YOYO_LINK and
 * publishes it through static fields for other scripts. Start runs the fetch once;
 * OnLevelWasLoaded repeats it after a scene load whenever GameConstants.gamesPlayed has reached
 * GameConstants.INTERSTITIAL_FREQUENCY. Each successful fetch updates the two dynamic hint values
 * and the interstitial frequency, downloads the in-game promo image and three more-games images,
 * and stores their click URLs and the campaign name. bUrlLoad becomes true only once the in-game
 * image has downloaded without error, and Inter_YoyoHeadImage checks it before reading wwwUrl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Inters_YoyoImageCache : MonoBehaviour {

    private static Inters_YoyoImageCache _instance ;
    public static WWW wwwUrl;
    public static bool bUrlLoad;
    public static string clickURL;
    public static string campaign;
    public static int yoyoCounter = 0;
    string url = GameConstants.YOYO_LINK;
    string oldCampaign = "";
    public static string menuPromo1;
    public static string menuPromo2;
    public static string menuPromo3;

    public static WWW promoURL1;
    public static WWW promoURL2;
    public static WWW promoURL3;

    public static string promoClickURL1;
    public static string promoClickURL2;
    public static string promoClickURL3;

    void Awake(){
		// Without this the object would be destroyed on scene change, and the later re-fetches in
		// OnLevelWasLoaded would never run.
		DontDestroyOnLoad (gameObject);
        // Starts false so image readers hide the promo until Start's download has finished.
        bUrlLoad = false;
    }

    
	// Use this for initialization
	IEnumerator Start () {
        WWW req = new WWW(url);
		yield return req;

		// On a failed request nothing is changed, so the statics keep whatever the previous fetch
		// left.
		if (req.error == null) {
				
				oldCampaign = campaign;            
				
				// The feed is expected to hold result with ingame_promo, more_games (one, two,
				// three), extras (H1, H2) and an optional interstitial_freq entry. Each value is
				// cast with as, so a value of another shape becomes null.
				var reqData = MiniJSON.Json.Deserialize(req.text) as Dictionary<string,object>;
            
                    var result = reqData["result"] as Dictionary<string,object>;

					var promo = result["ingame_promo"] as Dictionary<string,object>;
	
				var promos = result["more_games"] as Dictionary<string,object>;
                        var one = promos["one"] as Dictionary<string,object>;
                        var two = promos["two"] as Dictionary<string,object>;
                        var three = promos["three"] as Dictionary<string,object>;

					var dynamicPurchases = result["extras"] as Dictionary<string,object>;
					if (result != null && dynamicPurchases["H1"] != null) {
						// TryParse writes straight into the static field and sets it to 0 if the
						// text is not an integer. A value such as " 15 " is trimmed to 15 first.
						int.TryParse (dynamicPurchases ["H1"].ToString ().Trim (), out GameConstants.dynamicHint10);
					}
					if (result != null && dynamicPurchases["H2"] != null) {
						int.TryParse (dynamicPurchases ["H2"].ToString ().Trim (), out GameConstants.dynamicHint40);
					}

					print ("CAPAIGN TWO---" + dynamicPurchases ["H1"]);
					print ("CAPAIGN ONE---" + dynamicPurchases ["H2"]);
                        print("kiiiiiiiiiiiiiiip---" + three);

                        //Interstitial freq
                        if (result != null)
                        {
                            int newFreq = GameConstants.INTERSTITIAL_FREQUENCY;
                            // The key is optional and includes a trailing space, and the server's
                            // key must match it exactly.
                            if (result.ContainsKey("interstitial_freq ") && result["interstitial_freq "] != null)
                            {

                                bool isInt = int.TryParse(result["interstitial_freq "].ToString().Trim(), out newFreq);
                                if (isInt)
                                {
                                    EDebug.Log(newFreq.ToString());
                                    // Replaced only when the value parses, so an unparseable entry
                                    // leaves the previous frequency in place.
                                    GameConstants.INTERSTITIAL_FREQUENCY = newFreq;
					print(GameConstants.INTERSTITIAL_FREQUENCY);
                                   
                                }
                            }
                        }
					
				// This request is started here but awaited last, so it downloads while the three
				// more-games images load.
				wwwUrl = new WWW(promo["image_url"].ToString());

				//PROMO ONE
                        promoURL1 = new WWW(one["image_url"].ToString());
				 // Each more-games image is awaited in turn. A failed one does not stop the rest;
				 // its WWW simply carries an error.
				 yield return promoURL1 ; 

				//PROMO TWO
				promoURL2 = new WWW(two["image_url"].ToString());
				yield return promoURL2 ;
				 //PROMO THREE
				promoURL3 = new WWW(three["image_url"].ToString());
				yield return promoURL3 ; 
  
				// Click URLs and the campaign are stored only after the three images have
				// finished, so Inters_Yoyo sees the previous values until then.
				promoClickURL1 = one["click_url"].ToString();
				promoClickURL2 = two["click_url"].ToString();
				promoClickURL3 = three["click_url"].ToString();
				campaign = promo["campaign"].ToString( );
				print (campaign);
				print ("CAPAIGN TWO---" + promoClickURL1);
				print ("CAPAIGN ONE---" + promoClickURL2);
				print ("kiiiiiiiiiiiiiiip---" + promoClickURL3);
				clickURL = promo["click_url"].ToString();
                yield return wwwUrl;
                // Set only after the in-game image request has finished, and only if it succeeded.
                bUrlLoad = wwwUrl.error == null;
		}	
	}

    IEnumerator OnLevelWasLoaded(int level)
    {
		// gamesPlayed is not reset here, so every later scene load fetches again while it stays at
		// or above the threshold.
		if (GameConstants.gamesPlayed >= GameConstants.INTERSTITIAL_FREQUENCY) {
		Debug.Log("On Dynamic load");

			WWW req = new WWW (url);
				yield return req;

				if (req.error == null) {
		
					oldCampaign = campaign;            
		
					var reqData = MiniJSON.Json.Deserialize (req.text) as Dictionary<string,object>;
            
					var result = reqData ["result"] as Dictionary<string,object>;

					var promo = result ["ingame_promo"] as Dictionary<string,object>;
	
					var promos = result ["more_games"] as Dictionary<string,object>;
					var one = promos ["one"] as Dictionary<string,object>;
					var two = promos ["two"] as Dictionary<string,object>;
					var three = promos ["three"] as Dictionary<string,object>;

					var dynamicPurchases = result ["extras"] as Dictionary<string,object>;
					if (result != null && dynamicPurchases ["H1"] != null) {
						int.TryParse (dynamicPurchases ["H1"].ToString ().Trim (), out GameConstants.dynamicHint10);
					}
					if (result != null && dynamicPurchases ["H2"] != null) {
						int.TryParse (dynamicPurchases ["H2"].ToString ().Trim (), out GameConstants.dynamicHint40);
					}

					print ("CAPAIGN TWO---" + GameConstants.dynamicHint40);
					print ("CAPAIGN ONE---" +GameConstants.dynamicHint10);

                    //Interstitial freq
                    if (result != null)
                    {
                        int newFreq = GameConstants.INTERSTITIAL_FREQUENCY;
                        if (result.ContainsKey("interstitial_freq ") && result["interstitial_freq "] != null)
                        {

                            bool isInt = int.TryParse(result["interstitial_freq "].ToString().Trim(), out newFreq);
                            if (isInt)
                            {
                                EDebug.Log(newFreq.ToString());
                                GameConstants.INTERSTITIAL_FREQUENCY = newFreq;
				print(GameConstants.INTERSTITIAL_FREQUENCY);
                               
                            }
                        }
                    }
					// Cleared before the new download, so any Inter_YoyoHeadImage starting in the
					// meantime hides the promo instead of using a half-loaded texture.
					bUrlLoad = false;
					wwwUrl = new WWW (promo ["image_url"].ToString ());

					//PROMO ONE
					promoURL1 = new WWW (one ["image_url"].ToString ());
					yield return promoURL1; 

					//PROMO TWO
					promoURL2 = new WWW (two ["image_url"].ToString ());
					yield return promoURL2;
					//PROMO THREE
					promoURL3 = new WWW (three ["image_url"].ToString ());
					yield return promoURL3; 
  
					promoClickURL1 = one ["click_url"].ToString ();
					promoClickURL2 = two ["click_url"].ToString ();
					promoClickURL3 = three ["click_url"].ToString ();
					campaign = promo ["campaign"].ToString ();
					print (campaign);
					clickURL = promo ["click_url"].ToString ();
					yield return wwwUrl;
					bUrlLoad = wwwUrl.error == null;
				}	
			}
	}
}
