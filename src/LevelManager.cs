/*
 * Builds the running course as rows of three pooled road pieces and keeps them ahead of the
 * player. Pieces live in a fixed table of ten slots per piece id. PrecacheLevel fills that table
 * for the current level over several frames behind a loading slider, and StartGame then resets
 * state and begins the first row. Each Update finishes the row being built, or starts a new one
 * once the farthest piece is within horizonDist of the player. It also recycles at most one piece
 * the player has passed and rotates rows sideways so the middle piece stays under the player.
 * blockUpdate halts all of this while the table is rebuilt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour 
{
	/// <summary>
	/// Slots per piece id in blocks: id n owns indexes n*10 to n*10+9, so id 12 uses 120..129.
	/// </summary>
	private const int EACH_SECTION__MAX_COPIES = 10;
	/// <summary>
	/// Room for ids 0..999 at ten slots each.
	/// </summary>
	private const int BLOCK_TABLE_SIZE = EACH_SECTION__MAX_COPIES * 1000;
    /// <summary>
    /// Pieces per row; the index arithmetic below assumes each row takes three consecutive entries
    /// of activeBlocks.
    /// </summary>
    private const int SECTION_IN_ROW = 3;
    /// <summary>
    /// Added to the level index to get the id used by PrepareEmptyPlane, so level 2 looks up id
    /// 992.
    /// </summary>
    private const int EMPTY_PLANE_ID = 990;

    public PlayerControl player;
	public GameObject ActiveSectionContainer;
	public GameObject DisableSectionContainer;

    public static PowerUpsBank powerUpsBank;
    public int startSectionIndex;

    /// <summary>
    /// Pieces are kept built up to this distance ahead of the player; the same value sets the fog
    /// end distance.
    /// </summary>
    public float horizonDist = 300.0f;

    /// <summary>
    /// Copies per id built up front by createBlocks; the remaining slots of the ten are filled on
    /// demand by FindFirstDisactivSection.
    /// </summary>
    private int EACH_SECTION_COPIES = 6;   // EACH_SECTION__MAX_COPIES-x

	/// <summary>
	/// Indexed by id*EACH_SECTION__MAX_COPIES + copy; a null entry is an unused slot and an
	/// inactive entry is a copy free for reuse.
	/// </summary>
	private GameObject[] blocks = new GameObject[BLOCK_TABLE_SIZE];	//blocks in prefabs
	private ColorManager colorManager;
	private LevelSection[] levelSections;
	private AntiHackInt totalDistance = new AntiHackInt ();
	private int currentSection;
    /// <summary>
    /// Level whose pieces are in blocks; -1 matches no level, so the first PrecacheLevel always
    /// builds.
    /// </summary>
    private int currentCashedLevel = -1;
    public Slider loadingSlider;
    /// <summary>
    /// While true Update returns at once; set when the pool is rebuilt and cleared at the end of
    /// StartGame.
    /// </summary>
    private bool blockUpdate;
    private float lastPos;

	/// <summary>
	/// Stored rounded up to a whole number, so setting 12.1 reads back as 13.
	/// </summary>
	public float TotalDistance {
		get {
			return totalDistance.p_value;
		}
		
		set {
			totalDistance.p_value = Mathf.CeilToInt (value);
		}
	}
    
	private LevelInfo[] Levels;
	private int currentLVL;
    public int[] tilingInEachLevel;

    /// <summary>
    /// Z of the front edge of the last finished row; the next row's pieces are centred half their
    /// length beyond it.
    /// </summary>
    private float lastBlockRowZPos;
	/// <summary>
	/// Pieces on the course, oldest first, three per row, kept in left-to-right order by
	/// blockReposition.
	/// </summary>
	private List<GameObject> activeBlocks;

	private int rowsToNextLvl;
	private int rowsInFollowingLevel;

	/// <summary>
	/// True while a row is partly built; Update keeps calling GenerateBlocks until its three pieces
	/// are placed.
	/// </summary>
	private bool generating;
	private LevelSection levelSection;
	private int nextBlockID;
	private GameObject block;
	/// <summary>
	/// Runs -1, 0, 1 for the left, middle and right piece of the row being built.
	/// </summary>
	private int counter;
	private Vector3 posToGenerate;

	/// <summary>
	/// Front-edge Z positions recorded by NextLVL, oldest first; isNewLVL compares the player only
	/// with the first.
	/// </summary>
	private List<float> nextLVLZpositions;

	void Awake()
	{
        SetQuality();
        powerUpsBank = FindObjectOfType<PowerUpsBank>();
        nextLVLZpositions = new List<float>();
		Levels = GetComponentsInChildren<LevelInfo> ();
        
		activeBlocks = new List<GameObject> ();
		lastBlockRowZPos = 0.0f;
		currentLVL = 0;
    }

    void Start()
    {
        colorManager = GetComponent<ColorManager>();
        RenderSettings.fogEndDistance = horizonDist;
    }

    void SetQuality()
    {
    }
    /// <summary>
    /// Starts at once when the current level is already pooled; otherwise it empties the pool, and
    /// createBlocks rebuilds it and starts the game when it finishes.
    /// </summary>
    public void PrecacheLevel(GameManager gameManager)
    {
        if (currentLVL != currentCashedLevel)
        {
            // Keeps Update away from activeBlocks while clearBlocks empties it and the pool is
            // refilled.
            blockUpdate = true;
            loadingSlider.value = 0.0f;
            clearBlocks();
            StartCoroutine(createBlocks(gameManager));
            gameManager.ShowLoadingScreen();
            currentCashedLevel = currentLVL;
        }
        else
        {
            gameManager.StartGame(true);
        }
        
    }

    IEnumerator createBlocks(GameManager gameManager)
    {
        float t = 0.0f;

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Levels[currentLVL].prefabsUsedInLevel.Length; i++)
        {
            //BLOCK ARRAY INIT
            int sectionID = Levels[currentLVL].prefabsUsedInLevel[i].GetComponent<BlockDetails>().id;
            // First slot of this id; only the first EACH_SECTION_COPIES slots are filled, and
            // entries that already exist are kept.
            int j = EACH_SECTION__MAX_COPIES * sectionID;

            for (; j < (EACH_SECTION__MAX_COPIES * sectionID + EACH_SECTION_COPIES); j++)
            {
                if (blocks[j] == null)
                {
                    blocks[j] = Instantiate(Levels[currentLVL].prefabsUsedInLevel[i]) as GameObject;
                    blocks[j].SetActive(false);
                    blocks[j].transform.SetParent(DisableSectionContainer.transform);
                }
            }
            // Fraction of prefabs handled before this one; with four prefabs it is 0, 0.25, 0.5,
            // 0.75.
            float per = (float)i / Levels[currentLVL].prefabsUsedInLevel.Length;
            loadingSlider.value = per;
            t += Time.deltaTime;
            yield return 0;
            // Waits until the summed frame time reaches that fraction, so four prefabs take at
            // least about 0.75 s after the half-second pause, however fast instantiation is.
            while( t < per)
            {
                t += Time.deltaTime;
                yield return 0;
            }
        }
        loadingSlider.value = 1.0f;
        yield return 0;
        gameManager.StartGame(false);
    }

    void clearBlocks()
    {
        // Reset runs first so that active pieces go back to the disabled container before every
        // pool entry is destroyed.
        Reset();
        
        for (int i = 0; i < blocks.Length; i++ )
        {
            if(blocks[i] != null)
            {
                Destroy(blocks[i]);
                blocks[i] = null;
            }
        }
    }

    void destroyAllBlocks()
    {
        
        for (int i = 0; i < blocks.Length; i++)
        {
            if (blocks[i] != null)
            {
                Destroy(blocks[i]);
                blocks[i] = null;
            }
        }
    }

    public void Reset()
    {
        lastBlockRowZPos = 0.0f;
        currentSection = 0;

        // reset total distance
        TotalDistance = 0.0f;

        // deactive and reset values of all levels
        resetLevels();

        // Runs after resetLevels, which leaves levelSections holding the last level's sections, so
        // the current level's sections are read again afterwards.
        deactiveteActiveBlocks();

        // reset section from first section
        SetCurrentSectionIndex(startSectionIndex);

        // get level's sections info
        levelSections = Levels[currentLVL].GetComponentsInChildren<LevelSection>();
    }

    void resetLevels()
    {
        for (int i = 0; i < Levels.Length; i++)
        {
            resetLevel(Levels[i]);
        }
    }

    /// <summary>
    /// Overwrites the levelSections field as it goes, so callers must read the current level's
    /// sections again afterwards.
    /// </summary>
    void resetLevel(LevelInfo level)
    {
        // search for level's sections
        levelSections = level.GetComponentsInChildren<LevelSection>();

        // Reset level's sections
        if (levelSections != null)
        {
            for (int i = 0; i < levelSections.Length; i++)
            {
                levelSections[i].Reset();
            }
        }


    }

    /// <summary>
    /// Stays on the last level when there is no next one. It restarts the level's sections and
    /// records the front edge of the newest piece as the new level's start, so at least one piece
    /// must be active.
    /// </summary>
    public void NextLVL()
    {
        
        currentLVL++;
        // if given to large index
        if (currentLVL > (Levels.Length - 1))
            currentLVL--;

        // get level's sections info
        levelSections = Levels[currentLVL].GetComponentsInChildren<LevelSection>();
        SetCurrentSectionIndex(startSectionIndex);
        // Add new level
        nextLVLZpositions.Add(activeBlocks[activeBlocks.Count - 1].transform.position.z 
            + (activeBlocks[activeBlocks.Count - 1].GetComponent<BlockDetails>().GetLength()/2.0f)
            );

    }

    /// <summary>
    /// Does no bounds check, so Levels[index] must exist.
    /// </summary>
    public void ChooseLevel(int index )
    {
        currentLVL = index;
        // get level's sections info
        levelSections = Levels[currentLVL].GetComponentsInChildren<LevelSection>();
        SetCurrentSectionIndex(startSectionIndex);
    }

    void repeatCurrentLevel()
	{
		
		SetCurrentSectionIndex(startSectionIndex);

	}

    /// <summary>
    /// Sets the row countdown to one more than the section count and places only the first piece;
    /// generating stays true, so Update completes the row.
    /// </summary>
    public void StartGame()
    {
        Reset();
        
        rowsToNextLvl = levelSections.Length + 1;
        colorManager.changeSkyboxColor(Levels[currentLVL].skyboxColor);

        SetCurrentSectionIndex(startSectionIndex);
        GenerateBlocks();
        blockUpdate = false;
    }

    /// <summary>
    /// A null slot gets a fresh instance of this level's prefab with that id; otherwise the first
    /// inactive copy is returned, and null comes back when all ten slots are in use.
    /// </summary>
    GameObject FindFirstDisactivSection(int id)
    {
        for (int i = id * EACH_SECTION__MAX_COPIES; i < (id+1) * EACH_SECTION__MAX_COPIES; i++)
        {
            if (blocks[i] == null)
            {
                GameObject gm = null;
                foreach (GameObject block in Levels[currentLVL].prefabsUsedInLevel)
                {
                    if (block.GetComponent<BlockDetails>().id == id)
                    {
                        gm = block;
                        break;
                    }
                }

                if(gm == null)
                {
                    Debug.LogError("No prefab with id !" + id);
                }
                blocks[i] = Instantiate(gm) as GameObject;
                blocks[i].SetActive(false);
                blocks[i].transform.SetParent(DisableSectionContainer.transform);
                return blocks[i];
            }
            if (!blocks[i].activeInHierarchy)
            {
                return blocks[i];
            }
        }
        return null;
    }
   
    /// <summary>
    /// With width 10 and player X 3 the pieces go at X -7, 3 and 13. With the last row edge at Z 40
    /// and length 20 the centre is Z 50; the section gives the final position.
    /// </summary>
    GameObject setBlockPosition(int loopIterator)
    {
        float newX = posToGenerate.x + loopIterator * levelSection.GetBlockWidth();
        float newZ = lastBlockRowZPos + levelSection.GetBlockLength() / 2.0f;

        block.transform.position = levelSection.GetNextBlockPosition(newX, newZ);

        return block;
    }

	/// <summary>
	/// Places one piece per call. Over three calls counter goes -1, 0, 1, and only the third call
	/// marks the row finished and moves the row base.
	/// </summary>
	void GenerateBlocks()
	{
		if (!generating)
		{
            startGeneratingNewRow();
		}
		
		generateBlock();
		
        counter++;
        if (counter > 1)
            generating = false;

		if (!generating)
		{
			// The front edge of the piece just placed becomes the base for the next row.
			lastBlockRowZPos = activeBlocks[activeBlocks.Count-1].transform.position.z
				         + activeBlocks[activeBlocks.Count-1].GetComponent<BlockDetails>().GetLength()/2.0f;
			
            rowsToNextLvl--;

			checkSectionStataus(levelSection);
			
		}
	}

	/// <summary>
	/// All three pieces of a row share the section and piece id fixed here; tiling is set from the
	/// previous row's middle X and the player's X.
	/// </summary>
	void startGeneratingNewRow()
	{
		levelSection = levelSections[currentSection];
	
		levelSection.StartNewBlockRow(1.0f);

        float x = 0.0f;

        if(activeBlocks.Count > 1)
        {
            // When the rows are full, index Count-2 is the middle piece of the last row.
            x = activeBlocks[activeBlocks.Count - 2].transform.position.x;
        }
        else
        {
            x = 0.0f;
        }

		levelSection.SetTiling(tilingInEachLevel[currentLVL], x,  player.transform.position.x);
		
	    nextBlockID = levelSection.GetBlockID();

		counter = -1;
		// Copied once so that all three pieces line up on the player's position at the start of
		// the row.
		posToGenerate = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z);
		
		generating = true;
	}


	void generateBlock()
	{
		//Get first not activ in level section structure
		block = FindFirstDisactivSection (nextBlockID);
        
		// Nothing is placed when all ten copies of the id are in use.
		if (block != null)
		{
			block = setBlockPosition(counter);
		    
			activateSection(block);
            
            if (levelSection.PowerUpSpawner != null)
            {
                levelSection.PowerUpSpawner.SpawnPowerUp(block, powerUpsBank);
            }
        }
	}

	void activateSection(GameObject sectionToActivate)
	{
		sectionToActivate.SetActive(true);
		sectionToActivate.transform.SetParent(ActiveSectionContainer.transform);

		activeBlocks.Add(sectionToActivate);
	}

    /// <summary>
    /// Inserts at a given index so that swapped-in or extra pieces keep the three-per-row grouping.
    /// </summary>
    void activateSection(GameObject sectionToActivate, int index)
    {
        sectionToActivate.SetActive(true);
        sectionToActivate.transform.SetParent(ActiveSectionContainer.transform);

        activeBlocks.Insert(index,sectionToActivate);
    }

    /// <summary>
    /// On completion the next section is chosen, or the start section after the last one, and the
    /// finished section is reset for reuse.
    /// </summary>
    void checkSectionStataus(LevelSection levelSection)
	{
		if (levelSection.IsCompleted ()) 
		{
            if (isLevelComplete())
            {
				repeatCurrentLevel();
                SetCurrentSectionIndex(startSectionIndex);
            }
			else 
			{
				SetCurrentSectionIndex(currentSection + 1); 
			}
			
			levelSection.Reset();
		}
	}

	bool isLevelComplete()
	{
		return (currentSection == (levelSections.Length-1));
	}

	/// <summary>
	/// Indexes at or beyond the section count are ignored and the current section stays.
	/// </summary>
	void SetCurrentSectionIndex(int idx)
	{
		if (idx < levelSections.Length) 
		{
			currentSection = idx;
		}
	}

    /// <summary>
    /// Prints one piece name per row, stepping back three entries from the newest; index 0 is never
    /// printed.
    /// </summary>
    void DEBUG()
    {
        if (GameManager.DEBUG_MODE)
        {
            Text txt = MyDebug.GetLevelSectionNamesHandler();
            txt.text = string.Empty;

            if (activeBlocks != null)
            {
                for (int i = activeBlocks.Count - 1; i > 0; i -= SECTION_IN_ROW)
                {
                    txt.text += activeBlocks[i].name + "\n";

                }
            }
        }
        
    }

    /// <summary>
    /// Each frame runs sideways repositioning, then building, then recycling, then the level-change
    /// check.
    /// </summary>
    void Update()
	{
        if (blockUpdate)
            return;
        
        DEBUG();

        checkActiveBlockPosition();
        
        if (activeBlocks.Count > 0)
        {
            // if we have been moving forward, generate new sections and check general level completion status
            if ((activeBlocks[activeBlocks.Count - 1].transform.position.z + activeBlocks[activeBlocks.Count - 1].GetComponent<BlockDetails>().GetLength() / 2.0f) < (horizonDist + player.transform.position.z) || generating)
            {
                GenerateBlocks();
            }
            // Recycles at most one piece per frame.
            tryDeleteSections();
        }

        if (isNewLVL())
        {
            changeSkyboxColor();
            levelMessage();
        }

	}

    void checkActiveBlockPosition()
    {
        // Checks only full rows; with 9 pieces, Count/3 gives rows 0, 1 and 2.
        for(int i=0; i< activeBlocks.Count/ SECTION_IN_ROW;i++)
        {
            int direction = setDirectionForReposition(i);
            if (direction != 0)
            {
                blockReposition(direction, i);
            }
        }
    }

    /// <summary>
    /// Compares the player's X with the middle piece of the row: more than half a width to the
    /// right returns 1, to the left returns -1. Rows are left alone while one is being built or the
    /// count is not a multiple of three, and the width is cut to an int before halving, so 7 gives
    /// 3.
    /// </summary>
    int setDirectionForReposition(int whichRow)
    {
        if (((activeBlocks.Count % SECTION_IN_ROW) == 0) && (activeBlocks.Count >= SECTION_IN_ROW) && !generating)
        {
            GameObject go = activeBlocks[SECTION_IN_ROW * whichRow + 1];
            
            if (player.transform.position.x > (go.transform.position.x + ((int)go.GetComponent<BlockDetails>().GetWidth() / 2)))
            {
                return 1;
            }
            else if (player.transform.position.x < (go.transform.position.x - ((int)go.GetComponent<BlockDetails>().GetWidth() / 2)))
            {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Moves the outer piece on the far side to the near side. For direction 1 the list order
    /// rotates left; with width 10, pieces at -10, 0, 10 and the player at 6 become 0, 10, 20, with
    /// the new middle at 10.
    /// </summary>
    void blockReposition(int direction, int whichRow)
    {
        if (direction == 0)
            return;

        GameObject gmTemp;
        int rowNo = whichRow * SECTION_IN_ROW;
        int lastElements = rowNo + 2;
        if (direction == 1)
        {
            gmTemp = activeBlocks[rowNo];

            for (int i = rowNo; i < lastElements; i++)
            {
                activeBlocks[i] = activeBlocks[i + 1];
            }
            activeBlocks[lastElements] = gmTemp;
        }
        else
        {
            gmTemp = activeBlocks[lastElements];
            for (int i = lastElements; i > rowNo; i--)
            {
                activeBlocks[i] = activeBlocks[i - 1];
            }
            activeBlocks[rowNo] = gmTemp;
        }

        // Three widths, so the moved piece lands one width beyond the other end of its row.
        Vector3 vec = new Vector3(direction * SECTION_IN_ROW * gmTemp.GetComponent<BlockDetails>().GetWidth(), 0, 0);
        float val = gmTemp.transform.position.x + vec.x;

        gmTemp.transform.position = new Vector3(val, gmTemp.transform.position.y, gmTemp.transform.position.z);

    }

    void moveObjectsInActiveBlockList(int from, int to, GameObject addAtEnd)
    {
        int direction = 0;
        if (from > to)
            direction = -1;
        else
            direction = 1;
        
        for (int i = from; i < to; i+=direction)
        {
            activeBlocks[i] = activeBlocks[i + direction];
            
        }
        activeBlocks[to+direction] = addAtEnd;
    }

	void tryDeleteSections()
    {
		// Recycles the oldest piece once the player passes its front edge.
		if(player.transform.position.z > (activeBlocks[0].transform.position.z + activeBlocks[0].GetComponent<BlockDetails>().GetLength()/2.0f) )
		{
            resetAndDeactivateSection(activeBlocks[0]);
		}
	}

    /// <summary>
    /// Clears power-ups and obstacles before the piece is hidden and removed from activeBlocks.
    /// </summary>
    void resetAndDeactivateSection(GameObject block)
    {
        PowerupSpawner.Reset(block, powerUpsBank);
        deactivateObstaclesInSection(block);
        deactivingSection(block);
    }

    void deactivateObstaclesInSection(GameObject deletingSection)
	{
		ObstacleManager om = deletingSection.GetComponentInChildren<ObstacleManager> ();
		if (om != null)
			om.DisableAllObstacle ();
        
	}

	void deactivingSection(GameObject sectionToDeactiving)
	{
		sectionToDeactiving.SetActive (false);
		sectionToDeactiving.transform.SetParent (DisableSectionContainer.transform);
		activeBlocks.Remove(sectionToDeactiving);
	}

    /// <summary>
    /// Works by index and clears the list only at the end, instead of removing entries inside the
    /// loop.
    /// </summary>
    void deactiveteActiveBlocks()
    {
        for (int i = 0; i < activeBlocks.Count; i++)
        {
            PowerupSpawner.Reset(activeBlocks[i], powerUpsBank);

            activeBlocks[i].transform.SetParent(DisableSectionContainer.transform);
            deactivateObstaclesInSection(activeBlocks[i]);
            activeBlocks[i].SetActive(false);
        }
        activeBlocks.Clear();
    }
    
    /// <summary>
    /// True while the player is past the first recorded level start.
    /// </summary>
    bool isNewLVL()
    {
        if (nextLVLZpositions.Count > 0)
        {
            if (player.transform.position.z > nextLVLZpositions[0])
            {
                return true;
            }
        }
        return false;
    }

    void levelMessage()
    {
        GameManager.ShowInfo("LEVEL " + currentLVL.ToString(), 2.0f, 0.3f);
        nextLVLZpositions.RemoveAt(0);
    }

    void changeSkyboxColor()
    {
        colorManager.changeSkyboxColor(Levels[currentLVL].skyboxColor);
    }



    /// <summary>
    /// Z offset from the back edge of the oldest piece to the player, plus 1000; with the back edge
    /// at 200 and the player at 250 it returns 1050.
    /// </summary>
    public Vector3 GetDistanceToMovePlayerBack()
    {
        float firstBlockLongitude = activeBlocks[0].transform.position.z - (activeBlocks[0].GetComponent<BlockDetails>().GetLength() / 2.0f);
        float playerPos = player.transform.position.z - firstBlockLongitude +1000.0f;

        return new Vector3(0,0,playerPos);
    }

    // for resurrection purpose
    public void PrepareLevelToGameContinue()
    {
        // Swaps each active piece for a free copy of the same id at the same spot. The copy is
        // inserted at i, pushing the old piece to i+1, then the old piece is recycled and removed,
        // so length and order are kept. Power-ups come from the current section's spawner.
        List<GameObject> toDeactive = new List<GameObject>();
        
        for (int i = 0; i < activeBlocks.Count; i ++ )
        {
            BlockDetails blockD = activeBlocks[i].GetComponent<BlockDetails>();
            GameObject block = FindFirstDisactivSection(blockD.id);
            if (block != null)
            {
                block.transform.position = activeBlocks[i].transform.position;
                
                activateSection(block, i);

                resetAndDeactivateSection(blockD.gameObject);
                
                if (levelSection.PowerUpSpawner != null)
                {
                    levelSection.PowerUpSpawner.SpawnPowerUp(block, powerUpsBank);
                }
            }
        }

    }

    // for resurrection purpose
    public void PrepareEmptyPlane()
    {
        // Puts three plane pieces around the player's X, just behind the oldest piece, and inserts
        // them at indexes 0 to 2 as the new first row; blockD is read before the inserts shift the
        // list.
        BlockDetails blockD = activeBlocks[0].GetComponent<BlockDetails>();
        
        int emptyPlanesNo = 1;

        for (int i = (-emptyPlanesNo); i <= emptyPlanesNo; i++)
        {
            GameObject block = FindFirstDisactivSection(EMPTY_PLANE_ID + currentLVL);
            // With plane length 10 and the oldest piece spanning Z 200 to 220, the plane centre is
            // at Z 195.
            Vector3 vec = new Vector3(player.transform.position.x + i * block.GetComponent<BlockDetails>().GetWidth(), 0,
                blockD.transform.position.z - blockD.GetLength() / 2.0f - block.GetComponent<BlockDetails>().GetLength() / 2.0f);

            block.transform.position = vec;
            activateSection(block, i + emptyPlanesNo);
        }
        
    }


}
