/*
 * Builds the Evolution level grid: one button per level from Dictio's level count. Levels beyond
 * the one after the highest finished level are locked, and saved stars are shown on the others.
 * The star total is then displayed against three stars per level. Each button's LevelController
 * carries its number to AppManager when tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameLevelsController : MonoBehaviour {

    public GameObject LevelsList;
    public GameObject LevelPrefab;
    public GameObject TextStars;
    public Sprite spriteStar;

    private void Awake()
    {
        InitLevels();
    }

    private void InitLevels()
    {
        // Clears any existing children so the grid holds only the buttons built below.
        UiController.DestroyChildren(LevelsList.transform);
        PlayerData playerData = Prefs.Load<PlayerData>("PlayerData", new PlayerData());

        int levels = Dictio.instance.CountTotalLevels();
        int stars = 0;
        Color colorFade = UiController.GetColor("#99999933");
        for (int i = 1; i <= levels; i++)
        {
            GameObject level = Object.Instantiate<GameObject>(LevelPrefab, Vector3.zero, Quaternion.identity);
            level.transform.Find("Text").GetComponent<Text>().text = i+"";
            level.transform.SetParent(LevelsList.transform);
            level.transform.GetComponent<LevelController>().level = i;
            // Example: with playerData.level 2, levels 1 to 3 are open and level 4 onward is
            // locked.
            if (playerData.level + 1 < i)
            {

                level.transform.GetComponent<Button>().interactable = false;
                level.transform.Find("Text").GetComponent<Text>().color = colorFade;
            }
            else
            {
                LevelData levelData = playerData.getLevelData(i);
                if (levelData != null)
                {
                    // Stars are counted only for unlocked levels, since locked ones skip this
                    // branch.
                    stars += levelData.stars;
                    if (levelData.stars > 0)
                    {
                        level.transform.Find("Star1").GetComponent<Image>().sprite = spriteStar;
                    }
                    if (levelData.stars > 1)
                    {
                        level.transform.Find("Star2").GetComponent<Image>().sprite = spriteStar;
                    }
                    if (levelData.stars > 2)
                    {
                        level.transform.Find("Star3").GetComponent<Image>().sprite = spriteStar;
                    }
                }
            }
        }

        // Example: 10 levels give a denominator of 30.
        TextStars.GetComponent<Text>().text = stars + "/" + (levels*3);
    }

    void Start()
    {

    }

    public void ActionBack()
    {
        AppManager.GameMainMenu();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AppManager.GameMainMenu();
        }
    }
}
