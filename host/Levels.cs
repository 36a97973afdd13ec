// The levels, as the engine would load them from the game's scenes: each builder makes the
// objects that the level's scripts look up by name, tag and component, sets the inspector
// fields that the Inspector can't work out, and makes the prefabs the scripts clone.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

namespace Host
{
	/// <summary>
	/// Builds each level when the engine loads it. Register gives the engine one builder per entry
	/// in names. Build then makes the shared skin, runs that level's case, and lets Inspector.Fill
	/// set the fields still empty on every object that Obj recorded.
	/// </summary>
	static class Levels
	{
		/// <summary>
		/// The index in this array is the level number used by Register, Build's switch and Name.
		/// So 5 is "Dungeon", the level where TapControl keeps the slower speeds, and 6 to 9 are
		/// the loading screens.
		/// </summary>
		static readonly string[] names = { "Splash", "MainMenu", "Intro", "CharacterCreation", "Town", "Dungeon",
			"LoadingCreation", "LoadingDungeon", "LoadingMenu", "LoadingTown", "Credits", "Blackjack" };
		/// <summary>The custom styles of the game's skin: those named in the scripts first, the
		/// others up to the index the scripts read (DroppedItem reads 28).</summary>
		static readonly string[] styles = { "PlainText", "LightText", "LegendaryText", "BlackText", "InvItemLabel" };
		/// <summary>The hero is on "Ignore Raycast", so taps and the mobs' line of sight pass it.</summary>
		const int PlayerLayer = 2;

		/// <summary>
		/// Holds every object Obj creates during the current Build, prefabs and children included.
		/// Build replaces it at its start, so Obj must only run inside a Build.
		/// </summary>
		static List<GameObject> made;

		/// <summary>
		/// Negative numbers and numbers of 12 and up give an empty name instead of throwing, so
		/// Screen can print any loaded level.
		/// </summary>
		public static string Name(int level) { return level >= 0 && level < names.Length ? names[level] : ""; }

		public static void Register()
		{
			for (int i = 0; i < names.Length; i++)
			{
				// A copy for each lambda, because all iterations of a for loop share one variable.
				// Capturing i would leave every builder with its final value, 12.
				int level = i;
				Engine.RegisterLevel(level, names[level], () => Build(level));
			}
		}

		static void Build(int level)
		{
			made = new List<GameObject>();
			GUIStyle[] custom = new GUIStyle[29];
			// The 29 styles cover indices 0 to 28. The first five are named from styles, and the
			// rest are Style5 to Style28.
			for (int i = 0; i < custom.Length; i++) custom[i] = new GUIStyle(i < styles.Length ? styles[i] : "Style" + i);
			// Set before any builder runs, so Fill gives every GUISkin field in this level this
			// new skin.
			Inspector.Skin = new GUISkin { name = "DestinySkin", customStyles = custom };
			// Levels 6 to 9, and any other number without a case, fall to the default loading
			// screen.
			switch (level)
			{
				case 0: Camera(new Vector3(0, 1, -10), Vector3.zero); Obj("StartUp").AddComponent<StartUp>().levelToLoad = "MainMenu"; break;
				case 1: MainMenu(); break;
				case 2: Camera(new Vector3(0, 1, -10), Vector3.zero); Obj("Intro").AddComponent<Intro>().scrollSpeed = 20; Save(); break;
				case 3: Creation(); break;
				case 4: Town(); break;
				case 5: Dungeon(); break;
				case 10: Camera(new Vector3(0, 1, -10), Vector3.zero); Obj("Credits").AddComponent<Credits>(); break;
				case 11: Camera(new Vector3(0, 1, -10), Vector3.zero); Save(); Obj("Blackjack").AddComponent<BlackjackMinigame>(); break;
				default: Camera(new Vector3(0, 1, -10), Vector3.zero); Obj("LoadingScreen").AddComponent<LoadingScreen>(); break;
			}
			// Runs after the level's case, so fields a builder set by hand are no longer empty and
			// keep their values.
			Inspector.Fill(made);
		}

		static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", GameObject parent = null)
		{
			GameObject go = new GameObject(name) { tag = tag };
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.position = new Vector3(x, y, z);
			made.Add(go);
			return go;
		}

		/// <summary>
		/// Raises the centre by h/2 so the shape stands on the object's position instead of being
		/// centred on it: a 1 by 2 by 1 box at y 0 spans y 0 to 2.
		/// </summary>
		static T Box<T>(GameObject go, float w, float h, float d) where T : Collider
		{
			T c = go.AddComponent<T>();
			c.size = new Vector3(w, h, d);
			c.center = new Vector3(0, h / 2, 0);
			return c;
		}

		static GameObject Prefab(GameObject go) { return Engine.MakePrefab(go); }

