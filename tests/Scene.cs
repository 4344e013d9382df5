using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

//The engine's statics and the singletons are shared: one test at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

//A new first scene for each test, started as Unity starts it
static class Scene
{
	const BindingFlags Hidden = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic;

	public static void Reset(string culture = "en")
	{
		((IList)typeof(Object).GetField("live", Hidden).GetValue(null)).Clear();
		typeof(Singleton<DataBase>).GetField("instance", Hidden).SetValue(null, null);
		typeof(Singleton<GPGSMng>).GetField("instance", Hidden).SetValue(null, null);
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.Android;
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
	}

	//AddComponent runs Awake, then the Start coroutine runs to its end
	public static DataBase Start()
	{
		IEnumerator start = (IEnumerator)typeof(DataBase).GetMethod("Start", Hidden).Invoke(DataBase.GetInstance, null);
		while(start.MoveNext())
		{
		}
		return DataBase.GetInstance;
	}

	public static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, Hidden).GetValue(owner);
	}
}
