/*
 * Counts the wires matched in one wire-join puzzle and reports the puzzle's GameInt to the
 * EngineManager after enough matches.
 */
using UnityEngine;

public class WireJoinRefrence : MonoBehaviour
{
	public int GameInt;

	public GameObject[] ColliderGO;
	public GameObject[] ObjectTurnOn;
	public GameObject[] ObjectTurnOff;

	public GameObject DragColliders;

	public EngineManager ParentManagerClass;


	int State;
	// Use this for initialization
	void Awake()
	{
		State = 0;
	}

	public void NextState()
	{
		State++;
		// State starts at 0, so the third NextState call (State 3) is the first one that reports
		// to the manager, and every later call reports again.
		if (State > 2)
		{
			ParentManagerClass.WireJoinGameOver(GameInt);
		}
	}

	public void TurnOnDragColliders()
	{
		DragColliders.SetActive(true);
	}

}