		/// <summary>
		/// The MainCamera tag is what lets Camera.main, which GameHost's Tap uses, find this
		/// object. The AudioSource is what TapControl's Drink plays through via cameraObject.audio.
		/// </summary>
		static GameObject Camera(Vector3 at, Vector3 lookAt, GameObject parent = null)
		{
			GameObject cam = Obj("Camera", at.x, at.y, at.z, "MainCamera", parent);
			cam.transform.rotation = Quaternion.LookRotation(lookAt - at);
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>();
			cam.AddComponent<AudioListener>();
			cam.AddComponent<GUILayer>();
			return cam;
		}

		/// <summary>The "Destiny" object and the "PlayerScript" object whose Player it loads and saves.</summary>
		static Player Save()
		{
			Player p = Obj("PlayerScript").AddComponent<Player>();
			// The ItemDrop prefab is kept on the player, and Dungeon hands this same prefab to its
			// DropHandler.
			p.itemEmitter = Prefab(Drop("ItemDrop"));
			Destiny d = Obj("Destiny").AddComponent<Destiny>();
			// Player and Destiny are wired to each other directly.
			d.player = p;
			p.destiny = d;
			return p;
		}

		static GameObject Drop(string name)
		{
			GameObject go = Obj(name);
			// A trigger, so the drop reports contact without blocking movement.
			Box<BoxCollider>(go, 1, 1, 1).isTrigger = true;
			return go;
		}

		/// <summary>The hero's bodies, hair and worn pieces, with the mounts BuildHero and
		/// CharacterCustomization find by name.</summary>
		static GameObject[] Bodies()
		{
			GameObject[] bodies = new GameObject[2];
			for (int i = 0; i < bodies.Length; i++)
			{
				GameObject body = Obj("Body" + i);
				body.AddComponent<Animation>();
				Obj("Mesh", 0, 0, 0, "Untagged", body).AddComponent<SkinnedMeshRenderer>();
				string[] mounts = { "hairMount", "hatMount", "wepMount", "ShieldArm", "ShoulderLeft", "ShoulderRight", "Back" };
				// hairMount and hatMount sit at y 1.8 and the other five at y 1.2. Each is a child
				// of the body, so it belongs to the body's prefab.
				for (int m = 0; m < mounts.Length; m++) Obj(mounts[m], 0, m < 2 ? 1.8f : 1.2f, 0, "Untagged", body);
				bodies[i] = Prefab(body);
			}
			return bodies;
		}

		static GameObject[] Pieces(string name, int count)
		{
			GameObject[] pieces = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				pieces[i] = Obj(name + i);
				pieces[i].AddComponent<MeshRenderer>();
				Prefab(pieces[i]);
			}
			return pieces;
		}

		static BuildHero Hero(GameObject at, Player p)
		{
			// Shared by MainMenu and World, so the hero gets the same option arrays in both: 2
			// bodies, 3 hair, 13 weapons, 6 armours and 6 hats.
			BuildHero bh = at.AddComponent<BuildHero>();
			bh.p = p;
			bh.genderOps = Bodies();
			bh.hairOps = Pieces("Hair", 3);
			bh.wepOps = Pieces("Weapon", 13);
			bh.amrOps = Pieces("Armour", 6);
			bh.hatz = Pieces("Hat", 6);
			return bh;
		}

		static void MainMenu()
		{
			// The camera stands 4 units back at y 1, facing the hero at the origin.
			Camera(new Vector3(0, 1, -4), new Vector3(0, 1, 0));
			Player p = Save();
			Hero(Obj("Player"), p);
			MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
			menu.scrollSpeed = 40;
			// Setting sfx here leaves it at one clip, because Fill only replaces empty fields, so
			// the lengths table's 6 for sfx never applies in this level.
			menu.sfx = new[] { new AudioClip { name = "click" } };
		}

		static void Creation()
		{
			Camera(new Vector3(0, 1, -4), new Vector3(0, 1, 0));
			CharacterCustomization cc = Obj("CharacterCustomization").AddComponent<CharacterCustomization>();
			cc.playerGO = Obj("PlayerSpawn");
			cc.genderOps = Bodies();
			cc.hairOps = Pieces("Hair", 3);
			cc.clr = new[] { new Color(0.1f, 0.07f, 0.05f), new Color(0.45f, 0.3f, 0.15f), new Color(0.9f, 0.8f, 0.5f) };
		}

