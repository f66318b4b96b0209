/*
 * Runs a character shop that spends a coin balance saved in PlayerPrefs to unlock characters. Each
 * unlock method rereads the balance. If the balance covers that character's fixed price, it
 * subtracts the price, saves the new balance, sets the character's flag to 1 and switches from the
 * buying panel to the shop. Otherwise it shows the not-enough panel. Both branches hide the buying
 * panel and that character's object. Five Text labels all show the same whole-coin balance, set at
 * Start and again by Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCharacter : MonoBehaviour
{

    public GameObject buyingCharacterGO;
    public GameObject shopGO;
    public GameObject notEnough;

    public GameObject explorer;
    /// <summary>
    /// Each unlock flag is 0 until bought and 1 after; GetInt returns 0 for a missing key, so a
    /// fresh save starts with every character locked.
    /// </summary>
    private int explorerUnlocked;
    public Text coinsExplorer;

    public GameObject knight;
    private int knightUnlocked;
    public Text coinsKnight;

    public GameObject ninja;
    private int ninjaUnlocked;
    public Text coinsNinja;

    public GameObject soldier;
    private int soldierUnlocked;
    public Text coinsSoldier;

    public GameObject chief;
    private int chiefUnlocked;
    public Text coinsChief;


    /// <summary>
    /// Cached balance that each unlock method overwrites from PlayerPrefs before use, so the value
    /// loaded in Awake is never relied on.
    /// </summary>
    float coins;

    private void Awake()
    {
        coins = PlayerPrefs.GetFloat("Coins");
        explorerUnlocked = PlayerPrefs.GetInt("explorerUnlocked");
        knightUnlocked = PlayerPrefs.GetInt("knightUnlocked");
        ninjaUnlocked = PlayerPrefs.GetInt("ninjaUnlocked");
        soldierUnlocked = PlayerPrefs.GetInt("soldierUnlocked");
        chiefUnlocked = PlayerPrefs.GetInt("chiefUnlocked");
    }

    private void Start()
    {
        // The cast truncates the float balance, so 199.7 coins shows as 199.
        coinsExplorer.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
        coinsChief.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
        coinsKnight.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
        coinsNinja.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
        coinsSoldier.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
    }
    public void ExplorerUnlock()
    {
        coins = PlayerPrefs.GetFloat("Coins");
        // The comparison is inclusive: with exactly 200 coins the purchase succeeds and leaves 0.
        if (coins >= 200)
        {
            coins = coins - 200;
            explorerUnlocked = 1;
            // The saved balance is what Refresh and later unlocks reread, so it must be written
            // here for them to see the purchase.
            PlayerPrefs.SetFloat("Coins", coins);
            PlayerPrefs.SetInt("explorerUnlocked", explorerUnlocked);

            buyingCharacterGO.SetActive(false);
            shopGO.SetActive(true);
            explorer.SetActive(false);
        }
        else
        {
            // On failure the balance and flag stay unchanged; only the panels switch.
            buyingCharacterGO.SetActive(false);
            notEnough.SetActive(true);
            explorer.SetActive(false);
        }
    }

    /// <summary>
    /// Same pattern as ExplorerUnlock at a price of 800; Ninja costs 600, Soldier 400 and Chief
    /// 1000.
    /// </summary>
    public void KnightUnlock()
    {
        coins = PlayerPrefs.GetFloat("Coins");
        if (coins >= 800)
        {
            coins = coins - 800;
            knightUnlocked = 1;
            PlayerPrefs.SetFloat("Coins", coins);
            PlayerPrefs.SetInt("knightUnlocked", knightUnlocked);

            buyingCharacterGO.SetActive(false);
            shopGO.SetActive(true);
            knight.SetActive(false);
        }
        else
        {
            buyingCharacterGO.SetActive(false);
            notEnough.SetActive(true);
            knight.SetActive(false);
        }
    }
    public void NinjaUnlock()
    {
        coins = PlayerPrefs.GetFloat("Coins");
        if (coins >= 600)
        {
            coins = coins - 600;
            ninjaUnlocked = 1;
            PlayerPrefs.SetFloat("Coins", coins);
            PlayerPrefs.SetInt("ninjaUnlocked", ninjaUnlocked);

            buyingCharacterGO.SetActive(false);
            shopGO.SetActive(true);
            ninja.SetActive(false);
        }
        else
        {
            buyingCharacterGO.SetActive(false);
            notEnough.SetActive(true);
            ninja.SetActive(false);
        }
    }
    public void SoldierUnlock()
    {
        coins = PlayerPrefs.GetFloat("Coins");
        if (coins >= 400)
        {
            coins = coins - 400;
            soldierUnlocked = 1;
            PlayerPrefs.SetFloat("Coins", coins);
            PlayerPrefs.SetInt("soldierUnlocked", soldierUnlocked);

            buyingCharacterGO.SetActive(false);
            shopGO.SetActive(true);
            soldier.SetActive(false);
        }
        else
        {
            buyingCharacterGO.SetActive(false);
            notEnough.SetActive(true);
            soldier.SetActive(false);
        }
    }
    public void ChiefUnlock()
    {
        coins = PlayerPrefs.GetFloat("Coins");
        if (coins >= 1000)
        {
            coins = coins - 1000;
            chiefUnlocked = 1;
            PlayerPrefs.SetFloat("Coins", coins);
            PlayerPrefs.SetInt("chiefUnlocked", chiefUnlocked);

            buyingCharacterGO.SetActive(false);
            shopGO.SetActive(true);
            chief.SetActive(false);
        }
        else
        {
            buyingCharacterGO.SetActive(false);
            notEnough.SetActive(true);
            chief.SetActive(false);
        }
    }

    /// <summary>
    /// The labels do not change after a purchase by themselves; Refresh rereads the saved balance
    /// and must be called to show it.
    /// </summary>
    public void Refresh()
    {
        coinsExplorer.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
        coinsChief.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
        coinsKnight.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
        coinsNinja.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
        coinsSoldier.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
    }
}
