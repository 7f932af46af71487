/*
 * Ticks components through reflection. Awake caches each sibling component that has a public
 * Refresh(float) method, and Update calls them with Time.deltaTime. The static helpers gather
 * these cached methods across all Updatable objects so another caller can drive them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class Updatable : MonoBehaviour
{
	private const string METHOD = "Refresh";
	
	/// <summary>
	/// Метод Refresh любого компонента объекта collector
	/// должен иметь параметр типа float  
	/// </summary>
	private static System.Type[] signature = new System.Type[] { typeof(float) };
	private List<UpdatableMethod> components;
	
	public List<UpdatableMethod> Components
	{
		get { return components; }
	}
	
	
	void Awake()
	{
		Cache();
	}
	
	void Update()
	{
		Refresh(components, Time.deltaTime);
	}
	
	private void Cache()
	{
		this.components = new List<UpdatableMethod>();
		
		Component[] components = this.GetComponents<Component>();
		
		foreach (Component component in components)
		{
			// Leaves this component out so it is never called through its own list.
			if (component != this && (GetMethod(component) != null))
			{
				UpdatableMethod uc = new UpdatableMethod();
				uc.component = component;
				uc.method = GetMethod(component);
				this.components.Add(uc);
			}
		}
	}
	
	public static void Refresh(List<UpdatableMethod> components, float deltaTime)
	{
		if (components.Count > 0)
		{
			// One argument array is reused for every call in the loop.
			object[] parameters = new object[] { deltaTime };
			
			foreach (UpdatableMethod component in components)
			{
				Call(component, parameters);
			}
		}
	}
	
	public static List<UpdatableMethod> All()
	{
		return All(false);
	}
	
	/// <summary>
	/// Passing true disables each Updatable, which stops its own Update. The caller can then tick
	/// the returned list without methods running twice per frame.
	/// </summary>
	public static List<UpdatableMethod> All(bool disable)
	{
		Updatable[] objects = (Updatable[])FindObjectsOfType(typeof(Updatable));
		List<UpdatableMethod> components = new List<UpdatableMethod>();
		
		foreach (Updatable component in objects)
		{
			components.AddRange(component.Components);
			component.enabled = !disable;
		}
		
		return components;
	}

	public static MethodInfo GetMethod(Component component)
	{
		// Type.GetMethod with a type array finds only a public method named Refresh whose sole
		// parameter is a float.
		return component.GetType().GetMethod(METHOD, signature);
	}
	
	public static void Call(UpdatableMethod component, float deltaTime)
	{
		component.method.Invoke(component.component, new object[] { deltaTime });
	}
	
	public static void Call(UpdatableMethod component, object[] parameters)
	{
		component.method.Invoke(component.component, parameters);
	}
}
