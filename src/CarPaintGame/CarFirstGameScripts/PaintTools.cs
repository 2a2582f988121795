/*
 * Handles contact between the spray bottle, the Buffer tool and the Polish tool and the car
 * surface, choosing behavior from this GameObject's name and the manager's current stage. pCount
 * counts finished targets: 26 patches for spray and buffer, 8 shine points for polish. Reaching
 * the count advances the stage, moves the arrow, and releases stars at sampled touch positions
 * through the manager. Each patch finished by spraying is also added to the Buffer and Polish
 * tools' pObj lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaintTools : MonoBehaviour
{
	/// <summary>
	/// Count of finished targets in the current stage, reset when the stage advances;
	/// ChangePaintColor also resets the spray bottle's count.
	/// </summary>
	public int pCount;
	public List<Image> pObj = new List<Image>();

	List<Vector3> TempPos=new List<Vector3>();

	PaintTools bufferpObjects;
	PaintTools polishpObjects;

	void Start()
	{
		// Looks up the tools by their exact object names, so each tool instance holds references
		// to both.
		bufferpObjects=GameObject.Find("Buffer").GetComponent<PaintTools>();
		polishpObjects=GameObject.Find("Polish").GetComponent<PaintTools>();			
	}
	
	void OnTriggerEnter(Collider obj)
	{
	}

	/// <summary>
	/// Keeps at most 8 unique positions. With DoRandom, Random.Range(0,2) returns 0 or 1, so about
	/// half of the calls are kept.
	/// </summary>
	void AddTempPositions(Vector3 Pos,bool DoRandom=true)
	{
		if(TempPos.Count<8)
		{
			if(Random.Range(0,2)==1||!DoRandom)
			{
				if(!TempPos.Contains(Pos))
				{					
					TempPos.Add(Pos);
				}
			}
		}
	}
	
	/// <summary>
	/// Releases one non-scoring star per stored position plus one scoring star at Pos, so each
	/// stage completion adds at most one step to EngineState.
	/// </summary>
	void MakeFromTempPos(Vector3 Pos)
	{
		foreach(Vector3 V in TempPos)
		{
			CarPaintManager.instance_.AddStars(0.1f,V,false,1);
		}
		CarPaintManager.instance_.AddStars(0.1f,Pos,true,1);
		TempPos.Clear();
	}
	
	void OnTriggerStay(Collider obj)
	{
		// Each frame of contact adds 0.1 alpha to a "P" patch; from 0 it passes 0.95 after 10
		// frames. Disabling its collider then ensures the patch is counted once.
		if (CarPaintManager.instance_.CurrentGameState == CarPaintManager.GameState.Spray && name == "SprayBottle")		
		{
			if (obj.name == "P")			
			{
				if(!CarPaintManager.instance_.AudioClass.IsClipPlaying())
				{
					CarPaintManager.instance_.AudioClass.PlaySprayPaintSound();
				}


				Image i =	obj.GetComponent<Image>();
				i.color			=i.color+new Color(0,0,0,0.1f);

				if(obj.GetComponent<Image>().color.a>0.95f)
				{		
					pCount++;			
					polishpObjects.pObj.Add(obj.GetComponent<Image>());
					bufferpObjects.pObj.Add(obj.GetComponent<Image>());
					AddTempPositions(obj.transform.position,true);

					obj.GetComponent<BoxCollider>().enabled=false;
				
					// At 26 patches the stage moves to Buffer: the spray sound stops, the bottle
					// is hidden, and the colliders of the patches collected in the Buffer tool's
					// list come back on.
					if(pCount==26)
					{
						CarPaintManager.instance_.CurrentGameState = CarPaintManager.GameState.Buffer;
						CarPaintManager.instance_.ResetArrowPosition(true,CarPaintManager.instance_.bufferTool);

						MakeFromTempPos(obj.transform.position);
						CarPaintManager.instance_.AudioClass.StopPlayinSound();
						CarPaintManager.instance_.sprayBottleGO.SetActive(false);
						pCount=0;
						foreach(Image m in bufferpObjects.pObj)
						{
							m.GetComponent<BoxCollider>().enabled=true;
						}
					}
				}
			}
		}

		else if (CarPaintManager.instance_.CurrentGameState == CarPaintManager.GameState.Buffer && name == "Buffer")		
		{
			if (obj.name == "P")			
			{
				// Crossfades from the old paint to the new at 0.1 alpha per second of contact,
				// while each touched patch loses 0.05 alpha per frame and counts as done below
				// 0.1.
				CarPaintManager.instance_.newPaint.color	=CarPaintManager.instance_.newPaint.color+new Color(0,0,0,Time.deltaTime*0.1f);
				CarPaintManager.instance_.oldPaint.color	=CarPaintManager.instance_.oldPaint.color-new Color(0,0,0,Time.deltaTime*0.1f);

				AddTempPositions(obj.transform.position,true);
				Image i =	obj.GetComponent<Image>();
				i.color			=i.color-new Color(0,0,0,0.05f);

				if(obj.GetComponent<Image>().color.a<0.1f)
				{
					pCount++;
					obj.GetComponent<BoxCollider>().enabled=false;

				}

				if(pCount==26)
				{
					MakeFromTempPos(obj.transform.position);
					CarPaintManager.instance_.CurrentGameState = CarPaintManager.GameState.Polish;
					CarPaintManager.instance_.ResetArrowPosition(true,CarPaintManager.instance_.polishTool);


					pCount=0;
					foreach(Image m in bufferpObjects.pObj)
					{
						m.GetComponent<BoxCollider>().enabled=true;
					}
				}
			}
		}
		else if(CarPaintManager.instance_.CurrentGameState == CarPaintManager.GameState.Polish && name == "Polish"&&obj.tag=="Shine")			
		{
			// Polish counts only Shine-tagged objects, each once because its collider is then
			// disabled. Every touch position is recorded, so up to 8 stars are released when the
			// eighth point moves the stage to Tire.
			pCount++;
			AddTempPositions(obj.transform.position,false);

			obj.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
			obj.GetComponent<BoxCollider>().enabled=false;
			if(pCount==8)
			{

				CarPaintManager.instance_.CurrentGameState = CarPaintManager.GameState.Tire;
				CarPaintManager.instance_.ResetArrowPosition(true,CarPaintManager.instance_.tireChangeTool);
				MakeFromTempPos(obj.transform.position);
			}

			if(!CarPaintManager.instance_.AudioClass.IsClipPlaying())
			{
				CarPaintManager.instance_.AudioClass.PlayClothSound();
			}
		}
	}
	
	void OnTriggerExit(Collider obj)
	{
		if(name=="Polish")
		{
			if (obj.name == "P")			
			{
				
			}
		}
	}

}