		/// <summary>What the town and the dungeon share: the hero and its controls, the camera that
		/// follows it, the HUD, the scripts' named objects, and the floor.</summary>
		static GameObject World(Player p)
		{
			// The centre is raised 0.5, so this 400 by 400 slab at y -1 spans y -1 to 0, and its
			// top is level with the hero's feet at y 0.
			Box<BoxCollider>(Obj("Ground", 0, -1, 0), 400, 1, 400);
			GameObject hero = Obj("Player", 0, 0, 0, "Player");
			hero.layer = PlayerLayer;
			Box<CharacterController>(hero, 1, 2, 1);
			Hero(hero, p);
			AnimationController ac = hero.AddComponent<AnimationController>();
			ac.p = p;
			// TapControl's p, inter, spells and animationController are not set here.
			// Inspector.Fill gives each the first component of that type in made.
			TapControl tc = hero.AddComponent<TapControl>();
			CameraRelativeControl crc = hero.AddComponent<CameraRelativeControl>();

			GameObject rig = Obj("CameraRig");
			rig.AddComponent<FollowTransform>().targetTransform = hero.transform;
			// The camera is a child of a rig that follows the hero. It starts 10 up and 8 behind,
			// looking at (0, 1, 0).
			GameObject cam = Camera(new Vector3(0, 10, -8), new Vector3(0, 1, 0), rig);
			Interactor inter = cam.AddComponent<Interactor>();
			inter.trap = Prefab(Obj("Trap"));
			GameObject equip = Obj("EquipCam");
			// EquipCam's camera starts disabled, and HUD gets it through hud.EquipCam.
			equip.AddComponent<Camera>().enabled = false;
			CamController camc = equip.AddComponent<CamController>();

			GUITexture[] keys = new GUITexture[7];
			string[] keyNames = { "hotkeyBar", "spellCast", "itemHotkey", "manaHotkey", "atkbutton", "Joystick", "blood" };
			Rect[] insets = { new Rect(-150, 0, 300, 80), new Rect(-136, 8, 64, 64), new Rect(-32, 8, 64, 64), new Rect(72, 8, 64, 64),
				new Rect(-170, 20, 128, 128), new Rect(30, 20, 128, 128), new Rect(0, 0, 0, 0) };
			// xs is the fraction of screen width and insets are pixel offsets from it, as
			// GameHost's OnScreen adds them. On an 800 by 480 screen, atkbutton centres at 800 -
			// 170 + 64 = 694, 84, and Joystick centres at 0 + 30 + 64 = 94, 84.
			float[] xs = { 0.5f, 0.5f, 0.5f, 0.5f, 1f, 0f, 0.5f };
			for (int i = 0; i < keys.Length; i++)
			{
				GameObject k = Obj(keyNames[i], xs[i], 0, 0);
				keys[i] = k.AddComponent<GUITexture>();
				keys[i].pixelInset = insets[i];
			}
			// blood starts hidden. GameHost skips disabled textures, so it can't be tapped and
			// isn't listed.
			keys[6].enabled = false;
			// Joystick's Start reads this 128-pixel inset, giving bounds of ±64, so a hold at dx
			// 32 gives position.x 0.5.
			keys[5].gameObject.AddComponent<Joystick>();
			// Both controls sit on the hero and share the same hotkey textures, camera and potion
			// effect prefabs.
			tc.hotkeyBar = keys[0]; tc.spellCast = crc.spellCast = keys[1]; tc.itemHotkey = crc.itemHotkey = keys[2]; tc.manaHotkey = crc.manaHotkey = keys[3];
			crc.atkbutton = keys[4];
			crc.moveJoystick = keys[5].GetComponent<Joystick>();
			crc.cameraTransform = cam.transform;
			tc.cameraObject = crc.cameraObject = cam;
			tc.healthFX = crc.healthFX = Prefab(Obj("HealthFX"));
			tc.manaFX = crc.manaFX = Prefab(Obj("ManaFX"));

			ControllerSwitch sw = Obj("ControllerSwitch").AddComponent<ControllerSwitch>();
			sw.joystick = keys[5].gameObject;
			sw.atkbutton = keys[4];
			HUD hud = Obj("HUD").AddComponent<HUD>();
			hud.playerPrefab = hero.transform;
			hud.bloodGUI1 = keys[6];
			hud.EquipCam = equip.GetComponent<Camera>();
			hud.cc = camc;
			Spells spells = Obj("Spells").AddComponent<Spells>();
			// One effect for each of the 16 spells.
			spells.spellEffects = Pieces("SpellEffect", 16);
			Combat combat = Obj("Combat").AddComponent<Combat>();
			GameObject text = Obj("FloatingText");
			text.AddComponent<TextMesh>();
			combat.TextPrefab = Prefab(text);
			combat.hitEffect = Prefab(Obj("HitEffect"));
			combat.arrow = Projectile("Arrow");
			combat.fireball = Projectile("FireballProjectile");
			return hero;
		}

		static GameObject Projectile(string name)
		{
			GameObject go = Obj(name);
			Box<BoxCollider>(go, 0.3f, 0.3f, 0.3f);
			// Gravity is off, so the projectile keeps its height in flight. Each call makes its
			// own Explosion prefab and returns the projectile prefab.
			go.AddComponent<Rigidbody>().useGravity = false;
			Projectile pr = go.AddComponent<Projectile>();
			pr.explosion = Prefab(Obj("Explosion"));
			return Prefab(go);
		}

