/*
 * Shows the player's coin, diamond and fuel counts as text, reading item 100 for coins, 101 for
 * diamonds and 102 for fuel from BBase.MY.GetItemCount. OnEnable writes all three labels at once.
 * FixedUpdate then rewrites a label only when its count differs from the value cached in the
 * matching private field. Both paths use the same short form for counts of five or more digits.
 * The three Open...Store methods play the button sound and open the matching store window.
 */
using NL;
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 模块资源
/// </summary>
public class BUIModCurrency : BUIBaseModule {

    /// <summary>
    /// Label for item 101; when it is null, both OnEnable and FixedUpdate skip the diamond count
    /// entirely, and the same holds for the coin and fuel labels below.
    /// </summary>
    public Text diamond;
	public Image DiamondImg;
    public BUIRockNum_Text DiamondTx;     //砖石数量

	public Text coin;
	public Image CoinImg;
    public BUIRockNum_Text CoinTx;        //金币数量

    public Text fuel;
    public Image FuelImg;
    public BUIRockNum_Text FuelTx;        //体力数量

    public BUIModCurrencyItem DiamondItem;
    public BUIModCurrencyItem CoinItem;
    public BUIModCurrencyItem FuelItem;

    /// <summary>
    /// Played by each of the three store-opening methods; when it is null the store opens without a
    /// sound.
    /// </summary>
    [Header("音效")]
	public ICSoundEFF   Mod_SE_NormalBt;           //普通按钮

    /// <summary>
    /// Last diamond count that FixedUpdate formatted. It starts at 0 and OnEnable does not set it,
    /// so the first FixedUpdate after enabling reformats any non-zero count.
    /// </summary>
    private int diamonds;        //砖石
    /// <summary>
    /// Same cache for item 100.
    /// </summary>
    private int coins;        //金币
    /// <summary>
    /// Same cache for item 102.
    /// </summary>
    private int fuels;        //体力

