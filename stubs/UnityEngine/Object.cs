// Stand-in for the Unity engine's objects: a component added to a GameObject is live at once
// and its Awake runs, as in Unity. Only what the project calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		protected static readonly List<Object> live = new List<Object>();

		public static Object FindObjectOfType(Type type)
		{
			return live.Find(type.IsInstanceOfType);
		}

		//There is no scene change here, so every object is kept already
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class MonoBehaviour : Object
	{
	}

	public class GameObject : Object
	{
		public string name;

		public GameObject(string name)
		{
			this.name = name;
		}

		public T AddComponent<T>() where T : MonoBehaviour
		{
			T component = (T)Activator.CreateInstance(typeof(T));
			live.Add(component);

			MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(awake != null)
			{
				awake.Invoke(component, null);
			}
			return component;
		}
	}
}
