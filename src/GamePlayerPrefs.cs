/*
 * Keeps five currency balances (gem, cash, gold, diamond, points) in PlayerPrefs and exposes them
 * through a static Instance set in Start. Start seeds each currency whose isUsing flag is on and
 * refreshes the cash label. A currency gets its starting amount only when its key is absent. The
 * Add and Sub methods read the stored integer, change it, write it back and log the new value.
 * ClearData wipes the whole PlayerPrefs store, not just these keys, and redraws the cash label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayerPrefs : MonoBehaviour {
	/// <summary>
	/// Stays null until this object's Start runs, so any caller that runs before then sees null.
	/// </summary>
	public static GamePlayerPrefs Instance;
	public bool isUsingGem;
	public bool isUsingCash;
	public bool isUsingGold;
	public bool isUsingDiamond;
	public bool isUsingPoints;
	/// <summary>
	/// Of these labels only m_Cash is written here, so it must be assigned whenever isUsingCash is
	/// on or ClearData is called.
	/// </summary>
	public Text m_Diamond, m_Cash, m_Points, m_Gem, m_Gold;

	void Start () {
		Instance = this;
		if (isUsingGem == true) {
			Gem ();
		}
		if (isUsingCash == true) {
			Cash ();
			ShowCash ();
		}
		if (isUsingGold == true) {
			Gold ();
		}
		if (isUsingDiamond == true) {
			Diamond ();
		}
		if (isUsingPoints == true) {
			Points ();
		}
	}

	void Update () {
	}
	 
	public void ClearData(){
		// DeleteAll also removes keys that other scripts store, such as the level unlock count and
		// RemoveAds; GetInt then returns its default 0, so the label shows 0.
		PlayerPrefs.DeleteAll ();
		ShowCash ();
	}

	public void ShowCash(){
		m_Cash.text = PlayerPrefs.GetInt (Constants.Cash).ToString();
	}

	public void Gold(){

		// Seeding takes effect once per save: a missing key gets the starting amount (Gold 100,
		// Diamond 200, Gem 300, Cash 0, Points 500), while an existing key is written back with
		// its own value, leaving the balance unchanged.
		if (!PlayerPrefs.HasKey (Constants.Gold)) {
			PlayerPrefs.SetInt (Constants.Gold, 100);
			print ("Gold" +PlayerPrefs.GetInt (Constants.Gold));
		} else {
			PlayerPrefs.SetInt (Constants.Gold, PlayerPrefs.GetInt (Constants.Gold));
			print ("Gold" +PlayerPrefs.GetInt (Constants.Gold));
		}
	}
	public void Diamond(){
		if (!PlayerPrefs.HasKey (Constants.Diamond)) {
			PlayerPrefs.SetInt (Constants.Diamond, 200);
			print ("Diamond" +PlayerPrefs.GetInt (Constants.Diamond));
		} else {
			PlayerPrefs.SetInt (Constants.Diamond, PlayerPrefs.GetInt (Constants.Diamond));
			print ("Diamond" +PlayerPrefs.GetInt (Constants.Diamond));
		}
	}
	public void Gem(){
		if (!PlayerPrefs.HasKey (Constants.Gem)) {
			PlayerPrefs.SetInt (Constants.Gem, 300);
			print ("Gem" +PlayerPrefs.GetInt (Constants.Gem));
		} else {
			PlayerPrefs.SetInt (Constants.Gem, PlayerPrefs.GetInt (Constants.Gem));
			print ("Gem" +PlayerPrefs.GetInt (Constants.Gem));
		}
	}
	public void Cash(){
		if (!PlayerPrefs.HasKey (Constants.Cash)) {
			PlayerPrefs.SetInt (Constants.Cash, 0);
			print ("Cash" +PlayerPrefs.GetInt (Constants.Cash));
		} else {
			PlayerPrefs.SetInt (Constants.Cash, PlayerPrefs.GetInt (Constants.Cash));
			print ("Cash" +PlayerPrefs.GetInt (Constants.Cash));
		}
	}
	public void Points(){
		if (!PlayerPrefs.HasKey (Constants.Points)) {
			PlayerPrefs.SetInt (Constants.Points, 500);
			print ("Points" +PlayerPrefs.GetInt (Constants.Points));
		} else {
			PlayerPrefs.SetInt (Constants.Points, PlayerPrefs.GetInt (Constants.Points));
			print ("Points" +PlayerPrefs.GetInt (Constants.Points));
		}
	}
	/// <summary>
	/// The read, add and write are not clamped, so count may be negative and a Sub call can take a
	/// balance below zero; for example, SubGem(50) on 30 stores -20.
	/// </summary>
	public void AddGem(int count){
		PlayerPrefs.SetInt (Constants.Gem, PlayerPrefs.GetInt (Constants.Gem) + count);
		print ("Gem" +PlayerPrefs.GetInt (Constants.Gem));
	}
	public void SubGem(int count){
		PlayerPrefs.SetInt (Constants.Gem, PlayerPrefs.GetInt (Constants.Gem) - count);
		print ("Gem" +PlayerPrefs.GetInt (Constants.Gem));
	}
	public void AddGold(int count){
		PlayerPrefs.SetInt (Constants.Gold, PlayerPrefs.GetInt (Constants.Gold) + count);
		print ("Gold" +PlayerPrefs.GetInt (Constants.Gold));
	}
	public void SubGold(int count){
		PlayerPrefs.SetInt (Constants.Gold, PlayerPrefs.GetInt (Constants.Gold) - count);
		print ("Gold" +PlayerPrefs.GetInt (Constants.Gold));
	}
	public void AddDiamond(int count){
		PlayerPrefs.SetInt (Constants.Diamond, PlayerPrefs.GetInt (Constants.Diamond) + count);
		print ("Diamond" +PlayerPrefs.GetInt (Constants.Diamond));
	}
	public void SubDiamond(int count){
		PlayerPrefs.SetInt (Constants.Diamond, PlayerPrefs.GetInt (Constants.Diamond) - count);
		print ("Diamond" +PlayerPrefs.GetInt (Constants.Diamond));
	}
	public void AddCash(int count){
		PlayerPrefs.SetInt (Constants.Cash, PlayerPrefs.GetInt (Constants.Cash) + count);
		print ("Cash" +PlayerPrefs.GetInt (Constants.Cash));
	}
	public void SubCash(int count){
		PlayerPrefs.SetInt (Constants.Cash, PlayerPrefs.GetInt (Constants.Cash) - count);
		print ("Cash" +PlayerPrefs.GetInt (Constants.Cash));
	}
	public void AddPoints(int count){
		PlayerPrefs.SetInt (Constants.Points, PlayerPrefs.GetInt (Constants.Points) + count);
		print ("Points" +PlayerPrefs.GetInt (Constants.Points));
	}
	public void SubPoints(int count){
		PlayerPrefs.SetInt (Constants.Points, PlayerPrefs.GetInt (Constants.Points) - count);
		print ("Points" +PlayerPrefs.GetInt (Constants.Points));
	}
}