    void OnEnable()
    {
        if (diamond != null)
        {
            // Counts with more than four digits are shortened. The digits before the last four
            // form the whole part, then comes one more digit and a literal W. For 123456,
            // DiamBefore is "12" and DiamAfter is "3456", which is trimmed to "3", giving "12.3W".
            // A count of 9999 stays "9999".
            if (BBase.MY.GetItemCount(101).ToString().Length > 4)
            {
                string DiamBefore = BBase.MY.GetItemCount(101).ToString().Remove(BBase.MY.GetItemCount(101).ToString().Length - 4);
                string DiamAfter = BBase.MY.GetItemCount(101).ToString().Substring(BBase.MY.GetItemCount(101).ToString().Length - 4);
                // Dropping the last three characters of a four-character string leaves exactly one
                // digit, so the value is truncated, not rounded: 19999 shows as 1.9W.
                DiamAfter = DiamAfter.Substring(0, DiamAfter.Length - 3);
                diamond.text = DiamBefore + "." + DiamAfter + "W";
            }
            else
            {
                diamond.text = BBase.MY.GetItemCount(101).ToString();
            }
        }

        // Coins get the same shortening from item 100.
        if (coin != null)
        {
            if (BBase.MY.GetItemCount(100).ToString().Length > 4)
            {
                string CoinBefore = BBase.MY.GetItemCount(100).ToString().Remove(BBase.MY.GetItemCount(100).ToString().Length - 4);
                string CoinAfter = BBase.MY.GetItemCount(100).ToString().Substring(BBase.MY.GetItemCount(100).ToString().Length - 4);
                CoinAfter = CoinAfter.Substring(0, CoinAfter.Length - 3);
                coin.text = CoinBefore + "." + CoinAfter + "W";
            }
            else
            {
                coin.text = BBase.MY.GetItemCount(100).ToString();
            }
        }

        // Fuel gets the same shortening from item 102.
        if (fuel != null)
        {
            if (BBase.MY.GetItemCount(102).ToString().Length > 4)
            {
                string FuelBefore = BBase.MY.GetItemCount(102).ToString().Remove(BBase.MY.GetItemCount(102).ToString().Length - 4);
                string FuelAfter = BBase.MY.GetItemCount(102).ToString().Substring(BBase.MY.GetItemCount(102).ToString().Length - 4);
                FuelAfter = FuelAfter.Substring(0, FuelAfter.Length - 3);
                fuel.text = FuelBefore + "." + FuelAfter + "W";
            }
            else
            {
                fuel.text = BBase.MY.GetItemCount(102).ToString();
            }
        }
    }
	/// <summary>
	/// Runs on the fixed timestep and polls each count; comparing against the cached field keeps
	/// unchanged counts from being reformatted every step.
	/// </summary>
	void FixedUpdate () {
	
        if (diamond != null)
        {
            if (BBase.MY.GetItemCount(101) != diamonds)
            {
                // The cache is updated before formatting, so the next step compares against the
                // new count even when the label text ends up unchanged.
                diamonds = BBase.MY.GetItemCount(101);
                if (BBase.MY.GetItemCount(101).ToString().Length > 4)
                {
                    string DiamBefore = BBase.MY.GetItemCount(101).ToString().Remove(BBase.MY.GetItemCount(101).ToString().Length - 4);
                    string DiamAfter = BBase.MY.GetItemCount(101).ToString().Substring(BBase.MY.GetItemCount(101).ToString().Length - 4);
                    DiamAfter = DiamAfter.Substring(0, DiamAfter.Length - 3);
                    string diams = DiamBefore + "." + DiamAfter + "W";
                    // Comparing the text first leaves the label untouched when the shortened form
                    // is the same; for example, 123456 and 123499 both read 12.3W.
                    if (diamond.text != diams)
                    {
                        diamond.text = diams;
                    }
                }
                else {
                    string diams = BBase.MY.GetItemCount(101).ToString();
                    if (diamond.text != diams)
                    {
                        diamond.text = diams;
                    }
                }
            }
        }

        // Coins follow the same cache, shorten and compare steps as diamonds.
        if (coin != null)
        {
            if (BBase.MY.GetItemCount(100) != coins)
            {
                coins = BBase.MY.GetItemCount(100);
                if (BBase.MY.GetItemCount(100).ToString().Length > 4)
                {
                    string CoinBefore = BBase.MY.GetItemCount(100).ToString().Remove(BBase.MY.GetItemCount(100).ToString().Length - 4);
                    string CoinAfter = BBase.MY.GetItemCount(100).ToString().Substring(BBase.MY.GetItemCount(100).ToString().Length - 4);
                    CoinAfter = CoinAfter.Substring(0, CoinAfter.Length - 3);
                    string coins = CoinBefore + "." + CoinAfter + "W";
                    if (coin.text != coins)
                    {
                        coin.text = coins;
                    }
                }
                else {
                    string coins = BBase.MY.GetItemCount(100).ToString();
                    if (coin.text != coins)
                    {
                        coin.text = coins;
                    }
                }
            }
        }

        // Fuel follows the same steps with item 102.
        if (fuel != null)
        {
            if (BBase.MY.GetItemCount(102) != fuels)
            {
                fuels = BBase.MY.GetItemCount(102);
                if (BBase.MY.GetItemCount(102).ToString().Length > 4)
                {
                    string FuelBefore = BBase.MY.GetItemCount(102).ToString().Remove(BBase.MY.GetItemCount(102).ToString().Length - 4);
                    string FuelAfter = BBase.MY.GetItemCount(102).ToString().Substring(BBase.MY.GetItemCount(102).ToString().Length - 4);
                    FuelAfter = FuelAfter.Substring(0, FuelAfter.Length - 3);
                    string fuels = FuelBefore + "." + FuelAfter + "W";
                    if (fuel.text != fuels)
                    {
                        fuel.text = fuels;
                    }
                }
                else {
                    string fuels = BBase.MY.GetItemCount(102).ToString();
                    if (fuel.text != fuels)
                    {
                        fuel.text = fuels;
                    }
                }
            }
        }
	}


    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
       
    }

    //打开金币商店
    public void OpenCoinStore()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        // The coin store window opens after the click sound.
        DTRoot.OPEN(EDTWindowType.EDL_MS_CoinStore);
    }
    //打开钻石商店
    public void OpenDiamStore()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        // The diamond store window opens after the click sound.
        DTRoot.OPEN(EDTWindowType.EDT_MS_DiamStore);
    }

    //打开体力商店
    public void OpenFuelStore()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        // The fuel store window opens after the click sound.
        DTRoot.OPEN(EDTWindowType.EDL_MS_FuelStore);
    }
}
