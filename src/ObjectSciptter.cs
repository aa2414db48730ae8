/*
 * Runs one timed tapping round. Start reads the saved level from PlayerPrefs and shortens the
 * countdown and the reshuffle interval for it; after a one-second pause, baslat starts
 * AssetBuilder, which keeps re-randomising the buttons between fire and water sprites. press turns
 * a fire into water and counts it down, and Won runs once DesiredEnemyQuantity reaches zero.
 * Tapping water calls Fail and running out of time calls TimeEnd, and timendcheck is the shared
 * flag that stops both the countdown and the reshuffle. NextLevel and tekrar map the level number
 * to a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class ObjectSciptter : MonoBehaviour {
	
	// editörden verilecek değişkenler
	public float second;
	public GameObject[] objs;
	public int DesiredEnemyQuantity;
	public float DegismeHizi;
	public int seviye;
	public GameObject levelobj;
	public GameObject timeui;
	public Sprite fire;
	public Sprite water;
	public Color lerpColor;
	Color lerpedColor;
	public Color red;
	public Color gren;
	public GameObject wonobj;
	public GameObject playobj;
	public GameObject failobj;
	// editörden verilecek değişkenler

	// özel değişkenler
	bool timendcheck = false; // zaman kontrol
	/// <summary>
	/// Keeps the level-adjusted starting time, so the colour tween in Update spans the whole round
	/// while second counts down.
	/// </summary>
	float statiksaniye = 0f; // tweening i için
	float t = 0.0f; //tweening için
	int sayi = 0; // yedek değişkenler
	int belirle = 0; // yedek değişkenler
	public int cache = 0; // yedek değişkenler
	// özel değişkenler
	public float bolen;

	InterstitialAd reklamObjesi;

	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey ("olum")) {
			PlayerPrefs.SetInt ("olum", 0);
			PlayerPrefs.Save ();
		}

		statiksaniye = second;

		if (PlayerPrefs.HasKey ("level")) {
			seviye = PlayerPrefs.GetInt ("level");
			Debug.Log (seviye);
		} else {
			seviye = 1;
			PlayerPrefs.SetInt ("level", 1);
			PlayerPrefs.Save ();
		}

		// Below level 17 the round loses one second per level past 1; from 17 the reduction
		// restarts from level 10, so level 20 loses 9 seconds.
		if (seviye < 17) {
			statiksaniye = statiksaniye - (seviye - 1);
			second = second - (seviye - 1);
		} else {
			statiksaniye = statiksaniye - ((seviye-10) - 1);
			second = second - ((seviye-10) - 1);
		}

		// The int divided by a float gives a float, so level 3 cuts the reshuffle interval by 0.2,
		// level 5 by 0.04 and level 20 by about 0.12.
		if (seviye>3 && seviye<17) {
			bolen = 100f;
			DegismeHizi = DegismeHizi - ((seviye-1) / bolen);
		} else if(seviye<4){
			bolen = 10f;
			DegismeHizi = DegismeHizi - ((seviye-1) / bolen);
		} else {
			bolen = 85f;
			DegismeHizi = DegismeHizi - ((seviye-10) / bolen);
		}
		// Holding the flag during the one-second intro keeps Update from counting down, and
		// TimeEnd does nothing then because the flag is already set.
		timendcheck = true;

		Invoke ("baslat", 1f);
		levelobj.GetComponent<Text> ().text = "Level " + seviye;
	}// Start


	void baslat(){
		timendcheck = false;
		levelobj.SetActive (false);
		playobj.SetActive (true);
		AssetBuilder ();
	}


	IEnumerator ReklamiGoster()
	{
		// Polls once per frame until the ad has loaded, then shows it.
		while (!reklamObjesi.IsLoaded())
		{
			yield return null;
		}
		reklamObjesi.Show();
	}

	/// <summary>
	/// Fail calls this directly with nulls, and each call builds and loads a new interstitial.
	/// </summary>
	public void YeniReklamAl(object sender, System.EventArgs args)
	{
		Debug.Log("REKLAM VAR");
		reklamObjesi = new InterstitialAd("YOUR_AD_UNIT_ID");
		AdRequest ad = new AdRequest.Builder().Build();
		reklamObjesi.LoadAd(ad);

		StartCoroutine(ReklamiGoster());
	}

	// releases the interstitial when the scene goes
	void OnDestroy () {
		if (reklamObjesi != null)
			reklamObjesi.Destroy ();
	}


	void AssetBuilder(){
		// atıyoz spriteları random
		cache = DesiredEnemyQuantity;
		sayi = objs.Length;
		for (int i = 0; i < sayi; i++) {
			// With ints the upper bound is excluded, giving 1 or 2 for an even water/fire split.
			belirle = Random.Range (1, 3);
			if (i == sayi - 1 && cache>0) {
				 objs[i].GetComponent<Image>().overrideSprite = fire;
				cache--;
			}else if(cache == 0){
				objs[i].GetComponent<Image>().overrideSprite = water;
			}else{
				if (belirle == 1) {
					 objs[i].GetComponent<Image>().overrideSprite = water;
				} else {
					 objs[i].GetComponent<Image>().overrideSprite = fire;
					if(cache > 0){
						cache--;
					}
				}
				Debug.Log(cache);
			}
		}
		// Reschedules itself every DegismeHizi seconds until time runs out or the round ends.
		if(second>0 && !timendcheck)
				Invoke ("AssetBuilder", DegismeHizi);
	}// Asset builder


	/// <summary>
	/// A level above 32 is divided by 5 and retried, so 40 becomes 8 and opens level2.
	/// </summary>
	public void tekrar(){
		seviye = PlayerPrefs.GetInt ("level");
		if (seviye <= 3) {
			Application.LoadLevel("level1");
		} else if (seviye>3 && seviye<=10) {
			Application.LoadLevel("level2");
		} else if (seviye>10 && seviye<17) {
			Application.LoadLevel("level3");
		} else if (seviye>=17 && seviye<21) {
			Application.LoadLevel("level4");
		} else if (seviye>=21 && seviye<25){
			Application.LoadLevel("level5");
		}else if (seviye>=25 && seviye<32){
		Application.LoadLevel("level6");
	}else if (seviye==32) {
			Application.LoadLevel("End");
		}else{
			seviye = seviye / 5;
			PlayerPrefs.SetInt ("level",seviye);
			PlayerPrefs.Save ();
			tekrar ();
		}
	} // tekrar


	// zaman azalması ve rengin tween edilmesi
	void Update () {
		// Checked every frame, so Won keeps running while the count stays zero.
		if(DesiredEnemyQuantity==0)
			Won ();
		if (second > 0 && !timendcheck) {
			lerpedColor = Color.Lerp (lerpColor, red, t);
			if (t < 1.0f) {
				// t reaches 1 after statiksaniye seconds, when the background is fully red.
				t += Time.deltaTime / statiksaniye;
			}
			GetComponent<Camera> ().backgroundColor = lerpedColor;
			second -= Time.deltaTime;
			if (second < 10) {
				timeui.GetComponent<Text> ().color = Color.red;
			}
			// Uses the singular once the rounded-up time drops below 2.
			if (Mathf.CeilToInt (second) >= 2) {
				timeui.GetComponent<Text> ().text = Mathf.CeilToInt (second) + " secs";
			} else {
				timeui.GetComponent<Text> ().text = Mathf.CeilToInt (second) + " sec";
			}
		} else {
			TimeEnd ();
		}
	}//Update

	// sonraki levele ilerleme
	public void NextLevel(){
		// The incremented level is saved before the mapping, so clearing level 31 opens End.
		seviye = PlayerPrefs.GetInt ("level");
		Debug.Log (seviye + "önceki");
		seviye++;
		PlayerPrefs.SetInt ("level", seviye);
		PlayerPrefs.Save ();
		Debug.Log (seviye + "kaydedilen");
		seviye = PlayerPrefs.GetInt ("level");
		if (seviye <= 3) {
			Application.LoadLevel("level1");
		} else if (seviye>3 && seviye<=10) {
			Application.LoadLevel("level2");
		} else if (seviye>10 && seviye<17) {
			Application.LoadLevel("level3");
		} else if (seviye>=17 && seviye<21) {
			Application.LoadLevel("level4");
		} else if (seviye>=21 && seviye<25) {
			Application.LoadLevel("level5");
		} else if (seviye>=25 && seviye<32){
			Application.LoadLevel("level6");
		} else if (seviye == 32) {
			Application.LoadLevel ("End");
		} else {
			seviye = seviye / 5;
			PlayerPrefs.SetInt ("level",seviye);
			PlayerPrefs.Save ();
			tekrar ();
		}
	}// next level

	// fail stage
	void Fail(){
		playobj.SetActive (false);
		failobj.SetActive (true);
		GetComponent<Camera> ().backgroundColor = red;
		timendcheck = true;
		Debug.Log ("FAİL");
		// The counter resets and an ad is requested once it exceeds 13; counting from zero, the
		// 15th fail shows the first ad and every 14th fail after that shows another.
		int olum = PlayerPrefs.GetInt ("olum");
		Debug.Log ("Dead:" + olum);
		if (olum > 13) {
			PlayerPrefs.SetInt ("olum", 0);
			PlayerPrefs.Save ();
			YeniReklamAl (null,null);
		}
		olum = PlayerPrefs.GetInt ("olum");
		PlayerPrefs.SetInt ("olum", olum + 1);
		PlayerPrefs.Save ();
	}//Fail

	// süre bitince
	void TimeEnd(){
		if (!timendcheck) {
			playobj.SetActive (false);
			failobj.SetActive (true);
			timendcheck = true;
		}
	}//TimeEnd

	// level tamamlanınca
	void Won(){
		playobj.SetActive (false);
		wonobj.SetActive (true);
		GetComponent<Camera> ().backgroundColor = gren;
		timendcheck = true;	
	}//won method

	// presste gerekli atamalar
	public void press(GameObject ben){
		// Compares the sprite by reference; any tap on a non-fire button fails the round.
		if (ben.GetComponent<Image> ().overrideSprite == fire) {
			ben.GetComponent<Image> ().overrideSprite = water;
			DesiredEnemyQuantity--;
		} else {
			Fail ();
		}
	}// press method
} // class end
