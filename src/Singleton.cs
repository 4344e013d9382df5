using UnityEngine;

//<summary>
//씬에 하나뿐인 컴포넌트를 찾아 반환합니다. 없으면 새 오브젝트에 만들어 유지합니다
//</summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T GetInstance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
			}
			if(instance == null)
			{
				GameObject obj = new GameObject(typeof(T).Name);
				instance = obj.AddComponent<T>();
				DontDestroyOnLoad(obj);
			}
			return instance;
		}
	}
}