		/// <summary>The townsfolk, each where the player can walk to them, the doors and the chest.</summary>
		static readonly object[][] townsfolk =
		{
			new object[] { "Callum", -12f, 8f }, new object[] { "Damian", -6f, 8f }, new object[] { "Luke", 0f, 8f }, new object[] { "Eric", 6f, 8f },
			new object[] { "Bart", 12f, 8f }, new object[] { "Archmage Ean", -12f, 14f }, new object[] { "Billy", -6f, 14f }, new object[] { "David", 0f, 14f },
			new object[] { "Rey", 6f, 14f }, new object[] { "Beggar", 12f, 14f }, new object[] { "Secret Door", -18f, 14f }, new object[] { "ArenaDoor", 18f, 14f },
			new object[] { "Storage Chest", -15f, 8f }, new object[] { "???", 15f, 8f }, new object[] { "Dungeon Door", 0f, 17f },
		};

		static void Town()
		{
			Player p = Save();
			GameObject hero = World(p);
			Obj("NPCHandler").AddComponent<NPCHandler>();
			Obj("QuestGen").AddComponent<QuestGenerator>();
			foreach (object[] npc in townsfolk)
				Box<BoxCollider>(Obj((string)npc[0], (float)npc[1], 0, (float)npc[2], "NPC"), 1, 2, 1);
			// Two Face objects at x 13 and 17, y 2, z 11, with no components.
			for (int i = 0; i < 2; i++) Obj("Face" + i, 13 + 4 * i, 2, 11, "LULZ");
			GameObject lake = Obj("Lake", -30, 0, -10);
			// The lake and the portal are triggers, so the hero can walk into them.
			Box<BoxCollider>(lake, 10, 1, 10).isTrigger = true;
			lake.AddComponent<Swimmer>();
			GameObject portal = Obj("Portal", 10, 0, 2);
			Box<BoxCollider>(portal, 2, 2, 2).isTrigger = true;
			portal.AddComponent<Portal>();
		}

		static void Dungeon()
		{
			Player p = Save();
			World(p);
			DropHandler dh = Obj("DropHandler").AddComponent<DropHandler>();
			dh.goldPrefab = Prefab(Drop("Gold"));
			// The same ItemDrop prefab that Save put on the player.
			dh.itemEmitter = p.itemEmitter;
			MobSpawner ms = Obj("MobSpawner").AddComponent<MobSpawner>();
			string[] mobs = { "Archer", "Melee", "Mage", "Spider" };
			ms.mobPrefabs = new GameObject[mobs.Length];
			for (int i = 0; i < mobs.Length; i++) ms.mobPrefabs[i] = Mob(mobs[i]);
			// TylerZeCreat0r gets a separate Boss mob prefab.
			ms.TylerZeCreat0r = Mob("Boss");
			ms.questTarget = Prefab(Obj("QuestMarker"));
			ms.maxSpawn = 6;
			// Six SpawnPoint-tagged points at x -15, -9, -3, 3, 9 and 15, with z alternating 12
			// and 16.
			for (int i = 0; i < 6; i++) Obj("SpawnPoint" + i, -15 + 6 * i, 0, 12 + 4 * (i % 2), "SpawnPoint");
			GameObject down = Obj("StairsDown", 0, 0, 30);
			// Both stairs are 3 by 2 by 3 triggers. Down is at z 30, and up is near the start at
			// (-8, 0, -2).
			Box<BoxCollider>(down, 3, 2, 3).isTrigger = true;
			down.AddComponent<DescendDungeon>();
			GameObject up = Obj("StairsUp", -8, 0, -2);
			Box<BoxCollider>(up, 3, 2, 3).isTrigger = true;
			up.AddComponent<AcsendDungeon>();
			for (int i = 0; i < 2; i++)
			{
				// Two solid chests tagged LOOT, at x -8 and 8, z 4.
				GameObject chest = Obj("Chest" + i, -8 + 16 * i, 0, 4, "LOOT");
				Box<BoxCollider>(chest, 1, 1, 1);
				chest.AddComponent<Animation>();
				chest.AddComponent<LootableObject>();
			}
		}

		static GameObject Mob(string name)
		{
			// Each call makes a new ENEMY-tagged object and prefab, so the four mobs and the boss
			// are five separate prefabs.
			GameObject mob = Obj(name, 0, 0, 0, "ENEMY");
			Box<CharacterController>(mob, 1, 2, 1);
			mob.AddComponent<Animation>();
			mob.AddComponent<NPCHandler>();
			mob.AddComponent<AI>();
			return Prefab(mob);
		}
	}
}
