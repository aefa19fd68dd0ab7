using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//spawns random cars and traffic barriers

public class SpawnObstacles : MonoBehaviour
{

	public float spawnInterval = 3f;
	public int minX = 1, maxX = 4; //x axis constants to spawn randomly at road
	public float spawnDistance = 10f;	//distance to player from where obstacles are to be spawned
	public GameObject booster; //booster object
	public GameObject key; //key object
	public GameObject[] Coins; //Array of Coin game objects
	public GameObject[] Obstacles;	//array of barriers objects
	public GameObject highJump;   //high jump booster object (Not used now)

	private float timeElapsed;
	public GameObject player;			//player object
	GameObject Temp;
	GameObject Temp1;
	GameObject Temp2;

	private GameObject temp4;
	private GameObject temp5;
	private bool started;	//set once Start has laid the opening coin rows

	void update()
	{
		

	}

	// Use this for initialization
	void Start () {

		// Start lays the opening coin rows around the player's current z, so player must already
		// be set in the Inspector here; the tag lookup below runs only after these rows.
		float playerPosition = player.transform.position.z;

		// One coin prefab is used for every row in this pass. Coins must hold at least one prefab
		// or the index below throws.
		int randomCoin = UnityEngine.Random.Range(0, Coins.Length); //get random coin to instantiate

		//coin spawn position variables
		float randomLane = UnityEngine.Random.Range(0, 3);   //choosing random lane from road

		// Each row is 5 coins spaced 10 apart, starting 10 ahead: with player z 0 and prefab z 0
		// the coins sit at 10, 20, 30, 40, 50.
		float coinPath = 0;
		for (int a = 0; a < 5; a++)   //loop to spawn row of 5 coins
		{

			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath += 10f;

			// 0.86, -2.68 and 4.46 are the coin lane x values; y is lifted 0.5 above the prefab's
			// own height.
			Temp.transform.position = new Vector3(0.86f, pos.y + 0.5f, pos.z + playerPosition + coinPath);
		
		}

		float coinPath1 = 0;
		for (int b = 0; b < 5; b++)   //loop to spawn row of 5 coins on another lane.
		{
			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath1 += 10f;

			Temp.transform.position = new Vector3(-2.68f, pos.y + 0.5f, pos.z + playerPosition + coinPath1);

		}

		float coinPath2 = 0;
		for (int c = 0; c < 5; c++)		//loop to spawn row of 5 coins on another lane.
		{
			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath2 += 10f;

			Temp.transform.position = new Vector3(4.46f, pos.y + 0.5f, pos.z + playerPosition + coinPath2);

		}

		//spawn more coins so that user has more chances with keys
		float coinPath4 = 0;
		for (int c = 0; c < 5; c++)		//loop to spawn row of 5 coins
		{
			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath4 += 10f;

			// The +100 offset moves this left-lane row to 110..150, after a 60-unit gap behind the
			// first left row.
			Temp.transform.position = new Vector3(-2.68f, pos.y + 0.5f, pos.z + playerPosition + 100f + coinPath4);

		}

		float coinPath5 = 0;
		for (int c = 0; c < 5; c++)
		{
			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath5 += 10f;

			// The +50 offset gives 60..100, so together with the first 4.46 row this lane has
			// coins from 10 to 100 without a gap.
			Temp.transform.position = new Vector3(4.46f, pos.y + 0.5f, pos.z + playerPosition + 50f + coinPath5);

		}


		float coinPath6 = 0;
		for (int c = 0; c < 5; c++)
		{
			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath6 += 10f;

			// The +150 offset gives 160..200 in the same lane.
			Temp.transform.position = new Vector3(4.46f, pos.y + 0.5f, pos.z + 150f + playerPosition + coinPath6);

		}


		// The key loop is started once, here; it runs until the component's coroutines are
		// stopped.
		StartCoroutine(generateKey());

	

		// Later calls to generateKey and ObstacleSpawner use this tagged object as the player.
		player = GameObject.FindGameObjectWithTag("Player");
		started = true;
       
    }

