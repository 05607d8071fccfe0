/*
 * Holds synced guide progress: finished guide ids in guide_list and function ids in fun_list.
 * SetData replaces everything and pushes fun_list to SystemManager. AddSystemId pushes it again
 * only when a new id is added. AddGuideId adds an id without duplicates and does not sync.
 */
using System;
using System.Collections.Generic;
using MSG;
public class GuideModel
{
	private SyncGuideMsg _data;

	public GuideModel()
	{
		_data = new SyncGuideMsg();
	}

	public void SetData(SyncGuideMsg guideData)
	{
		// A null message keeps the earlier data.
		if (guideData == null)
		{
			RENMERIODebuger.LogWarning(GetType() + "/SetData()/guideData == null");
			return;
		}
		_data = guideData;
		for (int i = 0; i < _data.guide_list.Count; i++)
		{
			RENMERIODebuger.LogALNOZO("guide id == " + _data.guide_list[i].guide_id);
		}
		_SyncGuideDataToSystemManager();
	}

	public void AddGuideId(int guideId)
	{
		if (_data != null && _data.guide_list != null)
		{
			// FindIndex returns -1 when the id is absent, so only new ids are added.
			int num = _data.guide_list.FindIndex((msg_GuideData tmpGuideMsg) => tmpGuideMsg.guide_id == guideId);
			if (num < 0)
			{
				msg_GuideData item = new msg_GuideData
				{
					guide_id = guideId
				};
				_data.guide_list.Add(item);
			}
		}
	}

	public bool HasFinishGuide(int guideId)
	{
		bool result = false;
		if (_data != null && _data.guide_list != null && _data.guide_list.Count > 0)
		{
			for (int i = 0; i < _data.guide_list.Count; i++)
			{
				if (_data.guide_list[i].guide_id == guideId)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	public List<msg_GuideData> GetGuideLsts()
	{
		if (_data != null)
		{
			return _data.guide_list;
		}
		return null;
	}

	public void AddSystemId(int systemId)
	{
		if (_data != null && _data.fun_list != null && !_data.fun_list.Contains(systemId))
		{
			_data.fun_list.Add(systemId);
			_SyncGuideDataToSystemManager();
		}
	}

	private void _SyncGuideDataToSystemManager()
	{
		if (_data != null)
		{
			Singleton<SystemManager>.Instance.SyncGuideData(_data.fun_list);
		}
	}
}
