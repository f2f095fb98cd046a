using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the panels, buttons and texts that DrawLine drives, makes the level list and starts a
/// level.
/// </summary>
public class UIManagerScript : MonoBehaviour
{
    public static UIManagerScript instance = null;

    [Header("PANELS")]
    public GameObject gamePlayPanal;
    public GameObject RestartPanal, GameoverPanal, finalGameoverPanal, WatchVideoPanal;
    public Button gamePlayPanal_HitButton, gamePlayPanal_ResetButton, gamePlayPanal_BackButton;
    public Text UnlockLevelText;
    public bool _isgameOver;

    [Header("LEVEL BUTTONS")]
    public int totallevel;
    public GameObject buttonPrefab;
    public Transform buttonParent;
    public GameObject[] levelButtonArray;
    public Sprite WhiteStar, GoldenStar;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        DrawLine.instance.GameplayPanal_CreateLevelButtons();

        // The saved progress opens the buttons as DrawLine's gameOverCoroutine does: the unlocked
        // levels and the one after them can be played, and the unlocked ones have a golden star.
        int unlockedlevel = PlayerPrefs.GetInt("unlockedlevel");
        UnlockLevelText.text = unlockedlevel.ToString();
        for (int k = 0; k <= unlockedlevel && k < totallevel; k++)
        {
            levelButtonArray[k].GetComponent<Button>().interactable = true;
            levelButtonArray[k].transform.GetChild(1).GetComponent<Image>().sprite = k < unlockedlevel ? GoldenStar : WhiteStar;
        }
    }

    public void Level_ButtonClick(string level)
    {
        DrawLine.instance.SelectedLevel = level;
        LevelReader.instance.LevelToBeRead = "Level_" + level;
        GameoverPanal_NextClick();
    }

    /// <summary>
    /// The game-over panel's next button. gameOverCoroutine has already set LevelToBeRead to the
    /// next level.
    /// </summary>
    public void GameoverPanal_NextClick()
    {
        GameoverPanal.SetActive(false);
        gamePlayPanal.SetActive(true);
        gamePlayPanal_HitButton.interactable = true;
        gamePlayPanal_ResetButton.interactable = true;
        gamePlayPanal_BackButton.interactable = true;
        LevelReader.instance.ReadLevel();
    }
}