	IEnumerator generateKey()		//generating key for the player
    {

		while(true){
			// A key is considered every 5 s. Range(0, 3) yields 0, 1 or 2, so about one check in
			// three spawns a key, which is roughly one key per 15 s on average.
			yield return new WaitForSeconds (5f);		//generate key after 5 seconds and only if random key has 0 value so that chances of getting a key are less!
			int keyProbability = UnityEngine.Random.Range(0, 3);
            
            if(keyProbability == 0){

				// z is read at spawn time so the key lands spawnDistance ahead of where the runner
				// is now, not where it started.
				float playerPosition1 = player.transform.position.z;
				temp4 = Instantiate(key);
				Vector3 pos2 = temp4.transform.position;

				// The int result is stored as a float. 0, 1 and 2 are exact in float, so the ==
				// tests below always match one branch. Keys use the obstacle lane x values -2.41,
				// 0.8 and 3.81, not the coin ones.
				float selectObstaclesLane = UnityEngine.Random.Range(0, 3);
				if (selectObstaclesLane == 0f)
				{
					temp4.transform.position = new Vector3(-2.41f, pos2.y, pos2.z + playerPosition1 + spawnDistance);

				}


				else if (selectObstaclesLane == 1f)
				{
					temp4.transform.position = new Vector3(0.8f, pos2.y, pos2.z + playerPosition1 + spawnDistance);

				}

				else if (selectObstaclesLane == 2f)
				{
					temp4.transform.position = new Vector3(3.81f, pos2.y, pos2.z + playerPosition1 + spawnDistance);

				}
			}
		}
    }


	/// <summary>
	/// Spawns a key at the given position, then moves it to a random lane 10 units further along z.
	/// The given y is kept.
	/// </summary>
	public void GenerateNewKey(Vector3 position)
    {

		GameObject key_ = Instantiate(key, position, Quaternion.identity);

		float selectObstaclesLane = UnityEngine.Random.Range(0, 3);
		if (selectObstaclesLane == 0f)
		{
			key_.transform.position = new Vector3(-2.41f, key_.transform.position.y, key_.transform.position.z + 10f);

		}


		else if (selectObstaclesLane == 1f)
		{
			key_.transform.position = new Vector3(0.8f, key_.transform.position.y, key_.transform.position.z + 10f);

		}

		else if (selectObstaclesLane == 2f)
		{
			key_.transform.position = new Vector3(3.8f, key_.transform.position.y, key_.transform.position.z + 10f);

		}
    }

