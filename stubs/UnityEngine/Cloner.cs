// Part of the engine stand-in: Instantiate's copy of a GameObject hierarchy with its components,
// every reference inside the copy pointed at the copy's own parts.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Hosting;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly HashSet<string> engineFields = new HashSet<string> { "go", "destroyed", "awoken", "started", "invokes", "parentT", "children" };

		public static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Engine.Build(() =>
			{
				copy = CopyTree(original, null, map);
				copy.name = original.name + "(Clone)";
				foreach (var kv in map)
					if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			});
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			dst.SetActive(src.activeSelf);
			map[src] = dst;
			map[src.transform] = dst.transform;
			if (parent != null) dst.transform.parent = parent;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType());
					n.go = dst;
					dst.components.Add(n);
					map[c] = n;
				}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, dst.transform, map);
			return dst;
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engineFields.Contains(f.Name)) continue;
					// Every instance field is copied here, private and non-serialized ones
					// included, while Unity copies only serialized fields; a List field keeps the
					// original's own list and the references in it, while Unity gives the clone
					// its own list pointing into the copy.
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			((Component)dst).AfterClone();
			Engine.ComponentAdded((Component)dst);
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object m;
			if (o != null) return map.TryGetValue(o, out m) ? m : v;
			Array a = v as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			return v;
		}

		/// <summary>A copy of an asset (a material, a texture holder) by its fields.</summary>
		public static Object CloneAsset(Object original)
		{
			Object copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
			for (Type t = original.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, f.GetValue(original));
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
