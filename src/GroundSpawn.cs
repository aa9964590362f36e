/*
 * Streams a row of ground pieces to the right by recycling fixed pools of flat, holed and pipe
 * objects instead of instantiating during play. Start creates five of each prefab off screen,
 * places the first flat piece and schedules two Spawn calls; each Spawn puts one piece one sprite
 * width past the previous one, tracked by lastx and groundsize. Begin switches Spawn from
 * flat-only to a scripted then random mix, End switches back, and Restart parks every piece off
 * screen and rebuilds the pools. Pieces leaving play must come back through InsertToPool, keyed by
 * tag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GroundSpawn : MonoBehaviour {

	/// <summary>
	/// Prefabs in fixed slots: 0 flat, 1 holed, 2 pipe; Start instantiates from all three, so all
	/// three must be assigned.
	/// </summary>
	public GameObject[] obj = new GameObject[3];
	/// <summary>
	/// Scripted opening used right after Begin: one flat piece, then a flat piece with a pipe,
	/// before random choices take over.
	/// </summary>
	private int[] arrangements = new int[2]{0,2};
	private Vector3 offScreenPos = new Vector3(-100,-100,10);
	private Vector3 initialPos = new Vector3(1.8F,-3,-9);

	private const int POOLSIZE = 5;
	private int counter;

	/// <summary>
	/// Every piece ever created, kept so Restart can recover pieces that are out on screen; the
	/// matching pool lists hold only the pieces free to hand out.
	/// </summary>
	private GameObject[] allFlatLands;
	private GameObject[] allHoleLands;
	private GameObject[] allPipes;
	List<GameObject> flatlandPool;
	List<GameObject> holelandPool;
	List<GameObject> pipePool;

	private bool gamestarted;

	private float lastx;
	private float groundsize;
	/// <summary>
	/// X positions of hole and pipe pieces placed during the scripted opening, stored as boxed
	/// floats; getLastPositions hands out this same list, not a copy.
	/// </summary>
	private ArrayList existingObjPosX;

	void Awake() {
		existingObjPosX = new ArrayList ();
	}

	void Start () {
		gamestarted = false;
		allFlatLands = new GameObject[POOLSIZE];
		allHoleLands = new GameObject[POOLSIZE];
		allPipes = new GameObject[POOLSIZE];
		flatlandPool = new List<GameObject>();
		holelandPool = new List<GameObject>();
		pipePool = new List<GameObject> ();

		/* Fill objs*/
		for(int i=0;i<POOLSIZE;i++)
		{
				GameObject flatLand = (GameObject) Instantiate(obj[0], offScreenPos, Quaternion.identity);
				flatlandPool.Add(flatLand);
				allFlatLands[i] = flatLand;
		}
		for(int i=0;i<POOLSIZE;i++)
		{
				GameObject holeLand = (GameObject) Instantiate(obj[1], offScreenPos, Quaternion.identity);
				holelandPool.Add(holeLand);
				allHoleLands[i] = holeLand;
		}
		for(int i=0;i<POOLSIZE;i++)
		{
				GameObject pipe = (GameObject) Instantiate(obj[2], offScreenPos, Quaternion.identity);
				pipePool.Add(pipe);
				allPipes[i] = pipe;
		}
		GameObject first = GetPooledObject(0);
		first.transform.position = initialPos;
		// Width is measured once from the first flat sprite, and every later piece is spaced by
		// it, so all three prefabs must share that width.
		groundsize = first.GetComponent<SpriteRenderer>().bounds.size.x;
		lastx = first.transform.position.x;

		// Two more pieces, so three are laid out before play; gamestarted is false here, so both
		// are flat.
		Invoke("Spawn",0);
		Invoke("Spawn",0);
	}

	public void Begin()
	{
		counter = 0;
		gamestarted = true;
	}

	public void End()
	{
		counter = 0;
		gamestarted = false;
	}

	/// <summary>
	/// Restores the same layout as Start without creating objects: everything off screen, pools
	/// refilled from the rosters, one flat piece at initialPos and two flat pieces after it.
	/// groundsize is kept from Start.
	/// </summary>
	private void RepopulatePool(){
		counter = 0;
		gamestarted = false;
		flatlandPool.Clear();
		holelandPool.Clear();
		pipePool.Clear();
		for(int i=0;i<POOLSIZE;i++)
		{
			allFlatLands[i].transform.position = offScreenPos;
			flatlandPool.Add(allFlatLands[i]);
		}
		for(int i=0;i<POOLSIZE;i++)
		{
			allHoleLands[i].transform.position = offScreenPos;
			holelandPool.Add(allHoleLands[i]);
		}
		for(int i=0;i<POOLSIZE;i++)
		{
			allPipes[i].transform.position = offScreenPos;
			pipePool.Add(allPipes[i]);
		}
		GameObject first = GetPooledObject(0);
		first.transform.position = initialPos;
		lastx = first.transform.position.x;

		Invoke("Spawn",0);
		Invoke("Spawn",0);
	}

	public void Restart()
	{
		RepopulatePool ();
	}

	public ArrayList getLastPositions()
	{
		return existingObjPosX;
	}

	/// <summary>
	/// Each piece must be added once; a second add would let GetPooledObject hand the same object
	/// out twice. Objects with any other tag are ignored.
	/// </summary>
	public void InsertToPool(GameObject o)
	{
			if(o.transform.tag == "flatground")
			{
				flatlandPool.Add(o);
			}
			else if(o.transform.tag == "holeground")
			{
				holelandPool.Add(o);
			}
			else if(o.transform.tag == "Pipe")
			{
				pipePool.Add(o);
			}

	}

	/// <summary>
	/// Takes the first free piece from pool 0 flat, 1 holed or 2 pipe, with any other index falling
	/// back to flat. An empty pool makes the index access throw, which is caught, logged and turned
	/// into null; Spawn sets the position of the result at once, so a pool must not be empty when
	/// drawn from.
	/// </summary>
	private GameObject GetPooledObject(int index)
	{
		List<GameObject> chosenPool;

		switch(index)
		{
		case 0: chosenPool = flatlandPool;
			break;
		case 1: chosenPool = holelandPool;
			break;
		case 2: chosenPool = pipePool;
			break;
		default: chosenPool = flatlandPool;
			break;
		}

		try{
			GameObject return_obj =  chosenPool[0];
			chosenPool.Remove(return_obj);

			return return_obj;
		}
		catch(System.ArgumentOutOfRangeException)
		{
			print("failed to get pool object"+index);
		}
		return null;
	}

	/// <summary>
	/// Places the next piece at lastx + groundsize: with lastx 1.8 and a width of 2.5 it goes to x
	/// 4.3, y -3, z -9, and lastx becomes 4.3. Only ground pieces move lastx; a pipe sits above a
	/// flat piece at the same x.
	/// </summary>
	public void Spawn()
	{
		float tempX = lastx + groundsize;
		GameObject returnObj ;

		Vector3 newPos = new Vector3(tempX,-3,-9);
		if(gamestarted == true)
		{
			//deterministic
			if (counter < arrangements.Length)
			{
				if(arrangements[counter] == 0)
				{
					returnObj = GetPooledObject(0);
					returnObj.transform.position = newPos;
					lastx = returnObj.transform.position.x;
				}
				else if(arrangements[counter] == 1)
				{
					returnObj = GetPooledObject(1);
					returnObj.transform.position = newPos;
					lastx = returnObj.transform.position.x;
					existingObjPosX.Add(newPos.x);
				}
				else if(arrangements[counter] == 2)
				{
					// Pipe height follows this spawner's own y plus 6, not the ground's fixed -3.
					Vector3 pipePos = new Vector3(newPos.x,transform.position.y+6F,-9f);
					returnObj = GetPooledObject(0);
					returnObj.transform.position = newPos;
					lastx = returnObj.transform.position.x;

					GameObject pipe = GetPooledObject(2);
					pipe.transform.position = pipePos;
					existingObjPosX.Add(newPos.x);
				}
				else
				{
					returnObj = GetPooledObject(0);
					returnObj.transform.position = newPos;
					lastx = returnObj.transform.position.x;
				}
			}
			//no longer deterministic
			else
			{
				// Integer Random.Range excludes 5, giving 0 to 4: flat 1 in 5, holed 2 in 5, flat
				// with pipe 2 in 5. Pieces placed here are not added to existingObjPosX.
				int newObj = Random.Range (0,5);
				switch(newObj)
				{
				case 0:
					returnObj = GetPooledObject(0);
					returnObj.transform.position = newPos;
					lastx = returnObj.transform.position.x;
					break;
				case 1:
				case 2:
					returnObj = GetPooledObject(1);
					returnObj.transform.position = newPos;
					lastx = returnObj.transform.position.x;
					break;
				case 3:
				case 4:
					Vector3 pipePos = new Vector3(newPos.x,transform.position.y+6F,-9f);
					returnObj = GetPooledObject(0);
					returnObj.transform.position = newPos;
					lastx = returnObj.transform.position.x;

					GameObject pipe = GetPooledObject(2);
					pipe.transform.position = pipePos;

					break;
				default: 
					//do nothing
					break;
				}
			}
			
			// Counts spawns since Begin; once past arrangements.Length it keeps rising and only
			// the random branch is taken.
			counter++;
		}
		else
		{
			returnObj = GetPooledObject(0);
			returnObj.transform.position = newPos;
			lastx = returnObj.transform.position.x;
		}

	}

}
