/*
 * Sets up one level button from the LevelData entry with the same index. It sets the label, hides
 * the lock icon for unlocked levels, and enables one star button per earned star. The star count
 * is read from a different field for each season range, chosen by the level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour
{
    public int myLevelNumber;
    public GameObject star1, star2, star3;
    public Image lockIcon;
    public static int starCountOld = 0;
    // Use this for initialization
    void Start()
    {
        foreach (LevelData ld in LevelData.levels)
        {
            if (ld.levelIndex == myLevelNumber)
            {
                this.gameObject.GetComponentInChildren<Text>().text = ld.levelName;
                if (ld.Unlocked)
                {
                    lockIcon.gameObject.SetActive(false);
                }
                // Levels below 30 read Stars, levels 30 to 49 read SummerStars, and levels 50 and
                // up read WinterStars; for example, level 42 uses SummerStars.
                int stars = myLevelNumber < 30 ? ld.Stars : myLevelNumber < 50 ? ld.SummerStars : ld.WinterStars;
                // A value of -1 leaves every star button as it is.
                if (stars != -1)
                {
                    if (stars > 0)
                        star1.GetComponent<UnityEngine.UI.Button>().interactable = true;
                    if (stars > 1)
                        star2.GetComponent<UnityEngine.UI.Button>().interactable = true;
                    if (stars > 2)
                        star3.GetComponent<UnityEngine.UI.Button>().interactable = true;
                }
                // Levels 0, 30 and 50, the first of each range, never have their stars hidden or
                // their lock forced on, even when they are not unlocked.
                if (!ld.Unlocked && myLevelNumber != 0 && myLevelNumber != 30 && myLevelNumber != 50)
                {
                    star1.SetActive(false);
                    star2.SetActive(false);
                    star3.SetActive(false);
                    lockIcon.gameObject.SetActive(true);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
