// The paint shop (scene 4): the car drives in, then spray, buffer, polish and new tyres.
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class Host
    {
        /// <summary>
        /// Runs when the module loads, before the program's top-level code, and registers the paint
        /// shop as level 4. Stage and Stars test the manager with Unity's object-to-bool
        /// conversion, so a missing or destroyed manager gives null. The (object) cast gives the
        /// conditional one type that both a GameState value and null fit.
        /// </summary>
        [ModuleInitializer]
        internal static void RegisterPaint() => Levels[4] = new Level { Build = PaintScene.Build,
            Stage = () => CarPaintManager.instance_ ? (object)CarPaintManager.instance_.CurrentGameState : null,
            Stars = () => CarPaintManager.instance_ ? CarPaintManager.instance_.StarFillImage : null };

        // The level's builders, in a class of their own so that their names stay apart from other levels'.
        static class PaintScene
        {
            /// <summary>
            /// Parallel to PaintColours and to the sprite names built in Build: index 1 is "Blue",
            /// which gives the sprites "bottleBlue" and "carBlue" and the colour (0, 0, 1, 0).
            /// </summary>
            static readonly string[] Colours = { "Red", "Blue", "Green", "Yellow" };
            static readonly Color[] PaintColours = { new Color(1, 0, 0, 0), new Color(0, 0, 1, 0), new Color(0, 1, 0, 0), new Color(1, 1, 0, 0) };

            public static void Build()
            {
                GameObject star = StarPrefab(2f);

                GameObject root = Make("Canvas");
                // The root stays inactive while everything under it is made and wired. It is
                // switched on only at the end, after every manager field and the Share buttons are
                // set.
                root.SetActive(false);
                GameObject managerGO = Make("CarPaintManager", root);
                CarPaintManager m = Add<CarPaintManager>(managerGO);
                Clicks(Make("HomeButton", managerGO, -8, 4.5f), m.OnHomeButtonClick);

                // The car drives in with its wheels turning; the old paint gives way to the new.
                GameObject car = Make("Car", root, -14, 0);
                // Build keeps no reference to this tween; its only hook is onFinished, which calls
                // Setuptween when the drive-in ends.
                Add<TweenPosition>(car, t => { t.from = car.transform.localPosition; t.to = Vector3.zero; t.duration = 2f; t.enabled = false; }).onFinished.AddListener(m.Setuptween);
                m.oldPaint = Picture("OldPaint", car, 0, 0, "carOld");
                m.frontTire = Wheel("FrontTire", car, 2.5f);
                m.rearTire = Wheel("RearTire", car, -2.5f);
                m.newPaint = Picture("NewPaint", car, 0, 0, "none");
                m.newPaint.color = new Color(1, 1, 1, 0);
                // 26 spots in two rows of 13, 0.5 apart: the spray's and the buffer's box covers three columns.
                GameObject spots = Make("Spots", car);
                for (int i = 0; i < 26; i++)
                {
                    // Column i % 13 gives x from -3 to 3 in steps of 0.5, and the first 13 spots
                    // take the upper row: i = 14 is column 1, at (-2.5, -0.5).
                    Image p = Picture("P", spots, -3 + (i % 13) * 0.5f, i < 13 ? 0.5f : -0.5f, "spot");
                    Add<BoxCollider>(p.gameObject, c => { c.size = new Vector3(0.4f, 0.4f, 1); c.enabled = false; }); // on when the paint menu opens
                    m.pObjects.Add(p);
                }
                for (int i = 0; i < 8; i++)
                {
                    // Four columns 2 apart in two rows: i = 5 becomes Shine6 at (-1, -1.5).
                    GameObject shine = Make("Shine" + (i + 1), car, -3 + (i % 4) * 2, i < 4 ? 1.5f : -1.5f);
                    shine.tag = "Shine";
                    Add<BoxCollider>(shine, c => c.size = new Vector3(0.6f, 0.6f, 1));
                    Add<ParticleSystem>(Make("Sparkle", shine));
                }

                // The side panel slides in (then the tools appear) and out at the end.
                GameObject side = Make("SidePanel", root, 12, 0);
                m.SidePanel = side;
                m.shopPanel = Add<TweenPosition>(side, t => { t.from = side.transform.localPosition; t.to = new Vector3(8, 0, 0); t.duration = 2.5f; t.enabled = false; });
                m.shopPanel.onFinished.AddListener(m.SetupToolSet);
                // A second tween on the same panel slides it back from 8 to 12 in one second;
                // Build keeps no reference to it.
                Add<TweenPosition>(side, t => { t.from = new Vector3(8, 0, 0); t.to = new Vector3(12, 0, 0); t.duration = 1f; t.enabled = false; });

                // Spray and tyre tools pass no drag state, so they get no PaintTools or collider;
                // a click opens the colour or tyre menu instead.
                m.sprayTool = Clicks(Tool("SprayTool", root, 8, 3), () => m.PaintSelectionMenu(true));
                m.SpraySelectedParticle = Add<ParticleSystem>(Make("SprayParticle", m.sprayTool));
                m.bufferTool = Tool("Buffer", root, 8, 1, CarPaintManager.GameState.Buffer);
                Add<Rotate>(Make("Pad", m.bufferTool), r => r.enabled = false);
                Make("Wire", m.bufferTool).SetActive(false);
                m.polishTool = Tool("Polish", root, 8, -1, CarPaintManager.GameState.Polish);
                m.tireChangeTool = Clicks(Tool("TireTool", root, 8, -3), () => m.TireSelectionMenu(true));
                m.sprayBottleGO = Tool("SprayBottle", root, 5, 3, CarPaintManager.GameState.Spray);
                m.sprayBottleGO.SetActive(false);
                m.sprayBottle = Add<Image>(m.sprayBottleGO);

                m.starCollector = Make("StarCollector", root, -7, 4);
                m.starCollector.transform.localScale = Vector3.zero;
                Add<ParticleSystem>(Make("StarParticle", m.starCollector));
                m.StarFillImage = Picture("StarFill", m.starCollector, 0, 0, "starFill");
                m.StarFillImage.fillAmount = 0;
                m.starPrefab = star;
                m.MaxEngineState = 4;
                m.ArrowGO = Make("Arrow", root);
                Picture("ArrowImage", m.ArrowGO, 0, 0, "arrow");
                m.ArrowGO.SetActive(false);

                // The colour and tyre menus: a button for each choice.
                m.paintColor = PaintColours;
                m.paintBottle = new Sprite[4];
                m.carPaint = new Sprite[4];
                m.paintSelectionPanel = Menu("PaintMenu", root);
                for (int k = 0; k < 4; k++)
                {
                    // A fresh copy is made on each pass because the lambda captures a variable and
                    // the loop's own k ends at 4. Capturing k would make every button pass 4, past
                    // the four colours.
                    int colour = k;
                    m.paintBottle[k] = new Sprite("bottle" + Colours[k]);
                    m.carPaint[k] = new Sprite("car" + Colours[k]);
                    Clicks(Make(Colours[k], m.paintSelectionPanel, -3 + k * 2, 0), () => m.ChangePaintColor(colour));
                }
                m.tires = new Sprite[3];
                m.tireSelectionPanel = Menu("TyreMenu", root);
                for (int k = 0; k < 3; k++)
                {
                    int tyre = k;
                    m.tires[k] = new Sprite("tyre" + k);
                    Clicks(Make("Tyre" + k, m.tireSelectionPanel, -2 + k * 2, 0), () => m.ChangeTires(tyre));
                }

                // The level-end buttons.
                GameObject next = Clicks(Make("Next", root, 2, -4), CarGameMainController.instance_.LoadNextLevel);
                GameObject menu = Clicks(Make("Menu", root, -2, -4), m.OnHomeButtonClick);
                // Next's listener was bound to the CarGameMainController instance that existed
                // when Build ran, so one must be registered by then. Next and Menu stay hidden
                // until Share.SetButtons activates them.
                next.SetActive(false);
                menu.SetActive(false);
                Add<Share>(Make("Share", root), s => s.Buttons = new[] { next, menu });
                m.GameLevel = 4;
                root.SetActive(true);
            }

            /// <summary>
            /// An Image on a new child of parent, whose sprite is a fresh Sprite named by the
            /// sprite argument, not by the object.
            /// </summary>
            static Image Picture(string name, GameObject parent, float x, float y, string sprite)
            {
                return Add<Image>(Make(name, parent, x, y), i => i.sprite = new Sprite(sprite));
            }

            /// <summary>
            /// Returns the same object, so Clicks can wrap Make or Tool and its result can still be
            /// stored.
            /// </summary>
            static GameObject Clicks(GameObject go, UnityAction click)
            {
                Add<Button>(go).onClick.AddListener(click);
                return go;
            }

            static Image Wheel(string name, GameObject car, float x)
            {
                Image wheel = Picture(name, car, x, -1.8f, "tyreOld");
                // The tween turns the wheel to -1080 degrees on z, three full turns, over 3 s, and
                // starts disabled; wheels sit 1.8 below the car's centre.
                Add<TweenRotation>(wheel.gameObject, t => { t.to = new Vector3(0, 0, -1080); t.duration = 3f; t.enabled = false; });
                return wheel;
            }

            // A tool, hidden (scale 0) until SetupToolSet; drag tools carry PaintTools.
            static GameObject Tool(string name, GameObject root, float x, float y, CarPaintManager.GameState? drag = null)
            {
                GameObject tool = Make(name, root, x, y);
                tool.transform.localScale = Vector3.zero;
                if (drag == null) return tool;
                Add<PaintTools>(tool);
                Add<PaintToolsMotion>(tool, t => t.IsCurrentTool = drag.Value);
                // Every drag tool's collider is a trigger except the one named Polish, which is
                // picked out by its name.
                Add<BoxCollider>(tool, c => c.isTrigger = name != "Polish");
                return tool;
            }

            // A menu: an inactive holder with the panel (scale 0) that the manager scales up.
            static GameObject Menu(string name, GameObject root)
            {
                GameObject holder = Make(name, root);
                holder.SetActive(false);
                // Both the inactive holder and the panel's scale 0 must be undone for the menu to
                // show; Build stores the panel, not the holder.
                GameObject panel = Make(name + "Panel", holder);
                panel.transform.localScale = Vector3.zero;
                return panel;
            }
        }
    }
}
