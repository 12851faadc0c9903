/*
 * Holds a serializable struct of four float fields and an empty Start.
 */
using UnityEngine;

[System.Serializable]
public class GameCommon 
{
	public struct LEVEL_SPEED
	{
		public float as1;
		public float as2;
		public float as3;
		public float as4;
	}

	void Start () 
	{
	
	}
}
