/*
 * Drives a character selection screen whose state lives in PlayerPrefs. Awake reads each unlock
 * flag, hides the price labels of unlocked characters, then restores the saved choice from
 * "Index". Each selection method either marks its character as chosen, saving its number and
 * toggling every selected/not-selected pair so that only one shows as selected, or, if the
 * character is locked, hides this panel and opens the buying panel with that character's buy view.
 * Refresh rereads the flags and reapplies Prices, so it has to run after those flags change for
 * this screen to show the change.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{ 
    /// <summary>
    /// Number saved under "Index": 0 adventurer, 1 chief, 2 explorer, 3 knight, 4 ninja, 5 soldier.
    /// </summary>
    int index;
    /// <summary>
    /// Unlock flags use 1 for bought and 0 for not; PlayerPrefs.GetInt returns 0 for a missing key,
    /// so these characters start locked, while the adventurer has no flag at all.
    /// </summary>
    int explorerUnlocked;
    int knightUnlocked;
    int ninjaUnlocked;
    int soldierUnlocked;
    int chiefUnlocked;

    public GameObject buying;
    public Text coins;
    /// <summary>
    /// Every character has a selected and a not-selected object, shown one at a time; the five
    /// buyable ones also have a buy view and a price label.
    /// </summary>
    public GameObject adventurerSelected, adventurerNotSelected,
        chiefBuy, chiefSelected, chiefNotSelected, chiefPrice,
        explorerBuy, explorerSelected, explorerNotSelected, explorerPrice,
        knightBuy, knightSelected, knightNotSelected, knightPrice,
        ninjaBuy, ninjaSelected, ninjaNotSelected, ninjaPrice,
        soldierBuy, soldierSelected, soldierNotSelected, soldierPrice;

    void Awake()
    {
        explorerUnlocked = PlayerPrefs.GetInt("explorerUnlocked");
        knightUnlocked = PlayerPrefs.GetInt("knightUnlocked");
        ninjaUnlocked = PlayerPrefs.GetInt("ninjaUnlocked");
        soldierUnlocked = PlayerPrefs.GetInt("soldierUnlocked");
        chiefUnlocked = PlayerPrefs.GetInt("chiefUnlocked");

        // Prices reads the flags, so it must come after they are loaded.
        Prices();        

        // A missing "Index" reads as 0, so the adventurer is selected by default; a value outside
        // 0 to 5 matches no branch and leaves every toggle as it is in the scene.
        if (PlayerPrefs.GetInt("Index") == 0)
        {
            PlayerSelected();
        }
        else if (PlayerPrefs.GetInt("Index") == 2)
        {
            ExplorerSelected();
        }
        else if (PlayerPrefs.GetInt("Index") == 1)
        {
            ChiefSelected();
        }
        else if (PlayerPrefs.GetInt("Index") == 3)
        {
            KnightSelected();
        }
        else if (PlayerPrefs.GetInt("Index") == 4)
        {
            NinjaSelected();
        }
        else if (PlayerPrefs.GetInt("Index") == 5)
        {
            SoldierSelected();
        }
    }

    void Start()
    {       
        // Coins are stored as a float and the cast truncates toward zero, so 12.9 shows as 12.
        coins.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
    }

    /// <summary>
    /// OnEnable runs again each time this object is reactivated, such as after a selection method
    /// switched it off, so the coin count is redrawn then.
    /// </summary>
    private void OnEnable()
    {
        coins.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
    }

    /// <summary>
    /// Price labels are only ever hidden here; a flag going back to 0 does not show its label
    /// again.
    /// </summary>
    public void Prices()
    {
        if (explorerUnlocked == 1)
        {
            explorerPrice.SetActive(false);
        }

        if (chiefUnlocked == 1)
        {
            chiefPrice.SetActive(false);
        }

        if (ninjaUnlocked == 1)
        {
            ninjaPrice.SetActive(false);
        }

        if (soldierUnlocked == 1)
        {
            soldierPrice.SetActive(false);
        }

        if (knightUnlocked == 1)
        {
            knightPrice.SetActive(false);
        }
    }

    /// <summary>
    /// The choice is written to PlayerPrefs at once, so Awake restores it on the next load.
    /// </summary>
    public void ChiefSelected()
    {
        if (chiefUnlocked == 1) //Si le chief est acheté on le selectionne
        {
            index = 1;
            PlayerPrefs.SetInt("Index", index);
            adventurerSelected.SetActive(false);
            adventurerNotSelected.SetActive(true);
            explorerSelected.SetActive(false);
            explorerNotSelected.SetActive(true);
            ninjaSelected.SetActive(false);
            ninjaNotSelected.SetActive(true);
            knightSelected.SetActive(false);
            knightNotSelected.SetActive(true);
            soldierSelected.SetActive(false);
            soldierNotSelected.SetActive(true);
            chiefSelected.SetActive(true);
            chiefNotSelected.SetActive(false);
        }
        else if (chiefUnlocked == 0) //si il n'est pas acheté, on ouvre le panel d'achat 
        {
            // Switching this object off also disables this script; when it is reactivated,
            // OnEnable updates the coin text again.
            gameObject.SetActive(false);
            buying.SetActive(true);
            chiefBuy.SetActive(true);
        }
    }

    /// <summary>
    /// The adventurer has no unlock check or buy view, so this always succeeds and is the fallback
    /// choice in Awake.
    /// </summary>
    public void PlayerSelected()
    {
        index = 0;
        PlayerPrefs.SetInt("Index", index);
        adventurerSelected.SetActive(true);
        adventurerNotSelected.SetActive(false);
        explorerSelected.SetActive(false);
        explorerNotSelected.SetActive(true);
        ninjaSelected.SetActive(false);
        ninjaNotSelected.SetActive(true);
        knightSelected.SetActive(false);
        knightNotSelected.SetActive(true);
        soldierSelected.SetActive(false);
        soldierNotSelected.SetActive(true);
        chiefSelected.SetActive(false);
        chiefNotSelected.SetActive(true);
    }

    /// <summary>
    /// Same pattern as ChiefSelected with index 2; a flag other than 0 or 1 matches neither branch
    /// and nothing happens.
    /// </summary>
    public void ExplorerSelected()
    {
        if (explorerUnlocked == 1)
        {
            index = 2;
            PlayerPrefs.SetInt("Index", index);
            adventurerSelected.SetActive(false);
            adventurerNotSelected.SetActive(true);
            explorerSelected.SetActive(true);
            explorerNotSelected.SetActive(false);
            ninjaSelected.SetActive(false);
            ninjaNotSelected.SetActive(true);
            knightSelected.SetActive(false);
            knightNotSelected.SetActive(true);
            soldierSelected.SetActive(false);
            soldierNotSelected.SetActive(true);
            chiefSelected.SetActive(false);
            chiefNotSelected.SetActive(true);
        }
        else if (explorerUnlocked == 0)
        {
            gameObject.SetActive(false);
            buying.SetActive(true);
            explorerBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with index 3 and the knight's objects.
    /// </summary>
    public void KnightSelected()
    {
        if (knightUnlocked == 1)
        {
            index = 3;
            PlayerPrefs.SetInt("Index", index);
            adventurerSelected.SetActive(false);
            adventurerNotSelected.SetActive(true);
            explorerSelected.SetActive(false);
            explorerNotSelected.SetActive(true);
            ninjaSelected.SetActive(false);
            ninjaNotSelected.SetActive(true);
            knightSelected.SetActive(true);
            knightNotSelected.SetActive(false);
            soldierSelected.SetActive(false);
            soldierNotSelected.SetActive(true);
            chiefSelected.SetActive(false);
            chiefNotSelected.SetActive(true);
        }
        else if (knightUnlocked == 0)
        {
            gameObject.SetActive(false);
            buying.SetActive(true);
            knightBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with index 4 and the ninja's objects.
    /// </summary>
    public void NinjaSelected()
    {
        if (ninjaUnlocked == 1)
        {
            index = 4;
            PlayerPrefs.SetInt("Index", index);
            adventurerSelected.SetActive(false);
            adventurerNotSelected.SetActive(true);
            explorerSelected.SetActive(false);
            explorerNotSelected.SetActive(true);
            ninjaSelected.SetActive(true);
            ninjaNotSelected.SetActive(false);
            knightSelected.SetActive(false);
            knightNotSelected.SetActive(true);
            soldierSelected.SetActive(false);
            soldierNotSelected.SetActive(true);
            chiefSelected.SetActive(false);
            chiefNotSelected.SetActive(true);
        }
        else if (ninjaUnlocked == 0)
        {
            gameObject.SetActive(false);
            buying.SetActive(true);
            ninjaBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with index 5 and the soldier's objects.
    /// </summary>
    public void SoldierSelected()
    {
        if (soldierUnlocked == 1)
        {
            index = 5;
            PlayerPrefs.SetInt("Index", index);
            adventurerSelected.SetActive(false);
            adventurerNotSelected.SetActive(true);
            explorerSelected.SetActive(false);
            explorerNotSelected.SetActive(true);
            ninjaSelected.SetActive(false);
            ninjaNotSelected.SetActive(true);
            knightSelected.SetActive(false);
            knightNotSelected.SetActive(true);
            soldierSelected.SetActive(true);
            soldierNotSelected.SetActive(false);
            chiefSelected.SetActive(false);
            chiefNotSelected.SetActive(true);
        }
        else if (soldierUnlocked == 0)
        {
            gameObject.SetActive(false);
            buying.SetActive(true);
            soldierBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Updates only the cached flags and price labels; the current selection and toggles stay
    /// unchanged.
    /// </summary>
    public void Refresh()
    {
        explorerUnlocked = PlayerPrefs.GetInt("explorerUnlocked");
        knightUnlocked = PlayerPrefs.GetInt("knightUnlocked");
        ninjaUnlocked = PlayerPrefs.GetInt("ninjaUnlocked");
        soldierUnlocked = PlayerPrefs.GetInt("soldierUnlocked");
        chiefUnlocked = PlayerPrefs.GetInt("chiefUnlocked");

        Prices();
    }
}
