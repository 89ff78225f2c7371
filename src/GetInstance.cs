using UnityEngine;

/// <summary>
/// 通用单例：GetInstance&lt;PayManager&gt;.Instance() 返回唯一的 T 组件，第一次使用时创建在自己的
/// GameObject 上，切换场景不销毁。
/// </summary>
public class GetInstance<T> where T : Component
{
	static T instance;

	public static T Instance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject(typeof(T).Name);
			instance = go.AddComponent<T>();
			Object.DontDestroyOnLoad(go);
		}
		return instance;
	}
}
