// What the engine's scene files would hold: after a level builder has made its objects, every
// inspector field still empty is filled as the engine would serialize it (strings "", empty
// lists) or with what the level has: blank placeholder art and clips, the level's skin and
// styles, references by type from the level, and arrays as long as the scripts index them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	static class Inspector
	{
		/// <summary>How long an array field must be, by field name, where the scripts index it.</summary>
		static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
		{
			{ "storyImgs", 2 }, { "faceOps", 3 }, { "faceTextures", 3 }, { "spellIcons", 16 }, { "eqEmptyIcoL", 12 },
			{ "card", 52 }, { "sfx", 6 }, { "invsfx", 5 }, { "storeSfx", 12 }, { "steps", 2 }, { "attackGrunts", 3 },
		};
		const int ItemNumbers = 121, Clips = 4, Styles = 2;

		/// <summary>The spells by id: name, cost, damage, highest level, level needed.</summary>
		static readonly object[][] spells =
		{
			new object[] { "Ignite", 20, 30, 6, 1 }, new object[] { "Water Strike", 20, 30, 6, 1 }, new object[] { "Hurl Rock", 20, 30, 6, 1 },
			new object[] { "Shock", 20, 30, 6, 1 }, new object[] { "Fireball", 35, 60, 6, 5 }, new object[] { "Ice Shard", 35, 60, 6, 5 },
			new object[] { "Tangle", 35, 60, 6, 5 }, new object[] { "Electric Bolt", 35, 60, 6, 5 }, new object[] { "Fire Strike", 50, 90, 6, 10 },
			new object[] { "Hail", 50, 90, 6, 10 }, new object[] { "Spikes", 50, 90, 6, 10 }, new object[] { "Lightning Storm", 50, 90, 6, 10 },
			new object[] { "Magma Wave", 80, 150, 7, 20 }, new object[] { "Tsunami", 80, 150, 7, 20 }, new object[] { "Earthquake", 80, 150, 7, 20 },
			new object[] { "Zeus", 80, 150, 7, 20 },
		};
		static T[] Spell<T>(int column) { return Array.ConvertAll(spells, s => (T)s[column]); }

		public static GUISkin Skin;
		/// <summary>Blank art, one solid colour a placeholder so that the pieces can be told apart.</summary>
		public static Texture2D Blank(string name, int index)
		{
			Texture2D t = new Texture2D(8, 8) { name = name };
			Color c = new Color((index * 37 % 256) / 255f, (index * 91 % 256) / 255f, (index * 53 % 256) / 255f);
			Color[] px = new Color[64];
			for (int i = 0; i < px.Length; i++) px[i] = c;
			t.SetPixels(px);
			return t;
		}

		public static void Fill(IEnumerable<GameObject> level)
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in level) all.AddRange(go.GetComponents<Component>());
			foreach (Component c in all)
				if (c is MonoBehaviour)
					for (Type t = c.GetType(); t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && Empty(f.GetValue(c)))
								f.SetValue(c, Value(f, all));
		}

		static bool Empty(object v) { return v == null || (v is UnityEngine.Object && !(UnityEngine.Object)v); }

		static object Value(FieldInfo f, List<Component> level)
		{
			Type t = f.FieldType;
			int n;
			if (!lengths.TryGetValue(f.Name, out n)) n = t == typeof(AudioClip[]) ? Clips : t == typeof(GUIStyle[]) ? Styles : ItemNumbers;
			if (t == typeof(string)) return "";
			if (t == typeof(GUISkin)) return Skin;
			if (t == typeof(GUIStyle)) return new GUIStyle(f.Name);
			if (t == typeof(Texture) || t == typeof(Texture2D)) return Blank(f.Name, f.Name.Length);
			if (t == typeof(AudioClip)) return new AudioClip { name = f.Name };
			if (t == typeof(int[]) && f.Name.StartsWith("Spell")) return Spell<int>(f.Name == "SpellCosts" ? 1 : 2);
			if (t == typeof(int[]) && f.Name.StartsWith("spell")) return Spell<int>(f.Name == "spellCost" ? 1 : f.Name == "spellDamage" ? 2 : f.Name == "spellMaxLevels" ? 3 : 4);
			if (t == typeof(string[]) && f.Name == "spellNames") return Spell<string>(0);
			if (t == typeof(string[]) && f.Name == "spellDescs") return Array.ConvertAll(Spell<string>(0), s => "Casts " + s + " on the enemy.");
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				Array a = Array.CreateInstance(e, typeof(Texture).IsAssignableFrom(e) || e == typeof(AudioClip) || e == typeof(GUIStyle) ? n : 0);
				for (int i = 0; i < a.Length; i++)
					a.SetValue(e == typeof(AudioClip) ? new AudioClip { name = f.Name + i } : e == typeof(GUIStyle) ? (object)new GUIStyle(f.Name + i) : Blank(f.Name + i, i), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (typeof(Component).IsAssignableFrom(t) && t != typeof(Transform))
				return level.Find(c => t.IsInstanceOfType(c));
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute)) && t.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(t);
			return null;
		}
	}
}
