/*
 * Spawns random obstacles at this object's height, at intervals set by the current level. Each
 * frame, LevelSet reads LevelText.level and sets the pool size, spawn interval and bat odds, and
 * also writes BackGroundCol.speed. RandomItem waits until timer reaches the interval, picks a
 * prefab from the level's array, chooses an x range from the prefab's name and instantiates it.
 * From level 3 on, it sometimes adds a Bat on the same side. While the countdown runs, nothing
 * spawns and the timer does not advance.
 */
using UnityEngine;


public class RandomManager : MonoBehaviour
{
    public GameObject[] randomItemLevle1;
    public GameObject[] randomItemLevle2;
    public GameObject[] randomItemLevle3;
    public GameObject[] randomItemLevle4;
    public GameObject[] randomItemLevle5;
    public GameObject[] randomItemLevle6;
    public GameObject[] randomItemLevle7;
    public GameObject Bat;

    private float inSpeed;//Item CD
    /// <summary>
    /// Starting at 2 exceeds every interval LevelSet assigns, so the first item spawns on the first
    /// frame after the countdown ends.
    /// </summary>
    private float timer = 2f;//setting random first delay of object
    private GameObject[][] randomItem;
    private int length;//random range of ground level
    private float minItemX;
    private float maxItemX;

    private int randomNumber;
    private int randomBatMax;

    // Start is called before the first frame update
    void Start()
    {
        // The table is indexed by LevelText.level - 1, so levels 1 to 5 map to rows 0 to 4.
        randomItem = new GameObject[][] {randomItemLevle1, randomItemLevle2, randomItemLevle3, randomItemLevle4,
            randomItemLevle5 };
    }

    // Update is called once per frame
    void Update()
    {
        LevelSet();
        RandomItem();
    }

    private void RandomItem()
    {
        if (!CountDownTimer.isCounting)
        {
            if (timer >= inSpeed)
            {
                // The integer Random.Range excludes its upper bound, so a length of 20 picks 0 to
                // 19; each level's array needs at least length entries.
                randomNumber = Random.Range(0, length);
                ItemXSet();
                float itemX = Random.Range(minItemX, maxItemX);
                Instantiate(randomItem[LevelText.level - 1][randomNumber], 
                    new Vector2(itemX, transform.position.y), Quaternion.identity);
                // The integer range gives 1 to randomBatMax - 1, so a bat comes with about one
                // spawn in six at level 3 (max 7) and one in four at level 5 (max 5).
                if(LevelText.level >= 3 && Random.Range(1, randomBatMax) == 1)
                {
                    Instantiate(Bat,
                    new Vector2(8 * (itemX >= 0 ? 1 : -1), transform.position.y + 2), Quaternion.identity);
                }

                // The spawning frame resets the timer without adding this frame's time.
                timer = 0f;
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
    }

    private void ItemXSet()
    {
        // Matched names get a symmetric range that runs from ±4.84 through ±5.35 to ±5.84 across
        // the three groups; any other name gets -3.81 to 3.83.
        if(randomItem[LevelText.level - 1][randomNumber].name == "length4" ||
            randomItem[LevelText.level - 1][randomNumber].name == "Spikelength4" ||
            randomItem[LevelText.level - 1][randomNumber].name == "SnakeGround")
        {
            minItemX = -4.84f;
            maxItemX = 4.84f;
        }
        else if (randomItem[LevelText.level - 1][randomNumber].name == "length3" ||
            randomItem[LevelText.level - 1][randomNumber].name == "Spikelength3")
        {
            minItemX = -5.35f;
            maxItemX = 5.35f;
        }
        else if (randomItem[LevelText.level - 1][randomNumber].name == "length2" ||
            randomItem[LevelText.level - 1][randomNumber].name == "Spikelength2" ||
            randomItem[LevelText.level - 1][randomNumber].name == "TrapPlatform")
        {
            minItemX = -5.84f;
            maxItemX = 5.84f;
        }
        else
        {
            minItemX = -3.81f;
            maxItemX = 3.83f;
        }
    }

    private void LevelSet()
    {
        // A level outside 1 to 5 leaves the previous values in place.
        switch (LevelText.level)
        {
            case 1:
                length = 20; //Level1 20
                BackGroundCol.speed = 1.8f;
                inSpeed = 1.65f;
                break;
            case 2:
                length = 24; //Level2 24
                BackGroundCol.speed = 2.4f;
                inSpeed = 1.23f;
                break;
            case 3:
                length = 24; //Level3 24
                BackGroundCol.speed = 3f;
                inSpeed = 1f;
                randomBatMax = 7;
                break;
            case 4:
                length = 21; //Level4 21
                BackGroundCol.speed = 3.6f;
                inSpeed = 0.83f;
                randomBatMax = 6;
                break;
            case 5:
                length = 9; //Level5 9
                BackGroundCol.speed = 4.2f;
                inSpeed = 0.71f;
                randomBatMax = 5;
                break;
        }
    }

}
