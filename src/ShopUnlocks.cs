/*
 * Runs a gold-based shop screen. Each public Unlock method checks the saved gold total against a
 * fixed price, deducts it, sets that item's flag in SaveManager.Instance.state to 1 and saves.
 * Update reads the same shared state every frame to refresh the gold label and to hide each item's
 * GameObject once its flag is 1, so the screen follows any change to the state without explicit
 * refresh calls. A failed purchase flashes the gold label red for one second through a coroutine.
 * A second coroutine recolours two preview images at random once a second for as long as the
 * component runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopUnlocks : MonoBehaviour
{
    /// <summary>
    /// Rewritten every frame by Update; its colour is also switched by NotEnoughGold and
    /// RestoreGold.
    /// </summary>
    public Text GoldScore;

    /// <summary>
    /// Both previews get a new random colour each second from ChangeRandom.
    /// </summary>
    public Image RandomMain;
    public Image RandomSecondary;

    /// <summary>
    /// Each GameObject below maps to one save flag, e.g. YelM to state.YM and BluL to
    /// state.BlueLaser; Update hides it while that flag equals 1 and shows it otherwise.
    /// </summary>
    public GameObject YelM;
    public GameObject YelS;

    public GameObject LigBluM;
    public GameObject LigBluS;

    public GameObject GreM;
    public GameObject GreS;

    public GameObject BluM;
    public GameObject BluS;

    public GameObject WhitM;
    public GameObject WhitS;

    public GameObject BlaM;
    public GameObject BlaS;

    public GameObject RanM;
    public GameObject RanS;

    public GameObject BluL;
    public GameObject RedL;

    /// <summary>
    /// Every Unlock method calls this when gold is short; the coroutine is started by name,
    /// matching the string StopCoroutine uses inside it.
    /// </summary>
    public void NotEnoughGold()
    {
        GoldScore.color = Color.red;
        StartCoroutine("RestoreGold");
    }

    IEnumerator RestoreGold()
    {
        // A real-time wait keeps the red flash at one second even when Time.timeScale is 0 or
        // changed.
        yield return new WaitForSecondsRealtime(1f);
        // Sets the label to a fixed colour. If NotEnoughGold runs again within the second, a
        // second coroutine starts and each one resets the colour after its own wait.
        GoldScore.color = new Color(0.788f, 0.643f, 0.047f, 255f);
        StopCoroutine("RestoreGold");
    }

    void Start()
    {
        // Starts the self-repeating recolour loop once; it keeps going until the object is
        // deactivated or destroyed.
        StartCoroutine("ChangeRandom");
    }

    public IEnumerator ChangeRandom ()
    {
        // A real-time wait, so the previews keep changing while the game is paused through
        // timeScale.
        yield return new WaitForSecondsRealtime(1f);
        // Each channel is a float from 0 to 1, for example (0.2, 0.9, 0.5); this constructor
        // leaves alpha at 1.
        RandomMain.color = new Color(Random.Range(0, 1f), Random.Range(0, 1f), Random.Range(0, 1f));
        RandomSecondary.color = new Color(Random.Range(0, 1f), Random.Range(0, 1f), Random.Range(0, 1f));
        StopCoroutine("ChangeRandom");
        // Starting a fresh instance before this one ends makes the loop repeat every second
        // without a while loop.
        StartCoroutine("ChangeRandom");
    }

    void Update()
    {
        // Polled every frame, so a gold change made anywhere in SaveManager.Instance.state shows
        // within one frame.
        GoldScore.text = "Gold: " + SaveManager.Instance.state.Gold.ToString();

        // Only a flag of exactly 1 counts as owned; 0 or any other value leaves the object
        // visible.
        if (SaveManager.Instance.state.YM == 1) {YelM.SetActive(false);} else {YelM.SetActive(true);}
        if (SaveManager.Instance.state.YS == 1) {YelS.SetActive(false);} else {YelS.SetActive(true);}

        if (SaveManager.Instance.state.LBM == 1) {LigBluM.SetActive(false);} else {LigBluM.SetActive(true);}
        if (SaveManager.Instance.state.LBS == 1) {LigBluS.SetActive(false);} else {LigBluS.SetActive(true);}

        if (SaveManager.Instance.state.GM == 1) {GreM.SetActive(false);} else {GreM.SetActive(true);}
        if (SaveManager.Instance.state.GS == 1) {GreS.SetActive(false);} else {GreS.SetActive(true);}

        if (SaveManager.Instance.state.BM == 1) {BluM.SetActive(false);} else {BluM.SetActive(true);}
        if (SaveManager.Instance.state.BS == 1) {BluS.SetActive(false);} else {BluS.SetActive(true);}

        if (SaveManager.Instance.state.WM == 1) {WhitM.SetActive(false);} else {WhitM.SetActive(true);}
        if (SaveManager.Instance.state.WS == 1) {WhitS.SetActive(false);} else {WhitS.SetActive(true);}

        if (SaveManager.Instance.state.BlaM == 1) {BlaM.SetActive(false);} else {BlaM.SetActive(true);}
        if (SaveManager.Instance.state.BlaS == 1) {BlaS.SetActive(false);} else {BlaS.SetActive(true);}

        if (SaveManager.Instance.state.RanM == 1) {RanM.SetActive(false);} else {RanM.SetActive(true);}
        if (SaveManager.Instance.state.RanS == 1) {RanS.SetActive(false);} else {RanS.SetActive(true);}

        if (SaveManager.Instance.state.BlueLaser == 1) {BluL.SetActive(false);} else {BluL.SetActive(true);}
        if (SaveManager.Instance.state.RedLaser == 1) {RedL.SetActive(false);} else {RedL.SetActive(true);}

    }

    /// <summary>
    /// Prices across the shop: yellow and light blue 5, white and black 10, green, blue and both
    /// lasers 20, random 50.
    /// </summary>
    public void UnlockYellowMain()
    {
        // The >= test lets an exact balance buy the item: with Gold 5, yellow costs 5 and leaves
        // 0.
        if (SaveManager.Instance.state.Gold >= 5)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 5;
            SaveManager.Instance.state.YM = 1;
            // The deduction and the flag are saved together; on the next frame Update sees YM as 1
            // and hides YelM.
            SaveManager.Instance.Save();
        } else
        {
            NotEnoughGold();
        }
    }

    public void UnlockYellowSecondary()
    {
        // Same check, deduct, flag and save sequence as the main yellow unlock, writing state.YS.
        if (SaveManager.Instance.state.Gold >= 5)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 5;
            SaveManager.Instance.state.YS = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }
    
    public void UnlockLightBlueMain()
    {
        // Light blue also costs 5; with Gold 4 the check fails and only the red flash runs.
        if (SaveManager.Instance.state.Gold >= 5)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 5;
            SaveManager.Instance.state.LBM = 1;
            SaveManager.Instance.Save();
        } else
        {
            NotEnoughGold();
        }
    }

    public void UnlockLightBlueSecondary()
    {
        if (SaveManager.Instance.state.Gold >= 5)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 5;
            SaveManager.Instance.state.LBS = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockGreenMain()
    {
        // Green costs 20, four times a yellow unlock; with Gold 19 nothing is deducted and
        // NotEnoughGold runs.
        if (SaveManager.Instance.state.Gold >= 20)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 20;
            SaveManager.Instance.state.GM = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockGreenSecondary()
    {
        if (SaveManager.Instance.state.Gold >= 20)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 20;
            SaveManager.Instance.state.GS = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockBlueMain()
    {
        // Blue shares green's 20-gold price.
        if (SaveManager.Instance.state.Gold >= 20)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 20;
            SaveManager.Instance.state.BM = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockBlueSecondary()
    {
        if (SaveManager.Instance.state.Gold >= 20)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 20;
            SaveManager.Instance.state.BS = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockWhiteMain()
    {
        // White costs 10; Gold 25 becomes 15 after the purchase.
        if (SaveManager.Instance.state.Gold >= 10)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 10;
            SaveManager.Instance.state.WM = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockWhiteSecondary()
    {
        if (SaveManager.Instance.state.Gold >= 10)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 10;
            SaveManager.Instance.state.WS = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockBlackMain()
    {
        // Black matches white at 10 gold.
        if (SaveManager.Instance.state.Gold >= 10)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 10;
            SaveManager.Instance.state.BlaM = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockBlackSecondary()
    {
        if (SaveManager.Instance.state.Gold >= 10)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 10;
            SaveManager.Instance.state.BlaS = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockRandomMain()
    {
        // The dearest unlock at 50 gold; RanM is hidden once state.RanM is 1.
        if (SaveManager.Instance.state.Gold >= 50)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 50;
            SaveManager.Instance.state.RanM = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockRandomSecondary()
    {
        if (SaveManager.Instance.state.Gold >= 50)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 50;
            SaveManager.Instance.state.RanS = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockBlueLaser()
    {
        // Lasers reuse the 20-gold sequence; BluL is hidden once state.BlueLaser is 1.
        if (SaveManager.Instance.state.Gold >= 20)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 20;
            SaveManager.Instance.state.BlueLaser = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }

    public void UnlockRedLaser()
    {
        // Same as the blue laser, writing state.RedLaser, which controls RedL.
        if (SaveManager.Instance.state.Gold >= 20)
        {
            SaveManager.Instance.state.Gold = SaveManager.Instance.state.Gold - 20;
            SaveManager.Instance.state.RedLaser = 1;
            SaveManager.Instance.Save();
        }
        else
        {
            NotEnoughGold();
        }
    }
}