	/// <summary>
	/// OnEnable runs on every activation, including the first one before Start. On that first one it
	/// only finds the player, as Start lays the opening rows; each later one lays the same six coin
	/// rows as Start around the current player z.
	/// </summary>
	private void OnEnable()		//generate coins and obstacles from begining after OnEnable is completed.
	{
		// OnEnable runs before Start, so the player is found by tag here. An object tagged
		// "Player" must exist or the next line throws.
		player = GameObject.FindGameObjectWithTag("Player");
		if (!started)
			return;
		float playerPosition = player.transform.position.z;

		int randomCoin = UnityEngine.Random.Range(0, Coins.Length);

		float randomLane = UnityEngine.Random.Range(0, 3);   //choosing random lane

		float coinPath = 0;
		for (int a = 0; a < 5; a++)
		{

			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath += 10f;

			Temp.transform.position = new Vector3(0.86f, pos.y + 0.5f, pos.z + playerPosition + coinPath);

		}

		float coinPath1 = 0;
		for (int b = 0; b < 5; b++)
		{
			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath1 += 10f;

			Temp.transform.position = new Vector3(-2.68f, pos.y + 0.5f, pos.z + playerPosition + coinPath1);

		}

		float coinPath2 = 0;
		for (int c = 0; c < 5; c++)
		{
			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath2 += 10f;

			Temp.transform.position = new Vector3(4.46f, pos.y + 0.5f, pos.z + playerPosition + coinPath2);

		}


		float coinPath4 = 0;
		for (int c = 0; c < 5; c++)
		{
			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath4 += 10f;

			Temp.transform.position = new Vector3(-2.68f, pos.y + 0.5f, pos.z + playerPosition + 100f + coinPath4);

		}

		float coinPath5 = 0;
		for (int c = 0; c < 5; c++)
		{
			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath5 += 10f;

			Temp.transform.position = new Vector3(4.46f, pos.y + 0.5f, pos.z + playerPosition + 50f + coinPath5);

		}

		float coinPath6 = 0;
		for (int c = 0; c < 5; c++)
		{
			Temp = Instantiate(Coins[randomCoin]);
			Vector3 pos = Temp.transform.position;
			coinPath6 += 10f;

			Temp.transform.position = new Vector3(4.46f, pos.y + 0.5f, pos.z + 150f + playerPosition + coinPath6);

		}


	}
	/// <summary>
	/// This method has no timer of its own and spawns only when called, and only when more than
	/// spawnInterval seconds have passed since its last spawn (or since the start, for the first).
	/// timeElapsed holds the time of that last spawn.
	/// </summary>
	public void ObstacleSpawner()		//instantiate new obstacles after interval time
	{

        
		float playerPosition = player.transform.position.z;

		if(Time.time - timeElapsed > spawnInterval)
		{
			timeElapsed = Time.time;

            // Range(1, 4) yields 1, 2 or 3. Values 1 and 2 both place obstacles and 3 places
            // coins, so obstacles come up two times in three.
            float spawnKind = UnityEngine.Random.Range(1, 4); //choosing whether to instantiate car, barrier or coin
			if (spawnKind == 1)
			{
                

				int selectObstacle = UnityEngine.Random.Range(0, Obstacles.Length);
				int selectObstacle1 = UnityEngine.Random.Range(0, Obstacles.Length);

				Temp = Instantiate(Obstacles[selectObstacle]);
				Temp1 = Instantiate(Obstacles[selectObstacle1]);

				Vector3 pos = Temp.transform.position;
				Vector3 pos1 = Temp1.transform.position;

               
				// Lane values 0-2 place one obstacle. Values 3-5 place two, on left+middle,
				// middle+right or left+right, so one of the three lanes is always left open.
				float selectObstaclesLane = UnityEngine.Random.Range(0, 6);
				if (selectObstaclesLane == 0f)
				{
					Temp.transform.position = new Vector3(-2.41f, pos.y, pos.z + playerPosition + spawnDistance);

				}
				else if (selectObstaclesLane == 1f)
				{
					Temp.transform.position = new Vector3(0.8f, pos.y, pos.z + playerPosition + spawnDistance);
					
				}

				else if (selectObstaclesLane == 2f)
				{
					Temp.transform.position = new Vector3(3.81f, pos.y, pos.z + playerPosition + spawnDistance);
				}

				else if (selectObstaclesLane == 3f)
				{
					Temp.transform.position = new Vector3(-2.41f, pos.y, pos.z + playerPosition + spawnDistance);
					Temp1.transform.position = new Vector3(0.8f, pos1.y, pos1.z + playerPosition + spawnDistance);
				}

				else if (selectObstaclesLane == 4f)
				{
					Temp.transform.position = new Vector3(0.8f, pos.y, pos.z + playerPosition + spawnDistance);
					Temp1.transform.position = new Vector3(3.81f, pos1.y, pos1.z + playerPosition + spawnDistance);
				}
				else if (selectObstaclesLane == 5f)
				{
					Temp.transform.position = new Vector3(-2.41f, pos.y, pos.z + playerPosition + spawnDistance);
					Temp1.transform.position = new Vector3(3.81f, pos1.y, pos1.z + playerPosition + spawnDistance);
				}

				if (selectObstaclesLane < 3f)
					Destroy(Temp1);	//one obstacle only: the second copy is not placed


            }

            else if (spawnKind == 2)
            {
                
                int selectObstacle = UnityEngine.Random.Range(0, Obstacles.Length);
				int selectObstacle1 = UnityEngine.Random.Range(0, Obstacles.Length);

				Temp = Instantiate(Obstacles[selectObstacle]);
				Temp1 = Instantiate(Obstacles[selectObstacle1]);

				Vector3 pos = Temp.transform.position;
				Vector3 pos1 = Temp1.transform.position;

                
				// Same lane table as the branch above.
				float selectObstaclesLane = UnityEngine.Random.Range(0, 6);
				if (selectObstaclesLane == 0f)
				{
					Temp.transform.position = new Vector3(-2.41f, pos.y, pos.z + playerPosition + spawnDistance);

				}
				else if (selectObstaclesLane == 1f)
				{
					Temp.transform.position = new Vector3(0.8f, pos.y, pos.z + playerPosition + spawnDistance);

				}

				else if (selectObstaclesLane == 2f)
				{
					Temp.transform.position = new Vector3(3.81f, pos.y, pos.z + playerPosition + spawnDistance);
				}

				else if (selectObstaclesLane == 3f)
				{
					Temp.transform.position = new Vector3(-2.41f, pos.y, pos.z + playerPosition + spawnDistance);
					Temp1.transform.position = new Vector3(0.8f, pos1.y, pos1.z + playerPosition + spawnDistance);
				}

				else if (selectObstaclesLane == 4f)
				{
					Temp.transform.position = new Vector3(0.8f, pos.y, pos.z + playerPosition + spawnDistance);
					Temp1.transform.position = new Vector3(3.81f, pos1.y, pos1.z + playerPosition + spawnDistance);
				}
				else if (selectObstaclesLane == 5f)
				{
					Temp.transform.position = new Vector3(-2.41f, pos.y, pos.z + playerPosition + spawnDistance);
					Temp1.transform.position = new Vector3(3.81f, pos1.y, pos1.z + playerPosition + spawnDistance);
				}

				if (selectObstaclesLane < 3f)
					Destroy(Temp1);	//one obstacle only: the second copy is not placed

            }

            else if(spawnKind == 3)
            {
                //generate random coin from coins array
                int randomCoin = UnityEngine.Random.Range(0, Coins.Length);

                
                // The coin row starts spawnDistance ahead. With spawnDistance 10 and player z 0,
                // the coins sit at 20..60.
                float randomLane = UnityEngine.Random.Range(0, 3);      //choose road lane to generate coins
                
				if (randomLane == 0f)
				{

					float coinPath = 0;
					for (int a = 0; a < 5; a++)
					{

						Temp = Instantiate(Coins[randomCoin]);
						Vector3 pos = Temp.transform.position;
						coinPath += 10f;

						Temp.transform.position = new Vector3(0.86f, pos.y + 0.5f, pos.z + playerPosition + spawnDistance + coinPath);

					}

				}

				else if (randomLane == 1f)
				{
					float coinPath = 0;
					for (int a = 0; a < 5; a++)
					{

						Temp = Instantiate(Coins[randomCoin]);
						Vector3 pos = Temp.transform.position;
						coinPath += 10f;

						Temp.transform.position = new Vector3(-2.68f, pos.y + 0.5f, pos.z + playerPosition + spawnDistance + coinPath);

					}
				}

				else if (randomLane == 2f)
				{
					float coinPath = 0;
					for (int a = 0; a < 5; a++)
					{

						Temp = Instantiate(Coins[randomCoin]);
						Vector3 pos = Temp.transform.position;
						coinPath += 10f;

						Temp.transform.position = new Vector3(4.46f, pos.y + 0.5f, pos.z + playerPosition + spawnDistance + coinPath);

					}
				}

            }

		}

	}


}
