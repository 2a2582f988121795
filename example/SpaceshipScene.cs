// Scene 5, the spaceship garage: the spaceship's spots and panels, the tool bar, the garbage, the
// scanner's two join popups, and the managers' arrays as CollisionDetectionGarage reads them.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Host
    {
        /// <summary>
        /// Registers the garage as level 5 with a Stage only; unlike the wash and the paint shop,
        /// it gives no Stars.
        /// </summary>
        [ModuleInitializer]
        internal static void RegisterSpaceship() => Levels[5] = new Level { Build = BuildSpaceship,
            Stage = () => GarageManager._instance ? (object)GarageManager._instance.currentState : null };

        static void BuildSpaceship()
        {
            GameObject root = Make("GarageManager");
            // The root stays inactive while the tree is built. The managers are added last, after
            // every object they point to, and then the root is switched on.
            root.SetActive(false);
            GameObject ship = Make("Spaceship", root);
            // The hull: 3 rows of 4 spots for the shop liquid (clear at start); 7 rows of 8 dust spots.
            for (int r = 0; r < 3; r++)
            {
                GameObject row = Make("HullRow" + (r + 1), ship, -4, 4 - 0.5f * r);
                // Rows sit at y 4, 3.5 and 3 and are numbered 4r + i + 1 row by row: r = 1, i = 2
                // is _Shop_Mod_Collider7 at x 0.125, 0.2 wide and at alpha 0.
                for (int i = 0; i < 4; i++) Spot("_Shop_Mod_Collider" + (4 * r + i + 1), row, (i - 1.5f) * 0.25f, 0, 0.2f, 0);
            }
            for (int r = 0; r < 7; r++)
            {
                GameObject row = Make("DustRow" + (r + 1), ship, 4, 4 - 0.5f * r);
                // All 56 dust spots share one name; x runs from -0.875 to 0.875 in steps of 0.25.
                for (int i = 0; i < 8; i++) Spot("_Spot_Dust", row, (i - 3.5f) * 0.25f, 0, 0.2f);
            }
            // ColliderElements holds only the indices the code reads: panel 2 (7) turns into hammer spot 1
            // (15, then 16 hammered), the spring's popup brings hammer spot 2 (17, then 18), the
            // scanner's spring (26) and wire (27, then 28).
            GameObject[] colliders = new GameObject[29];
            for (int i = 1; i <= 5; i++)
            {
                // Panels sit at x -4 to 4, 2 apart. Panel 2, at (-2, 0), shares its place with the
                // hammer spot and hammered panel put in slots 15 and 16.
                GameObject panel = Spot("_Damaged_panel_Collider" + i, ship, 2 * i - 6, 0);
                if (i == 2) colliders[7] = panel;
            }
            colliders[15] = Hidden(Spot("_Hammer_Collider1", ship, -2, 0));
            colliders[16] = Hidden(Make("_Hammered_Panel1", ship, -2, 0));
            colliders[17] = Hidden(Spot("_Hammer_Collider2", ship, 0, 2));
            colliders[18] = Hidden(Make("_Hammered_Panel2", ship, 0, 2));
            colliders[26] = Spot("_Scanner_Spring_Collider", ship, -2, 2);
            colliders[27] = Spot("_Scanner_Wire_Collider", ship, 2, 2);
            // The scanner wire spot gets a disabled TweenScale, like the first two glass spots
            // below, and the repaired wire is made at the same point, (2, 2).
            Add<TweenScale>(colliders[27], t => t.enabled = false);
            colliders[28] = Hidden(Make("_Wire_Repaired", ship, 2, 2));
            for (int i = 1; i <= 4; i++)
            {
                GameObject glass = Spot("_Damaged_glass_Collider" + i, ship, 2 * i - 5, -1.5f);
                if (i <= 2) Add<TweenScale>(glass, t => t.enabled = false);
            }
            Spot("_Oil_First_Collider1", ship, -2, -3);
            Spot("_Oil_Second_Collider2", ship, 0, -3);
            Spot("_Oil_Third_Collider3", ship, 2, -3);
            // The spray spot is 1 by 1 and starts clear, like the hull's shop spots.
            Spot("_Paint_Spray_Active", ship, 0, 3.5f, 1, 0);
            Spot("_floor_garbage", root, -5, -3);

            // The tool bar (bottomElemetns); the code shows the later tools, the garbage and the vacuum.
            // The shop liquid and the sponge are wide: they cover a row of spots at once.
            GameObject bar = Make("Tools", root, 0, -6);
            string[] names = { "_Liguid_Shop", "_Sponze", "_Welding_Machine", "_scanner", "_Silicon_Tube", "_Hammer",
                "_Paint_Spray_Bottle", "_Brush_Oil", "Garbage", "_Vaccum" };
            GameObject[] bottom = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // Index 8 is a plain holder under root, not a draggable tool. The rest are spaced
                // 1.5 apart from x -6, and the first two get a 2 by 0.4 collider.
                bottom[i] = i == 8 ? Make("Garbage", root) : Tool(names[i], bar, 1.5f * i - 6, 0, i < 2 ? 2 : 1, i < 2 ? 0.4f : 1);
                // Only indices 0 to 2 stay active, so the garbage holder, with its bin and pieces,
                // starts hidden too.
                if (i > 2) bottom[i].SetActive(false);
            }
            // The hammer, index 5, gets a disabled Animator; the vacuum, index 9, gets a looping
            // two-second clip.
            Add<Animator>(bottom[5], a => a.enabled = false);
            Add<AudioSource>(bottom[9], s => { s.clip = new AudioClip("vacuum", 2); s.loop = true; });
            Spot("_bin_Box", bottom[8], 5, -4.5f);
            string[] garbage = { "_Bottle", "_Paper_garbage_first", "_paper_garbage_second", "_paper_garbage_Third",
                "_paper_garbage_fourth", "_paper_garbage_five" };
            GameObject[] pieces = new GameObject[6];
            // The garbage pieces are draggable tools too, 1.5 apart from x -6 to 1.5.
            for (int i = 0; i < 6; i++) pieces[i] = Tool(garbage[i], bottom[8], 1.5f * i - 6, -4.5f);

            // The scanner's popups: drag each piece onto its blank to join the cut spring or wire.
            GameObject springs = Hidden(Make("SpringJoinPopup", root));
            GameObject wires = Hidden(Make("WireJoinPopup", root));
            GameObject[] cut = new GameObject[5], joined = new GameObject[5];
            string[] blanks = { "_Meet_blank_collider", "_Meet_Second_Collider", "Blank_collider_Red", "Blank_collider_green", "Blank_collider_Yellow" };
            string[] drags = { "_Drag_Object", "_Drag_Second", "DragObject_Red", "DragObject_Green", "DragObject_Yellow" };
            string[] parts = { "Spring_First", "Spring_Second", "Wire_Red", "Wire_Green", "Wire_Yellow" };
            for (int i = 0; i < 5; i++)
            {
                GameObject popup = i < 2 ? springs : wires;
                // The springs go to their popup at x -2 and 2 (4i - 2), and the three wires go to
                // theirs at -3, 0 and 3 (3i - 9).
                float x = i < 2 ? 4 * i - 2 : 3 * i - 9;
                // For each part, the cut piece shows and the joined one hides at the same point,
                // where its blank spot also sits; the draggable piece is five units lower.
                cut[i] = Make("_cut_" + parts[i], popup, x, 1);
                joined[i] = Hidden(Make("_joined_" + parts[i], popup, x, 1));
                Spot(blanks[i], popup, x, 1);
                Tool(drags[i], popup, x, -4);
            }

            GameObject scannerLight = Hidden(Make("ScannerLight", root));
            GameObject[] hands = new GameObject[13];
            // Only hands 0 and 1 start shown.
            for (int i = 0; i < 13; i++) hands[i] = Hidden(Make("Hand" + i, root), i < 2);
            // Only slots 0 and 3 are filled; 1 and 2 stay null.
            GameObject[] effects = new GameObject[4];
            effects[0] = Make("ShopLiquidEffect", root);
            effects[3] = Hidden(Make("WeldingSparks", root));

            Add<GarageManager>(root);
            Add<GarageAlienshipWash>(root, w =>
            {
                w.prefab = Hidden(Make("Foam", ship));
                w.particleEffects = effects;
                w.bottomElemetns = bottom;
                w.handForTut = hands;
                w.ColliderElements = colliders;
                w.binGarbage = pieces;
            });
            Add<GarageUiManager>(root, u =>
            {
                u._color_change_Scanner = scannerLight;
                u._spring_Join_Popup = springs;
                u._wire_Join_Popup = wires;
            });
            Add<MainMenu>(root, m => m.spaceship_Repair = ship);
            // The pairs follow the arrays' order: 0 and 1 are the springs, and 2 to 4 are the red,
            // green and yellow wires.
            Add<Scan>(root, s =>
            {
                s._cut_Spring_First = cut[0]; s._joined_Spring_First = joined[0];
                s._cut_Spring_Second = cut[1]; s._joined_Spring_Second = joined[1];
                s._cut_Wire_Red = cut[2]; s._joined_Wire_Red = joined[2];
                s._cut_Wire_Green = cut[3]; s._joined_Wire_Green = joined[3];
                s._cut_wire_Yellow = cut[4]; s._joined_Wire_Yellow = joined[4];
            });
            root.SetActive(true);
        }

        /// <summary>
        /// Returns the same object, so making and hiding fit in one expression; shown defaults to
        /// false.
        /// </summary>
        static GameObject Hidden(GameObject go, bool shown = false)
        {
            go.SetActive(shown);
            return go;
        }

        // A spot the tools work on: an Image (alpha at start) with a size × size collider.
        static GameObject Spot(string name, GameObject parent, float x, float y, float size = 1, float alpha = 1)
        {
            GameObject go = Make(name, parent, x, y);
            // The sprite bears the spot's own name; at alpha 0 the spot is invisible while its
            // size by size collider stays on.
            Add<Image>(go, i => { i.sprite = new Sprite(name); i.color = new Color(1, 1, 1, alpha); });
            Add<BoxCollider>(go, c => c.size = new Vector3(size, size, 1));
            return go;
        }

        // A tool or puzzle piece: Move drags it, its trigger collider runs CollisionDetectionGarage.
        static GameObject Tool(string name, GameObject parent, float x, float y, float width = 1, float height = 1)
        {
            GameObject go = Make(name, parent, x, y);
            Add<Image>(go, i => i.sprite = new Sprite(name));
            // Each piece gets its own empty listOfSpots, not a shared list.
            Add<BoxCollider>(go, c => { c.isTrigger = true; c.size = new Vector3(width, height, 1); });
            Add<Move>(go);
            Add<CollisionDetectionGarage>(go, c => c.listOfSpots = new List<GameObject>());
            return go;
        }
    }
}
