/*
 * Spawns rows of walls from pooled prefabs while a run is active, and switches to narrower columns
 * and a shorter interval as the score grows. GameStart and GameOver events start and stop the
 * CreateWall coroutine and set the shared WallMove and BGMove run flags. Each row leaves two
 * distinct inner columns for a down or up wall and fills the rest with main walls.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	public WALL wallType = WALL.l; 

	public static GameController Instance;
	
	public WallMove mainWallL;
	public WallMove downWallL;
	public WallMove upWallL;
	public WallMove mainWallM;
	public WallMove downWallM;
	public WallMove upWallM;
	public WallMove mainWallS;
	public WallMove downWallS;
	public WallMove upWallS;
	
	void Awake()
	{
		Instance = this;
		
		// Every pool must exist before CreateWall calls Spawn on it.
		mainWallL.CreatePool();
		downWallL.CreatePool();
		upWallL.CreatePool();
		
		mainWallM.CreatePool();
		downWallM.CreatePool();
		upWallM.CreatePool();
		
		mainWallS.CreatePool();
		downWallS.CreatePool();
		upWallS.CreatePool();
	}
	// Use this for initialization
	void Start () {
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		waitTime = 1.5f;
	}

	private void GameStart()
	{	
		WallMove.run = true;
		BGMove.run = true;
		wallType = WALL.l;
		Time.timeScale = 1f;
		WallMove.Die = false;
		StartCoroutine("CreateWall");
	}
	
	private void GameOver()
	{
		WallMove.run = false;
		BGMove.run = false;
		WallMove.Die = true;
		StopCoroutine ("CreateWall");
	}

	int wall1;
	int wall2;
	int wall1Index;
	int wall2Index;
	float waitTime;
	IEnumerator CreateWall()
	{
		while(true)
		{
			wall1 = Random.Range(0,2);
			wall2 = Random.Range(0,2);
			// Gap columns come only from 1 to 3, so column 0 and every column from 4 up always get
			// a main wall.
			wall1Index = Random.Range(1, 4);
			wall2Index = Random.Range(1, 4);
			// Equal picks are remapped so the gaps always differ: 1 gives (1,2), 2 gives (2,3) and
			// 3 gives (3,1).
			if(wall1Index == wall2Index)
			{
				if(wall1Index == 1)
				{
					wall2Index = 2;
				}
				if(wall1Index > 1  && wall2Index < 3)
				{	
					wall2Index = 3;
				}
				if(wall1Index == 3)
				{
					wall2Index = 1;
				}
			}
			
			// wallType is read after this wait, so a tier change during the wait already applies
			// to this row.
			yield return new WaitForSeconds(waitTime);
			
			if(wallType == WALL.l)
			{
				if(wall1 == 0)
				{
					// Column i sits at x = -352 + 176*i, giving -352, -176, 0, 176 and 352 for the
					// five columns.
					downWallL.Spawn(new Vector3(-352 + 176*wall1Index,700,0));
				}
				else
				{
					upWallL.Spawn(new Vector3(-352 + 176*wall1Index,700,0.1f));
				}
				
				if(wall2 == 0)
				{
					downWallL.Spawn(new Vector3(-352 + 176*wall2Index,700,0));	
				}
				else
				{
					upWallL.Spawn(new Vector3(-352 + 176*wall2Index,700,0.1f));
				}
				// Example with gaps 1 and 3: main walls go to i = 0, 2 and 4, at x -352, 0 and
				// 352.
				for(int i =0 ; i < 5; i++)
				{
					if(i == wall1Index || i == wall2Index)
					{
						continue;
					}
					mainWallL.Spawn(new Vector3(-352 + 176*i, 700,0.1f));
				}
			}
			if(wallType == WALL.m)
			{
				
				if(wall1 == 0)
				{
					// Six columns at x = -365 + 146*i, running from -365 to 365.
					downWallM.Spawn(new Vector3(-365 + 146*wall1Index,700,0));
				}
				else
				{
					upWallM.Spawn(new Vector3(-365 + 146*wall1Index,700,0.1f));
				}
				
				if(wall2 == 0)
				{
					downWallM.Spawn(new Vector3(-365 + 146*wall2Index,700,0));	
				}
				else
				{
					upWallM.Spawn(new Vector3(-365 + 146*wall2Index,700,0.1f));
				}
				for(int i =0 ; i < 6; i++)
				{
					if(i == wall1Index || i == wall2Index)
					{
						continue;
					}
					mainWallM.Spawn(new Vector3(-365 + 146*i, 700,0.1f));
				}
			}
			
			if(wallType == WALL.s)
			{
				if(wall1 == 0)
				{
					// Seven columns at x = -351 + 117*i, running from -351 to 351.
					downWallS.Spawn(new Vector3(-351 + 117*wall1Index,700,0));
				}
				else
				{
					upWallS.Spawn(new Vector3(-351 + 117*wall1Index,700,0.1f));
				}
				
				if(wall2 == 0)
				{
					downWallS.Spawn(new Vector3(-351 + 117*wall2Index,700,0));	
				}
				else
				{
					upWallS.Spawn(new Vector3(-351 + 117*wall2Index,700,0.1f));
				}
				for(int i = 0; i < 7; i++)
				{
					if(i == wall1Index || i == wall2Index)
					{
						continue;
					}
					mainWallS.Spawn(new Vector3(-351 + 117*i, 700,0.1f));
				}	
			}
		}
	}
	

	void Update () {

		// The score grows by 5 per second of running, so the middle tier begins after about 20 s
		// and the narrow tier after about 40 s.
		if(GUIManager.scoreNum < 100 )
		{
			wallType = WALL.l;
			waitTime = 1.5f;
		}
		else if(GUIManager.scoreNum <200)
		{
			waitTime = 1.2f;
			wallType = WALL.m;
		}
		else
		{
			waitTime = 1.2f;
			wallType = WALL.s;
		}

	}
}
