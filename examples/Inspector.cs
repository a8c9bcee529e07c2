using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Escape10A.Example
{
	/// <summary>
	/// Fills a component's inspector fields the way Unity's scene loading does: every public or
	/// [SerializeField] field that is still empty and whose type is GameObject, Transform, RectTransform or
	/// a Component (Text, Image, Button, a project MonoBehaviour ...), or an array of those, gets new child
	/// objects named after the field. Created project MonoBehaviours are filled the same way (a few levels deep).
	/// Overrides by field name ("m_img") or "Class.m_field": an int is an array length, a Type the concrete
	/// component type, Of(type, length) both, anything else is assigned as it is.
	/// </summary>
	public static class Inspector
	{
		/// <summary>Override: concrete component type and array length.</summary>
		public sealed class Spec
		{
			public Type Type;
			public int Length;
		}

		public static Spec Of(Type type, int length)
		{
			return new Spec { Type = type, Length = length };
		}

		/// <summary>Array length when no override gives one.</summary>
		public const int DefaultLength = 10;

		const int MaxDepth = 4;

		public static T Fill<T>(T component, Dictionary<string, object> overrides = null) where T : Component
		{
			Fill(component, overrides ?? new Dictionary<string, object>(), 0);
			return component;
		}

		/// <summary>Adds count empty children named prefix0.. under parent (e.g. the pictures a code lock cycles).</summary>
		public static void AddChildren(GameObject parent, int count, string prefix = "Child")
		{
			for (int i = 0; i < count; i++)
			{
				NewChild(parent, prefix + i);
			}
		}

		public static GameObject NewChild(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		/// <summary>The fields Unity's inspector shows for this type (public or [SerializeField], not static).</summary>
		public static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
					{
						yield return f;
					}
				}
			}
		}

		static void Fill(Component component, Dictionary<string, object> overrides, int depth)
		{
			foreach (FieldInfo f in Fields(component.GetType()))
			{
				if (f.GetValue(component) != null || f.IsInitOnly)
				{
					continue;
				}
				overrides.TryGetValue(f.DeclaringType.Name + "." + f.Name, out object over);
				if (over == null)
				{
					overrides.TryGetValue(f.Name, out over);
				}
				Spec spec = over as Spec;
				if (over is int n)
				{
					spec = new Spec { Length = n };
				}
				else if (over is Type t)
				{
					spec = new Spec { Type = t, Length = DefaultLength };
				}
				else if (over != null && spec == null)
				{
					f.SetValue(component, over);
					continue;
				}
				Type type = f.FieldType;
				if (type.IsArray && Fillable(type.GetElementType()))
				{
					int length = spec?.Length ?? DefaultLength;
					Array array = Array.CreateInstance(type.GetElementType(), length);
					for (int i = 0; i < length; i++)
					{
						array.SetValue(Create(component.gameObject, f.Name + i, spec?.Type ?? type.GetElementType(), overrides, depth), i);
					}
					f.SetValue(component, array);
				}
				else if (Fillable(type))
				{
					f.SetValue(component, Create(component.gameObject, f.Name, spec?.Type ?? type, overrides, depth));
				}
			}
		}

		static bool Fillable(Type type)
		{
			return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
		}

		static object Create(GameObject parent, string name, Type type, Dictionary<string, object> overrides, int depth)
		{
			GameObject go = NewChild(parent, name);
			if (type == typeof(GameObject))
			{
				return go;
			}
			if (type == typeof(Transform))
			{
				return go.transform;
			}
			Component c = go.GetComponent(type);
			if (c == null)
			{
				c = go.AddComponent(type);
			}
			// project scripts get their own fields filled (the engine's own components have none to fill)
			if (c is MonoBehaviour && type.Assembly != typeof(GameObject).Assembly && depth < MaxDepth)
			{
				Fill(c, overrides, depth + 1);
			}
			return c;
		}
	}
}
