/*
 * While alive, calls SystemUtil.HandleSystemUnlock on each MST_TEST_BATTLE_TO broadcast,
 * subscribing in Start and unsubscribing in OnDestroy.
 */
using UnityEngine;
public class GuideListener : MonoBehaviour
{
	private void Start()
	{
		Messenger.AddListener(MSG_TEST.MST_TEST_BATTLE_TO.ToString(), OnBattleToMainMenu);
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener(MSG_TEST.MST_TEST_BATTLE_TO.ToString(), OnBattleToMainMenu);
	}

	private void OnBattleToMainMenu()
	{
		SystemUtil.HandleSystemUnlock();
	}
}
