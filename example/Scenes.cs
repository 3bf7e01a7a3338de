/*
 * Register maps three scene names to builders: Level builds the playable level, GameOver its end
 * screen, and Title nothing. The builders place named, tagged objects with Make, give them sphere
 * colliders with Collide and named blank materials with Paint, and fill serialized fields, private
 * ones too, through Set. Level gathers the renderers of the doors, key, glass and wall in one list
 * for the player's SonarSet. It builds the player and the Set object inactive and hands both to
 * the intro camera's FirstEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FingerSnap;
using MyUtility;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

namespace Example
{
    /// <summary>
    /// Builds the scenes the scripts expect and sets their serialized fields as a Unity scene
    /// would. Art and sounds are blank placeholders, named.
    /// </summary>
    static class Scenes
    {
        /// <summary>
        /// Height of the level's ground objects. Pausable sits at the origin, so objects under it
        /// keep these coordinates in the world too.
        /// </summary>
        const float Floor = 3;

        public static void Register()
        {
            SceneManager.Register("Level", Level);
            SceneManager.Register("GameOver", GameOver);
            SceneManager.Register("Title", () => { });
        }

        static void Level()
        {
            GameObject sound = Make("AudioManager", 0, 0, 0, null, "AudioManager");
            sound.AddComponent<AudioSource>();
            // Clips makes one clip per enum name in declaration order, so AudioManager's lookup by
            // enum value finds the matching name: SEType.Door, value 3, plays the clip named Door.
            Set(sound.AddComponent<AudioManager>(), "seClips", Clips<SEType>(), "bgmClips", Clips<BGMType>());
            Make("ExitObj", 0, 0, 0).AddComponent<ExitObj>();

            // UI
            Text doorText = Make("DoorText", 0, 0, 0).AddComponent<Text>();
            doorText.text = "It's locked.";
            doorText.enabled = false;
            Text sonarMessage = Make("SonarMessage", 0, 0, 0).AddComponent<Text>();
            sonarMessage.text = "Snap your fingers to hear the room.";
            // sonarMessage starts hidden. The TextItem built below shows it while the player
            // stands in the SonarText trigger.
            sonarMessage.enabled = false;
            Image panel = Make("ItemPanel", 0, 0, 0).AddComponent<Image>();
            panel.color = Color.clear;
            GameObject itemImage = new GameObject("ItemImage", typeof(RectTransform), typeof(Image), typeof(ItemFead));
            itemImage.GetComponent<Image>().enabled = false;
            ItemController itm = itemImage.AddComponent<ItemController>();
            itm.panel = panel;

            // Doors, the enemy and the player are parented here, so setting this object's
            // Pausable.pausing disables their scripts together.
            Transform pausable = Make("Pausable", 0, 0, 0, null, "Pausable").transform;
            pausable.gameObject.AddComponent<Pausable>();
            // Every renderer added here is swapped by the sonar. Only those added before the
            // player's SonarSet is built are included, since it takes a copy of the list.
            List<Renderer> level = new List<Renderer>();

            GameObject sonarText = Make("SonarText", 5, Floor, 0);
            // A trigger of radius 1 at x = 5. The player at the origin has radius 0.5 and is 5
            // away, more than 1.5, so the message does not show at start.
            Collide(sonarText, 1, true);
            TextItem sonarItem = Set(sonarText.AddComponent<TextItem>(), "text", sonarMessage);

            DoorControl door = MakeDoor("Door", 10, 0, pausable, FingerSnap.DoorType.Normal, FingerSnap.DoorState.Close, level);
            DoorControl lockedDoor = MakeDoor("LockedDoor", 15, 0, pausable, FingerSnap.DoorType.Big, FingerSnap.DoorState.Lock, level);
            GameObject key = Make("Key", 20, Floor, 0, null, "Key");
            Collide(key, 0.3f, true);
            level.Add(Paint(key, "Brass"));
            KeyAndDoorManager keys = Make("KeyAndDoorManager", 0, 0, 0).AddComponent<KeyAndDoorManager>();
            keys.doors = new List<DoorControl> { lockedDoor };
            keys.keys = new List<Key> { key.AddComponent<Key>() };
            keys.sprite = new Sprite { name = "KeySprite" };
            keys.itm = itm;

            GameObject glass = Make("Glass", 25, Floor, 0);
            // The solid, painted part is the child tagged Glass. Its renderer is in the sonar
            // list, and MaterialChange skips it once it is gone.
            GameObject plane = Make("GlassPlane", 0, 0, 0, glass.transform, "Glass");
            Collide(plane, 0.5f, false);
            level.Add(Paint(plane, "Glass"));
            GameObject split = new GameObject("GlassSplit");
            Paint(split, "BrokenGlass");
            // Taken out of the scene after painting, so GlassSplit exists only as a prefab for
            // GlassControl and is never updated or collided with.
            Engine.MakeAsset(split);
            Set(glass.AddComponent<GlassControl>(), "glassSplit", split);

            Collide(Make("Step", 30, Floor, 0, null, "Step"), 0.5f, true);

            // The enemy waits behind a wall that hides the rest of the level from it.
            GameObject wall = Make("Wall", 0, Floor, -50);
            // A solid sphere of radius 8 at z = -50. The segment from the enemy (z = -60) to the
            // player (z = 0) passes its centre, so NavMeshAgent.Raycast reports the way blocked.
            // The enemy, 10 from the centre, lies outside it, so the wall still counts.
            Collide(wall, 8, false);
            level.Add(Paint(wall, "Stone"));
            GameObject enemy = Make("Enemy", 0, Floor, -60, pausable, "Enemy");
            Collide(enemy, 0.5f, true);
            enemy.AddComponent<NavMeshAgent>().speed = 5;
            enemy.AddComponent<Animator>();
            enemy.AddComponent<EnemyController>().speed = 0.1f;
            Make("EnemyFacePoint", 0, 1.6f, 0.3f, enemy.transform, "EnemyFacePoint");
            Make("EnemySpot", 15, Floor, -60);

            string[] names = { "One", "Two", "Three" };
            TuningFork[] forks = new TuningFork[3];
            MaterialChange[] forkSets = new MaterialChange[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject fork = Make("TuningFork " + names[i], 5 * i, Floor, 10);
                Collide(fork, 1, true);
                forks[i] = Set(fork.AddComponent<TuningFork>(), "num", (TuningFork.TuningForkNum)i);
                // Each fork has its own MaterialChange and is not in the level list; the player's
                // TuningForkManager swaps these sets.
                forkSets[i] = Set(fork.AddComponent<MaterialChange>(), "renderers", new[] { Paint(fork, "Steel") },
                    "sonarMaterial", new Material { name = "ForkSonar" });
            }
            DoorControl forkDoor = MakeDoor("ForkDoor", 15, 10, pausable, FingerSnap.DoorType.Normal, FingerSnap.DoorState.Lock, level);
            Set(Make("TunigManager", 0, 0, 0).AddComponent<TunigManager>(), "tfs", forks, "dc", forkDoor);

            GameObject player = Make("Player", 0, Floor, 0, pausable, "Player");
            Collide(player, 0.5f, false);
            Set(player.AddComponent<ActionController>(), "doortext", doorText, "sonarTrrigetText", sonarItem);
            Set(player.AddComponent<TuningForkManager>(), "tuningForkSets", forkSets);
            player.AddComponent<FirstPersonController>();
            // The player camera is tagged MainCamera but stays inactive with the player, so
            // Camera.main gives the intro camera until the player is activated.
            Make("PlayerCamera", 0, 1.15f, 0, player.transform, "MainCamera").AddComponent<Camera>();
            GameObject arm = Make("Arm", 0.3f, 0.9f, 0.4f, player.transform);
            arm.AddComponent<Animator>();
            arm.AddComponent<ArmController>();
            Set(Make("SonarSet", 0, 0, 0, player.transform).AddComponent<MaterialChange>(), "renderers", level.ToArray(),
                "sonarMaterial", new Material { name = "Sonar" });
            Make("Sonar", 0, 0, 0, player.transform).AddComponent<Sonar>().transform.localScale = Vector3.zero;
            GameObject sensor = Make("Sensor", 0, 0, 0, player.transform);
            Collide(sensor, 1, true);
            sensor.AddComponent<Sensor>();
            // Built inactive: in the engine loop its scripts get no Awake or Start, and its
            // colliders join no triggers, until something activates it.
            player.SetActive(false);

            GameObject set = Make("Set", 0, 0, 0);
            Make("Lamp", 0, 6, 0, set.transform);
            set.SetActive(false);

            // The intro: the camera lies looking up beside the first pivot and ends at the player's eyes.
            GameObject pivot = Make("EventPivot", 0, 2.8f, 0);
            GameObject pivot2 = Make("EventPivot2", 0, 4.5f, 0);
            GameObject intro = Make("IntroCamera", -1, 2.8f, 0, null, "MainCamera");
            intro.transform.rotation = Quaternion.Euler(-80, 90, 0);
            intro.AddComponent<Camera>();
            Set(intro.AddComponent<FirstEvent>(), "eventPivot", pivot, "eventPivot2", pivot2, "rotateSpeed", 45f,
                "player", player, "set", set);
        }

        static void GameOver()
        {
            GameObject yesMan = Make("YesMan", 0, 0, 0);
            yesMan.AddComponent<Image>().sprite = new Sprite { name = "YesMan" };
            // Only YesMan's fade is switched on here. The GAME OVER text's FadeIn starts with
            // isFade false and stays clear until SetIsFade(true) is called on it.
            FadeIn yesManFade = Set(yesMan.AddComponent<FadeIn>(), "isFade", true);
            GameObject text = Make("GameOverText", 0, 0, 0);
            text.AddComponent<Text>().text = "GAME OVER";
            text.AddComponent<FadeIn>();
            text.AddComponent<GameOverScene>().yfadein = yesManFade;
        }

        static GameObject Make(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged")
        {
            GameObject o = new GameObject(name);
            o.tag = tag;
            // The parent is set before the position, so x, y and z are relative to the parent;
            // with no parent they are world coordinates.
            o.transform.parent = parent;
            o.transform.localPosition = new Vector3(x, y, z);
            return o;
        }

        /// <summary>
        /// Builds a solid door at Floor height under the given parent, adds its wood renderer to
        /// the sonar list, and sets its kind, starting state and an upward axis.
        /// </summary>
        static DoorControl MakeDoor(string name, float x, float z, Transform parent, FingerSnap.DoorType type, FingerSnap.DoorState state,
            List<Renderer> level)
        {
            GameObject o = Make(name, x, Floor, z, parent, "Door");
            Collide(o, 0.5f, false);
            level.Add(Paint(o, "Wood"));
            return Set(o.AddComponent<DoorControl>(), "type", type, "currentState", state, "axis", Vector3.up);
        }

        static void Collide(GameObject o, float radius, bool isTrigger)
        {
            Collider c = o.AddComponent<Collider>();
            c.radius = radius;
            c.isTrigger = isTrigger;
        }

        static Renderer Paint(GameObject o, string material)
        {
            Renderer r = o.AddComponent<Renderer>();
            r.material = new Material { name = material };
            return r;
        }

        static List<AudioClip> Clips<T>() where T : Enum
        {
            return Enum.GetNames(typeof(T)).Select(n => new AudioClip { name = n }).ToList();
        }

        // Sets serialized fields, public or not, given as name and value pairs.
        static T Set<T>(T target, params object[] fields) where T : Component
        {
            // Arguments alternate name and value, so their count must be even. GetField searches
            // T, the argument's static type, for a private or public instance field. A name it
            // does not find gives null and SetValue then fails, and each value must be assignable
            // to its field's type.
            for (int i = 0; i < fields.Length; i += 2)
            {
                FieldInfo f = typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                f.SetValue(target, fields[i + 1]);
            }
            return target;
        }
    }
}
