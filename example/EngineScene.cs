// Scene 2, engine repair: the engine block with its targets, two tool sets, two wire puzzles, the star
// meter and the star prefab, with the wiring the scene file holds in Unity.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Host
    {
        /// <summary>
        /// Runs when the module loads, so Levels holds entry 2 before Host.Run checks for the
        /// scene. Stage and Stars read through EngineManager.instance_ and give null while no
        /// manager exists, which Status prints as "-".
        /// </summary>
        [ModuleInitializer]
        internal static void RegisterEngine() => Levels[2] = new Level { Build = BuildEngine,
            Stage = () => EngineManager.instance_ ? (object)EngineManager.instance_.currentTool_ : null,
            Stars = () => EngineManager.instance_ ? EngineManager.instance_.StarFillImage : null };

        static void BuildEngine() => EngineScene.Build();

        // The level's builders, in a class of their own so that their names stay apart from other levels'.
        static class EngineScene
        {
            internal static void Build()
            {
                // The root stays inactive while everything below is built and has its fields set,
                // and it is switched on only at the end of Build.
                GameObject root = Make("EngineCanvas");
                root.SetActive(false);
                // The manager's object also parents the home button further down.
                GameObject managerGO = Make("EngineManager", root);

                // The engine: battery terminals, targets, valves 0..7 in a row, dirt.
                GameObject block = Make("Engine", root);
                GameObject battery = Make("Battery", block, -5, 3);
                // The battery gets terminals without clamps: non-trigger colliders, an EngineTools
                // each and a hidden Clamped child.
                Terminals(battery, false);
                GameObject pressure = Target("EnginePressure", block, -3, 3);
                GameObject tank = Target("EngineOilTank", block, -1, 3);
                // The tank turns as a whole, while on the coolant head only its Cap child turns.
                Turns(tank);
                GameObject ac = Target("AC", block, 1, 3);
                GameObject head = Target("CoolantHead", block, 3, 3);
                Turns(Make("Cap", head));
                // Each broken wire is used twice: its Image goes into BrokenWireImage and its
                // object into EndPointRefrence.
                Image broken1 = Target("Broken1", block, -3, 0).GetComponent<Image>();
                Image broken2 = Target("Broken2", block, 3, 0).GetComponent<Image>();
                // Index 0 is the resting valve and index 1 the valve to turn; this same array is
                // handed to the manager as screwIt.
                Sprite[] screwIt = { new Sprite("valve"), new Sprite("valveToTurn") };
                Image[] valves = new Image[8];
                for (int i = 0; i < 8; i++)
                {
                    // The valves sit at x = -4.2 + 1.2 * i, so valve 0 is at -4.2 and valve 7 at
                    // 4.2, evenly around the centre. They are named "0" to "7", and the sprite
                    // that Target names after them is replaced on the next line.
                    valves[i] = Target(i.ToString(), block, -4.2f + 1.2f * i, 5, 0.5f).GetComponent<Image>();
                    valves[i].sprite = screwIt[0];
                    // Setting a component's tag sets the tag of its GameObject.
                    valves[i].tag = "Valve";
                    Make("Mark", valves[i].gameObject).SetActive(false);
                }
                List<GameObject> dirt = new List<GameObject>();
                for (int i = 0; i < 3; i++)
                {
                    // The three dirt patches sit at x -2, 0 and 2, each tagged Cloth and carrying
                    // a Sparkle particle child.
                    GameObject d = Target("Dirt" + i, block, -2 + 2 * i, 1, 0.6f);
                    d.tag = "Cloth";
                    Add<ParticleSystem>(Make("Sparkle", d));
                    dirt.Add(d);
                }

                // Meters, gauges and pour animations, shown by the tools.
                GameObject oilMeter = Meter("EngineOilMeter", root, -1, 1.5f);
                GameObject coolantMeter = Meter("CoolantMeter", root, 3, 1.5f);
                GameObject gauge = Make("ACGauge", root, 8, 3);
                // The gauge gets two position tweens on one object: the first slides it from (8,
                // 3) in to (1, 1.5), and the second slides it back out.
                Slide(gauge, new Vector3(8, 3, 0), new Vector3(1, 1.5f, 0));
                Slide(gauge, new Vector3(1, 1.5f, 0), new Vector3(8, 3, 0));
                Make("Needle", gauge);
                // The cans start inactive, and each carries an Animator.
                Image oilCan = Hidden("OilCan", root, -1, 4);
                Image coolantCan = Hidden("CoolantCan", root, 3, 4);
                Add<Animator>(oilCan.gameObject);
                Add<Animator>(coolantCan.gameObject);

                // Panels, the star meter and the tutorial arrow.
                GameObject shop = Make("ShopPanel", root, 0, 12);
                Slide(shop, new Vector3(0, 12, 0), new Vector3(0, 8, 0));
                GameObject toolsPanel = Make("ToolsPanel", root, 0, -8);
                // This tween is kept in a variable because its onFinished can only be wired once
                // the manager exists.
                TweenPosition toolsIn = Slide(toolsPanel, new Vector3(0, -8, 0), new Vector3(0, -5, 0));
                Slide(toolsPanel, new Vector3(0, -5, 0), new Vector3(0, -8, 0));
                GameObject starContainer = Make("StarContainer", root, 6, 7);
                // The star meter starts at scale zero, and its fill starts empty. Status reads
                // that fill through the level's Stars.
                starContainer.transform.localScale = Vector3.zero;
                Add<ParticleSystem>(Make("StarBurst", starContainer));
                Image starFill = Add<Image>(Make("StarFill", starContainer), i => i.fillAmount = 0);
                GameObject arrow = Make("Arrow", root);
                Add<Image>(Make("ArrowImage", arrow));
                arrow.SetActive(false);

                // The tools: two sets of four in one row, scaled in by SetupToolSet.
                GameObject jumpStart = Tool("JumpStart", root, 0, EngineManager.CurrentTool.jumpStartTool, withEngineTools: false);
                // The clamps share the terminals' names and Battery tag, but they have trigger
                // colliders and no EngineTools or Clamped child. They start inactive under the
                // jump start.
                Terminals(Hidden("Clamps", jumpStart, 0, 0).gameObject, true);
                GameObject pressureTool = Tool("Pressure", root, 1, EngineManager.CurrentTool.pressureTool);
                Make("Needle", pressureTool).transform.localEulerAngles = new Vector3(0, 0, 180);
                GameObject spanner = Tool("Spanner", root, 2, EngineManager.CurrentTool.spannerTool);
                GameObject oil = Tool("EngineOil", root, 3, EngineManager.CurrentTool.engineOil);
                GameObject acGas = Tool("A/CGas", root, 4, EngineManager.CurrentTool.aCGasTool);
                // The A/C gas tool fills in 2 seconds. The scanner's TimeToScan is 1 and the
                // coolant's is 2.
                acGas.GetComponent<EngineTools>().TimeToFillAC_Gas = 2f;
                Add<TweenScale>(Make("Hose", acGas), t => { t.enabled = false; t.to = new Vector3(1.2f, 1.2f, 1); });
                GameObject scanner = Tool("Scanner", root, 5, EngineManager.CurrentTool.scannerTool);
                scanner.GetComponent<EngineTools>().TimeToScan = 1f;
                Make("Effects", scanner).SetActive(false);
                GameObject coolant = Tool("Coolant", root, 6, EngineManager.CurrentTool.engineCoolant);
                coolant.GetComponent<EngineTools>().TimeToScan = 2f;
                GameObject cloth = Tool("Cloth", root, 7, EngineManager.CurrentTool.cloth);
                // The cloth is the only tool whose collider is not a trigger.
                cloth.GetComponent<BoxCollider>().isTrigger = false;

                GameObject next = Make("NextButton", root, 5, -3);
                Add<Button>(next);
                next.SetActive(false);
                GameObject home = Make("HomeButton", managerGO, -7, 7);
                // The home button starts at scale zero, and its click is wired at the end of
                // Build.
                home.transform.localScale = Vector3.zero;

                // Stars made from this prefab get a TimeToEnd of 2.
                GameObject star = StarPrefab(2f);

                // The manager is added after every object it refers to exists. Add runs the setter
                // right after AddComponent, so every field below is filled before Add returns.
                EngineManager m = Add<EngineManager>(managerGO, e =>
                {
                    e.StarFillImage = starFill;
                    e.StarGO = star;
                    e.mainEngineBlock = block;
                    e.shopPanel = shop;
                    e.toolsPanel = toolsPanel;
                    e.starContainer = starContainer;
                    e.ACFillGauge = gauge;
                    e.NextButton = next;
                    // The turning spanner and the two scanning images are extra hidden Images
                    // under the root.
                    e.PseduSppaner = Hidden("TurningSpanner", root, 0, 0).gameObject;
                    e.ArrowGO = arrow;
                    e.PsudoScanner1 = Hidden("Scanning1", root, -3, 0).gameObject;
                    e.PsudoScanner2 = Hidden("Scanning2", root, 3, 0).gameObject;
                    e.BrokenWireImage = new[] { broken1, broken2 };
                    e.FixedWireSprites = new[] { new Sprite("fixedWire1"), new Sprite("fixedWire2") };
                    // Seven end points, in this order: battery, pressure, oil tank, AC, the two
                    // broken wires and the coolant head. Index 0 is the battery and index 6 the
                    // coolant head.
                    e.EndPointRefrence = new List<GameObject> { battery, pressure, tank, ac, broken1.gameObject, broken2.gameObject, head };
                    e.CoolentMeter = coolantMeter;
                    // This takes the meter's own Image, not the Image of its Fill child.
                    e.engineOilMeter = oilMeter.GetComponent<Image>();
                    e.engineOilContainer = oilCan;
                    e.coolantContainer = coolantCan;
                    e.DirtGO = dirt;
                    e.MaxEngineState = 8;
                    e.jumpStartTool = jumpStart;
                    e.pressureTool = pressureTool;
                    e.spannerTool = spanner;
                    e.engineOil = oil;
                    e.aCGasTool = acGas;
                    e.scannerTool = scanner;
                    e.engineCoolant = coolant;
                    e.cloth = cloth;
                    e.valves = valves;
                    e.batteryClamp = new[] { new Sprite("clamp"), new Sprite("clampOn") };
                    e.screwIt = screwIt;
                });
                // The puzzles are built after the manager because each puzzle's WireJoinRefrence
                // points back to it.
                WirePuzzles(m, root);
                // When the tools panel finishes sliding in, the manager's SetupToolSet runs.
                toolsIn.onFinished.AddListener(m.SetupToolSet);
                Add<Button>(home).onClick.AddListener(m.OnHomeButtonClick);
                root.SetActive(true);
            }

            // Two wire puzzles that slide in over the engine: three wires (DragColliders) and their sockets.
            static void WirePuzzles(EngineManager m, GameObject root)
            {
                string[] colours = { "Red", "Green", "Blue" };
                // Row n gives each colour's socket y for puzzle n + 1. In puzzle 1, Red, Green and
                // Blue sockets sit at -1.5, 0 and 1.5. In puzzle 2 they sit at 0, 1.5 and -1.5.
                // The wires stay at 1.5, 0 and -1.5 in both puzzles.
                float[][] sockets = { new[] { -1.5f, 0f, 1.5f }, new[] { 0f, 1.5f, -1.5f } };
                m.WireJoinMiniGameGO = new GameObject[2];
                for (int n = 0; n < 2; n++)
                {
                    // Each puzzle starts inactive at x 20 and slides to the origin.
                    GameObject puzzle = m.WireJoinMiniGameGO[n] = Make("WirePuzzle" + (n + 1), root, 20, 0);
                    puzzle.SetActive(false);
                    GameObject drag = Make("DragColliders", puzzle);
                    // The draggable wires start inactive. TurnOnDragColliders, wired to the
                    // slide's onFinished, is the call that can switch them on.
                    drag.SetActive(false);
                    WireJoinRefrence r = Add<WireJoinRefrence>(puzzle, p =>
                    {
                        // GameInt is 1 for the first puzzle and 2 for the second.
                        p.GameInt = n + 1;
                        p.ParentManagerClass = m;
                        p.DragColliders = drag;
                        // All three arrays are indexed by colour: 0 Red, 1 Green, 2 Blue. The loop
                        // below fills them.
                        p.ColliderGO = new GameObject[3];
                        p.ObjectTurnOn = new GameObject[3];
                        p.ObjectTurnOff = new GameObject[3];
                    });
                    Slide(puzzle, new Vector3(20, 0, 0), Vector3.zero).onFinished.AddListener(r.TurnOnDragColliders);
                    for (int c = 0; c < 3; c++)
                    {
                        int colour = c;
                        // Gives y 1.5, 0 and -1.5 for c = 0, 1 and 2, the rows of the wires, the
                        // loose ends and the joined images.
                        float y = 1.5f - 1.5f * c;
                        // Each wire has a trigger collider under DragColliders. Its ColorInt
                        // equals the index of its socket in ColliderGO.
                        Add<WireJoinScript>(Target(colours[c] + "Wire", drag, -2, y, 0.5f, true), w => { w.ParentClass = r; w.ColorInt = colour; });
                        r.ColliderGO[c] = Target(colours[c] + "Socket", puzzle, 2, sockets[n][c], 0.5f);
                        // For each colour, a visible Loose object and a hidden Joined image are
                        // stored.
                        r.ObjectTurnOff[c] = Make(colours[c] + "Loose", puzzle, -1, y);
                        r.ObjectTurnOn[c] = Hidden(colours[c] + "Joined", puzzle, 0, y).gameObject;
                    }
                }
            }

            // An object with an Image and a box collider (trigger or not) of the given size.
            static GameObject Target(string name, GameObject parent, float x, float y, float size = 1f, bool trigger = false)
            {
                GameObject go = Make(name, parent, x, y);
                // The sprite is named after the object. The collider is a square of the given size
                // and is not a trigger unless asked.
                Add<Image>(go, i => i.sprite = new Sprite(name));
                Add<BoxCollider>(go, b => { b.size = new Vector3(size, size, 1); b.isTrigger = trigger; });
                return go;
            }

            // The battery's terminals, or the jump start's clamps of the same names and tag.
            static void Terminals(GameObject parent, bool clamps)
            {
                // Poles sit at x -0.5 for -ve and 0.5 for +ve, both tagged Battery, with 0.4
                // square colliders that are triggers only on the clamps.
                foreach (string pole in new[] { "-ve", "+ve" })
                {
                    GameObject t = Make(pole, parent, pole == "-ve" ? -0.5f : 0.5f, 0);
                    t.tag = "Battery";
                    Add<BoxCollider>(t, b => { b.size = new Vector3(0.4f, 0.4f, 1); b.isTrigger = clamps; });
                    // Clamps stop here, so only battery terminals get EngineTools and the hidden
                    // Clamped child.
                    if (clamps) continue;
                    Add<EngineTools>(t);
                    Make("Clamped", t).SetActive(false);
                }
            }

            // A tool in the tools row (slot 0..7), scaled 0 until its set is shown.
            static GameObject Tool(string name, GameObject parent, int slot, EngineManager.CurrentTool stage, bool withEngineTools = true)
            {
                GameObject go = Target(name, parent, -5.25f + 1.5f * slot, -5, 1f, true);
                // The tool stays at scale zero until it is scaled in.
                go.transform.localScale = Vector3.zero;
                Add<EngineToolsMotion>(go, t => t.IsCurrentTool = stage);
                if (withEngineTools) Add<EngineTools>(go);
                return go;
            }

            /// <summary>
            /// The object starts inactive. The Image is returned, so callers use its gameObject
            /// when they need the object.
            /// </summary>
            static Image Hidden(string name, GameObject parent, float x, float y)
            {
                GameObject go = Make(name, parent, x, y);
                go.SetActive(false);
                return Add<Image>(go);
            }

            static GameObject Meter(string name, GameObject parent, float x, float y)
            {
                GameObject go = Make(name, parent, x, y);
                // A meter starts at scale zero, with its own Image and a Fill child whose Image
                // starts empty.
                go.transform.localScale = Vector3.zero;
                Add<Image>(go);
                Add<Image>(Make("Fill", go), i => i.fillAmount = 0);
                return go;
            }

            // A tween the scene does not play at start.
            static TweenPosition Slide(GameObject go, Vector3 from, Vector3 to) =>
                Add<TweenPosition>(go, t => { t.enabled = false; t.from = from; t.to = to; });

            // Two rotations: open, then close.
            static void Turns(GameObject go)
            {
                // The first tween opens to 90 degrees, and the second starts from 90 to close.
                Add<TweenRotation>(go, t => { t.enabled = false; t.to = new Vector3(0, 0, 90); });
                Add<TweenRotation>(go, t => { t.enabled = false; t.from = new Vector3(0, 0, 90); });
            }
        }
    }
}
