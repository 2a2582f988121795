// Scene 1, the car wash: the car drives in, the shop is cleaned (papers to the bin, nuts to the
// toolbox), soap bubbles grow on the car and are washed off, then the tools close and Next shows.
// The wash tools' own scripts are not in the project: their events are the moves' `send`s.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Host
    {
        /// <summary>
        /// Registers the car wash as level 1. Stage reads GameState and Stars reads the fill image,
        /// and both give null once the controller is missing or destroyed.
        /// </summary>
        [ModuleInitializer]
        internal static void RegisterWash() => Levels[1] = new Level { Build = BuildWash,
            Stage = () => CarWashMainControler._inst ? (object)CarWashMainControler._inst.GameState : null,
            Stars = () => CarWashMainControler._inst ? CarWashMainControler._inst.StarFillImage : null };

        static void BuildWash()
        {
            GameObject root = Make("CarWash");
            root.SetActive(false);
            GameObject star = StarPrefab(3f);

            // The car drives in on turning wheels; the bubbles sit on it.
            GameObject car = Make("Car", root, -16, -1);
            Add<Image>(car, i => i.sprite = new Sprite("car"));
            Add<TweenPosition>(car, t => { t.from = new Vector3(-16, -1, 0); t.to = new Vector3(0, -1, 0); t.duration = 2f; t.enabled = false; });
            List<TweenRotation> wheels = new List<TweenRotation>();
            foreach ((string name, float x) in new[] { ("WheelBack", -2.2f), ("WheelFront", 2.2f) })
            {
                GameObject wheel = Make(name, car, x, -1.2f);
                Add<Image>(wheel, i => i.sprite = new Sprite("wheel"));
                // Wheels turn to -1080 degrees on z, three turns, over 5 s. Unlike the car's
                // tween, these are not disabled here, and they reach the controller as TierTween,
                // back wheel first.
                wheels.Add(Add<TweenRotation>(wheel, t => { t.to = new Vector3(0, 0, -1080); t.duration = 5f; }));
            }
            GameObject bubbles = Make("Bubbles", car, 0, 0.5f);
            for (int n = 0; n < 6; n++)
            {
                // Bubbles run from x -3 in steps of 1.2 and alternate between y 0 and 0.8: n = 3
                // sits at (0.6, 0.8).
                GameObject bubble = Make("Bubble" + n, bubbles, -3f + 1.2f * n, n % 2 * 0.8f);
                Add<BoxCollider>(bubble, c => c.enabled = false);
                GameObject foam = Make("Foam", bubble);
                foam.transform.localScale = Vector3.zero;
                // Each foam starts at scale 0 with two disabled tweens, added in this order:
                // growing to full in 1 s, then shrinking back in 0.5 s.
                WashScale(foam, Vector3.zero, Vector3.one, 1f);
                WashScale(foam, Vector3.one, Vector3.zero, 0.5f);
                Add<Image>(Make("Soap", foam), i => i.sprite = new Sprite("soap"));
                Add<Image>(Make("White", foam), i => i.sprite = new Sprite("whiteBubble"));
            }
            GameObject water = Make("Water", root, 0, 1.5f);
            Add<Image>(water, i => { i.sprite = new Sprite("water"); i.color = new Color(1, 1, 1, 0.5f); });

            // The tools slide in on the side panel; the star meter is the fifth tool.
            GameObject panel = Make("SidePanel", root, 12, 0);
            Add<TweenPosition>(panel, t => { t.from = new Vector3(12, 0, 0); t.to = new Vector3(7.5f, 0, 0); t.duration = 0.5f; t.enabled = false; });
            List<GameObject> tools = new List<GameObject>();
            foreach ((string name, float y) in new[] { ("WaterTool", 3f), ("SoapTool", 1.5f), ("SpongeTool", 0f), ("ClothTool", -1.5f) })
            {
                GameObject tool = Make(name, panel, 0, y);
                Add<Image>(tool, i => i.sprite = new Sprite(name));
                tools.Add(tool);
            }
            // tools[2] is the sponge; its foam particles are a child of it.
            Add<ParticleSystem>(Make("SpongeFoam", tools[2]));
            GameObject meter = Make("StarMeter", root, -7, 4);
            tools.Add(meter);
            Add<ParticleSystem>(Make("StarParticle", meter));
            Image fill = Add<Image>(Make("StarFill", Make("StarBar", meter)), i => { i.sprite = new Sprite("starBar"); i.fillAmount = 0; });
            // All five, meter included, start inactive and at scale 0.
            foreach (GameObject tool in tools)
            {
                tool.transform.localScale = Vector3.zero;
                tool.SetActive(false);
            }

            // The shop's mess: papers go to the dustbin, nuts to the toolbox.
            List<GameObject> papers = new List<GameObject>(), nuts = new List<GameObject>();
            // Papers lie at x -6 to -2 and nuts at 1 to 3, along y -4; the lists reach the
            // controller as PaperGOList and NutGOList.
            for (int n = 0; n < 5; n++) papers.Add(WashImage("Paper" + n, root, -6f + n, -4f));
            for (int n = 0; n < 3; n++) nuts.Add(WashImage("Nut" + n, root, 1f + n, -4f));

            GameObject arrow = Make("Arrow", root);
            Add<Image>(Make("ArrowImage", arrow), i => i.sprite = new Sprite("arrow"));
            GameObject paperArrow = WashImage("PaperArrow", root, 0, 0), boltArrow = WashImage("BoltArrow", root, 0, 0);
            GameObject binArrow = WashImage("DustBinArrow", root, -7, -3), boxArrow = WashImage("ToolBoxArrow", root, 4.5f, -3);
            // All five arrows start hidden; the paper and bolt arrows are made at the origin.
            foreach (GameObject go in new[] { arrow, paperArrow, boltArrow, binArrow, boxArrow }) go.SetActive(false);

            GameObject next = WashImage("NextButton", root, 7, -4);
            Add<Button>(next);
            next.SetActive(false);
            GameObject manager = Make("WashManager", root);
            GameObject home = WashImage("HomeButton", manager, -7, -4);
            // The home button sits under the manager and is hidden by scale 0, not by being
            // inactive.
            home.transform.localScale = Vector3.zero;
            Button homeButton = Add<Button>(home);
            CarWashMainControler wash = Add<CarWashMainControler>(manager, c =>
            {
                c.MainCarGO = car;
                c.WaterGO = water;
                c.sidePannel = panel;
                c.ArrowGO = arrow;
                c.TierTween = wheels.ToArray();
                c.ToolsGOList = tools;
                c.BubbleObjectParent = bubbles;
                // Two star positions, at (-4, -4) and (2, -4), are made here only for the
                // controller's list.
                c.StarPos = new List<Transform> { Make("StarPos0", root, -4, -4).transform, Make("StarPos1", root, 2, -4).transform };
                c.StarGO = star;
                c.NextButton = next;
                c.MaxEngineState = 3;
                c.StarFillImage = fill;
                c.FirstPaperArrowGO = paperArrow;
                c.FirstBoltArrowGO = boltArrow;
                c.DustBinArrowGO = binArrow;
                c.ToolBoxArrowGO = boxArrow;
                c.PaperGOList = papers;
                c.NutGOList = nuts;
            });
            // The listener is added only after the controller exists, since the method group binds
            // to wash and needs a non-null instance.
            homeButton.onClick.AddListener(wash.OnHomeButtonClick);
            root.SetActive(true);
        }

        /// <summary>
        /// Returns the tween so a caller may keep it; the foam calls discard it.
        /// </summary>
        static TweenScale WashScale(GameObject go, Vector3 from, Vector3 to, float duration) =>
            Add<TweenScale>(go, t => { t.from = from; t.to = to; t.duration = duration; t.enabled = false; });

        /// <summary>
        /// A child with an Image whose sprite bears the object's own name.
        /// </summary>
        static GameObject WashImage(string name, GameObject parent, float x, float y)
        {
            GameObject go = Make(name, parent, x, y);
            Add<Image>(go, i => i.sprite = new Sprite(name));
            return go;
        }
    }
}
