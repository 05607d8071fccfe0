/*
 * Static helpers: Create returns null and IsBuildingPlayer reports false.
 */
using UnityEngine;

namespace PrefabEvolution
{	
	public static class Utils
	{	
		public static T Create<T>() where T : class, new () 
		{			
			return null;
		}
 

		public static bool  IsBuildingPlayer
		{
			get
			{
				return false;
			}
		}

	}
	
}
