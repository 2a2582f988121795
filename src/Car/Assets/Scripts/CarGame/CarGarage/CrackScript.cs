/*
 * On Awake, overwrites MaxCountOfDrops with the current number of entries in DropList.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrackScript : MonoBehaviour
{
	public	List<GameObject>	DropList;
	public	int	MaxCountOfDrops;

	void	Awake()
	{
		MaxCountOfDrops = DropList.Count;
	}


}
