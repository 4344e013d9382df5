using System;
using System.Collections;
using System.Reflection;

//<summary>
//Unity가 첫 씬을 불러올 때 하는 일을 대신합니다: DataBase의 Awake와 Start를 실행하고 결과를 출력합니다
//</summary>
public static class Program
{
	public static void Main()
	{
		//AddComponent runs Awake
		DataBase dataBase = DataBase.GetInstance;

		//Unity runs the Start coroutine over the first frames
		IEnumerator start = (IEnumerator)typeof(DataBase).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dataBase, null);
		while(start.MoveNext())
		{
		}

		Console.WriteLine("Maps loaded: " + dataBase.mapData.Count);
		Console.WriteLine("Map 1001: " + dataBase.mapData["1001"].name);
		Console.WriteLine("Signed in: " + GPGSMng.GetInstance.bLogin + " (" + GPGSMng.GetInstance.GetNameGPGS() + ")");
	}
}
