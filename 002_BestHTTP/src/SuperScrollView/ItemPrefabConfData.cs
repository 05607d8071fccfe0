/*
 * Serializable settings pairing an item prefab with its padding, pre-create count and start
 * offset.
 */
using UnityEngine;

namespace SuperScrollView
{
	[System.Serializable]
	public class ItemPrefabConfData
	{
		public GameObject mItemPrefab;
		public float mPadding;
		public int mInitCreateCount;
        public float mStartPosOffset;
	}
}
