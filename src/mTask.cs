using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务基类：start 登记任务，updateAll 每步调用所有已登记任务的 onUpdate，stop/remove 注销。
/// Ids start at 1, so 0 can stand for "no task" (see gameSceneManager.OnDestroy).
/// </summary>
public class mTask
{
	// 按id排序，同一步内先登记的先执行
	static SortedDictionary<int, mTask> tasks = new SortedDictionary<int, mTask>();
	static int lastId;

	public int id;

	/// <summary>
	/// 登记任务，返回任务id
	/// </summary>
	public int start()
	{
		lastId++;
		id = lastId;
		tasks[id] = this;
		return id;
	}

	public void stop()
	{
		remove(id);
	}

	protected virtual void onUpdate()
	{
	}

	/// <summary>
	/// An unknown or already removed id is ignored.
	/// </summary>
	public static void remove(int id)
	{
		tasks.Remove(id);
	}

	/// <summary>
	/// Runs every registered task once, oldest first. Tasks added during the pass wait for the next one; a task
	/// removed during the pass (by another task's callback) is skipped. A task that throws is logged
	/// and the others still run.
	/// </summary>
	public static void updateAll()
	{
		List<mTask> list = new List<mTask>(tasks.Values);
		for (int i = 0; i < list.Count; i++)
		{
			mTask task = list[i];
			mTask cur;
			if (!tasks.TryGetValue(task.id, out cur) || cur != task)
			{
				continue;
			}
			try
			{
				task.onUpdate();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}
