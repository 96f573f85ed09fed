/*
 * Builds an endless downward level as the camera descends. Each frame it rerolls its random
 * choices from LevelText.level. When the camera comes within 7 units of the lowest piece made, it
 * adds a foreground row, a background row with side walls, or a pair of torch rows. A foreground
 * row is either a tile run with optional spikes, snake and bat, or a platform prefab. Each new
 * background row also erases one row far above. Every spawned object goes into one queue, and at
 * most one is destroyed per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class TilemapGenetator : MonoBehaviour
{
    public Tilemap tilemap1;    //foreground layer
    public TileBase tile1;      //ProceduralTile_1
    public Tilemap tilemap2;    //background layer
    public TileBase tile2;      //ProceduralTile_2
    public Tilemap spike;       //spike layer
    public TileBase spikeTile;  //SpikeTile
    public GameObject[] platforms;
    public GameObject Camera;
    public GameObject snake;
    public GameObject bat;
    public GameObject scoreTrigger;
    public GameObject torch;

    
    

    /// <summary>
    /// Set by LevelSet to 4, 3 or 2 depending on the level.
    /// </summary>
    int minTileLength;          // Minimum length of foreground tile joint
    public int maxTileLength;          // Maximum length of foreground tile joint
    int randomGround;           // Chooses between ground tiles and platforms
    int randomSpikes;           //Control rate of spikes appearing
    int randomSnake;            //Control rate of snakes appearing
    int randomBat;              //Control rate of bats appearing
    int randomBatXPos;          //Control Bat X-Position
    /// <summary>
    /// Vertical gap between foreground rows; yPos1 drops by this much after every row.
    /// </summary>
    public int tileHeight;      // How far each row of the tiles follow the next

    int tileLength;             //Current tile length
    int leftXPos1;              //Current tilemap1 left x position
    int leftXPos2;              //Current tilemap2 left x position
    int leftXPos3;              //Current Foreground tilemap x position
    int leftXPos4;              //Bat X-Position(Left)
    int yPos1;                  //Current tilemap1 y position
    int yPos2;                  //Current tilemap2 y position
    int yPos3;                  //Current tilemap clear y position
    Vector2 leftPosition1;      //Current tilemap1 left vector2 position
    Vector2 leftPosition2;      //Current tilemap2 left vector2 position
    Vector2 leftPosition3;      //Current clear row vector2 position
    float torchXPos;    //Current Torch X-Position(same for (Minus * -1)   
    float torchYPos;    //CUrrent Torch Y-Position(follow Tilemap)

    bool hasBegun;
    bool havePlatform;
    bool haveSpikes;

    GameObject toDestroyPlatform;
    /// <summary>
    /// Holds every spawned object in spawn order; DestroyPlatform looks only at the front entry.
    /// </summary>
    Queue<GameObject> qu;
    void Start()
    {
        minTileLength = 4;
        randomGround = Random.Range(1, 4);
        randomSpikes = Random.Range(1, 7);
        randomSnake = 2;
        randomBat = 2;
        yPos1 = Random.Range(-5,-7);
        yPos2 = -7;
        // Top row for ClearTile. The first clear happens on the second background row, at y 6
        // while that row is at -8. This keeps the erased row 14 rows above the newest background
        // row.
        yPos3 = 6;
        hasBegun = false;
        havePlatform = false;

        torchXPos = -8.86f;
        torchYPos = 2.65f;


        qu = new Queue<GameObject>();
        
        
        // The first row is always a plain tile run with no hazards, so the player starts on
        // ground.
        GenerateForeGroundTileOrPlatform(true);
        GenerateTorch();
    }


    void Update()
    {
        // Rerolls the random values every frame, so each generated row uses fresh choices for the
        // current level.
        LevelSet();
        // The camera moves down, so a new row is made once the camera is within 7 units of the
        // last stored row position.
        if (Camera.transform.position.y - leftPosition1.y <= 7)
        {
            GenerateForeGroundTileOrPlatform(false);
        }
        if (Camera.transform.position.y - leftPosition2.y <= 7)
        {
            GenerateBackGroundTile();

            // Skipped on the first background row only, which sets the 14-row gap to the cleared
            // row.
            if (hasBegun == true)
            {
                ClearTile();
            }

            hasBegun = true;
        }
        if (Camera.transform.position.y - torchYPos <= 7)
        {
            GenerateTorch();
        }
        DestroyPlatform();
    }


    void GenerateForeGroundTileOrPlatform(bool isFirst)
    {
        // Forcing 1 picks the tile-run branch.
        if(isFirst == true)
        {
            randomGround = 1;
        }

        if (randomGround >= 1 && randomGround <= 2)
        {
            // The int overload excludes its upper bound, so the + 1 lets the length reach
            // maxTileLength. The start x below ranges from -7 to 5.
            tileLength = Random.Range(minTileLength, maxTileLength + 1);
            leftXPos1 = Random.Range(-7, 6);
            leftXPos3 = leftXPos1;

            // Caps runs so they end at x = 6: a start of 7 - (i + 1) limits the run to i + 1
            // tiles. Example: start 5 with length 4 matches at i = 1 and leaves 2 tiles, at x 5
            // and 6.
            for (int i = 0; i < maxTileLength - 1; i++)
            {
                if (leftXPos1 == 7 - (i+1) && tileLength > i+1)
                {
                    tileLength = i + 1;
                }
            }
            // Each row gets one score trigger at x = 0, just above its surface, queued for cleanup
            // like the rest.
            qu.Enqueue(Instantiate(scoreTrigger, new Vector2(0, yPos1 + 1), Quaternion.identity));


            for (int i = 0; i < tileLength; i++)
            {
                leftPosition1 = new Vector2(leftXPos1, yPos1);
                Vector3Int pos1 = tilemap1.WorldToCell(leftPosition1);
                tilemap1.SetTile(pos1, tile1);
                leftXPos1++;
            }

            if (isFirst == false)
            {
                // Spikes cover the whole run, one cell above it, on the separate spike tilemap.
                if (randomSpikes == 1)
                {
                    haveSpikes = true;
                    leftXPos1 = leftXPos3;
                    for (int i = 0; i < tileLength; i++)
                    {
                        leftPosition1 = new Vector2(leftXPos1, yPos1 + 1);
                        Vector3Int pos1 = spike.WorldToCell(leftPosition1);
                        spike.SetTile(pos1, spikeTile);
                        leftXPos1++;
                    }
                }

                // Snakes appear only on full-length runs without spikes. At level 1 randomSnake
                // stays 2, so no snakes spawn.
                if (tileLength == maxTileLength && haveSpikes == false)
                {
                    if (randomSnake == 1)
                    {
                        leftXPos1 = leftXPos3;
                        leftPosition1 = new Vector2(leftXPos1, yPos1 + 1);
                        qu.Enqueue(Instantiate(snake, leftPosition1, Quaternion.identity));
                    }
                }
 
                if(randomBat == 1)
                {
                    randomBatXPos = Random.Range(1, 3);
                    // The bat goes 2 cells left of the run's start or 2 cells past its right end.
                    if (randomBatXPos == 1)
                    {
                        leftXPos4 = leftXPos3 - 2;
                    }
                    else
                    {
                        leftXPos4 = leftXPos3 + tileLength + 2;
                    }
                    leftPosition1 = new Vector2(leftXPos4, yPos1);
                    qu.Enqueue(Instantiate(bat, leftPosition1, Quaternion.identity));

                }
            }
            // Reset so the next row starts clear; this branch returns before the shared code at
            // the bottom.
            haveSpikes = false;
            yPos1 -= tileHeight;
            return;

        }
        else if (randomGround == 3)
        {
            // Value 3 places platforms[0] at x -4 to 4, with any bat 5 units to either side.
            qu.Enqueue(Instantiate(scoreTrigger, new Vector2(0, yPos1 + 1), Quaternion.identity));
            leftXPos1 = Random.Range(-4, 5);
            leftPosition1 = new Vector2(leftXPos1, yPos1);
            qu.Enqueue(Instantiate(platforms[0], leftPosition1, Quaternion.identity));

            if (randomBat == 1)
            {
                randomBatXPos = Random.Range(1, 3);
                if (randomBatXPos == 1)
                {
                    leftXPos4 = leftXPos1 - 5;
                }
                else
                {
                    leftXPos4 = leftXPos1 + 5;
                }
                leftPosition1 = new Vector2(leftXPos4, yPos1);
                qu.Enqueue(Instantiate(bat, leftPosition1, Quaternion.identity));

            }
        }
        else
        {
            // Value 4 only occurs from level 2 up. It places platforms[1] at x -6 to 6, with any
            // bat 3 units away.
            qu.Enqueue(Instantiate(scoreTrigger, new Vector2(0, yPos1 + 1), Quaternion.identity));
            leftXPos1 = Random.Range(-6, 7);
            leftPosition1 = new Vector2(leftXPos1, yPos1);
            qu.Enqueue(Instantiate(platforms[1], leftPosition1, Quaternion.identity));
            if (randomBat == 1)
            {
                randomBatXPos = Random.Range(1, 3);
                if (randomBatXPos == 1)
                {
                    leftXPos4 = leftXPos1 - 3;
                }
                else
                {
                    leftXPos4 = leftXPos1 + 3;
                }
                leftPosition1 = new Vector2(leftXPos4, yPos1);
                qu.Enqueue(Instantiate(bat, leftPosition1, Quaternion.identity));

            }
        }
        // Reached only by the two platform branches.
        havePlatform = true;
        yPos1 -= tileHeight;

        

    }

    void GenerateBackGroundTile()
    {
        // Fills the 14 play cells, x -7 to 6, on the background layer. Cells the foreground
        // already holds at this row are skipped.
        leftXPos2 = -7;
        for (int i = 0; i < 14; i++)
        {
            leftPosition2 = new Vector2(leftXPos2, yPos2);
            Vector3Int pos2 = tilemap2.WorldToCell(leftPosition2);
            // Overlap between foreGround and backGround tilemap
            if (tilemap1.GetTile(pos2) == null)
            {
                tilemap2.SetTile(pos2, tile2);
            }
            leftXPos2++;
        }

        // Side walls go on the foreground tilemap, at x -11 to -8 and x 7 to 10.
        leftXPos2 = -11;
        for (int i = 0; i < 4; i++)
        {
            leftPosition2 = new Vector2(leftXPos2, yPos2);
            Vector3Int pos2 = tilemap2.WorldToCell(leftPosition2);
            tilemap1.SetTile(pos2, tile1);
            leftXPos2++;
        }

        leftXPos2 = 7;
        for (int i = 0; i < 4; i++)
        {
            leftPosition2 = new Vector2(leftXPos2, yPos2);
            Vector3Int pos2 = tilemap2.WorldToCell(leftPosition2);
            tilemap1.SetTile(pos2, tile1);
            leftXPos2++;
        }
        // Background rows step down one unit per call, while foreground rows step by tileHeight.
        yPos2--;
    }

    void GenerateTorch()
    {
        // Places torches mirrored at x = ±8.86 on two rows 4 units apart, so torchYPos drops by 8
        // per call.
        qu.Enqueue(Instantiate(torch, new Vector2(torchXPos, torchYPos), Quaternion.identity));
        qu.Enqueue(Instantiate(torch, new Vector2(torchXPos * (-1), torchYPos), Quaternion.identity));
        torchYPos -= 4;
        qu.Enqueue(Instantiate(torch, new Vector2(torchXPos, torchYPos), Quaternion.identity));
        qu.Enqueue(Instantiate(torch, new Vector2(torchXPos * (-1), torchYPos), Quaternion.identity));
        torchYPos -= 4;
    }
    

    void ClearTile()
    {
        leftXPos2 = -11;
        // Erases 22 cells, x -11 to 10, covering both walls and the play area on all three layers.
        for (int i = 0; i < 22; i++)
        {
            leftPosition3 = new Vector2(leftXPos2, yPos3);
            Vector3Int pos1 = tilemap1.WorldToCell(leftPosition3);
            Vector3Int pos2 = tilemap2.WorldToCell(leftPosition3);
            tilemap1.SetTile(pos1, null);
            tilemap2.SetTile(pos2, null);
            spike.SetTile(pos2, null);
            leftXPos2++;

        }
        yPos3--;
    }


    void DestroyPlatform()
    {
        // Only the front entry is checked, so later entries wait until it is removed.
        if (qu.Count > 0)
        {
            toDestroyPlatform = qu.Peek();
            // Already destroyed elsewhere
            if(toDestroyPlatform == null)
            {
                // Unity reports destroyed objects as equal to null, so entries already gone are
                // dropped without calling Destroy.
                qu.Dequeue();
                return;
            }

            // Destroys the object once it is 7 or more units above the camera.
            if (toDestroyPlatform.transform.position.y - Camera.transform.position.y >= 7)
            {
                qu.Dequeue();
                Destroy(toDestroyPlatform);
            }

        }
    }

    void LevelSet()
    {
        // Levels below 1 match no branch and keep the previous values.
        if(LevelText.level == 1)
        {
            minTileLength = 4;
            // Level 1: randomGround 1 to 3 gives tile runs two thirds of the time and platforms[0]
            // otherwise. Spikes appear 1 row in 6; snakes and bats are off.
            randomGround = Random.Range(1, 4);
            randomSpikes = Random.Range(1, 7);
            randomSnake = 2;
            randomBat = 2;
        }
        else if(LevelText.level == 2)
        {
            minTileLength = 3;
            // Level 2: randomGround 1 to 4 adds platforms[1]. Spikes appear 1 in 5 and snakes 1 in
            // 3, with no bats.
            randomGround = Random.Range(1, 5);
            randomSpikes = Random.Range(1, 6);
            randomSnake = Random.Range(1, 4);

            randomBat = 2;

        }
        else if(LevelText.level >= 3)
        {
            // Level 3 and up: runs can be as short as 2, spikes 1 in 4, snakes 1 in 2, bats 1 in
            // 6.
            minTileLength = 2;
            randomGround = Random.Range(1, 5);
            randomSpikes = Random.Range(1, 5);
            randomSnake = Random.Range(1, 3);
            randomBat = Random.Range(1, 7);

        }
    }
}
