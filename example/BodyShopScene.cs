// The body shop (scene 3): the car with its tyres and nuts, weld spots, dents, cracks with silicon
// drops, the oil spill and tank, the two tool sets, the tyre menu, the pressure gauge and the star
// meter, wired as the scene file wires them. The tools sit at the left, the car to their right.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Host
    {
        [ModuleInitializer]
        internal static void RegisterBody() => Levels[3] = new Level { Build = BuildBody,
            Stage = () => CarBodyShopManager._instance ? (object)CarBodyShopManager._instance.currentStates : null,
            Stars = () => CarBodyShopManager._instance ? CarBodyShopManager._instance.StarFillImage : null };

        static void BuildBody()
        {
            GameObject root = Make("BodyShop");
            root.SetActive(false);
            CarBodyShopManager m = Add<CarBodyShopManager>(root, c => Clips(c));
            m.MaxEngineState = 8;
            Add<Button>(Make("HomeButton", root)).onClick.AddListener(m.OnHomeButtonClick);
            m.shutter = Make("Shutter", root);
            Add<TweenPosition>(m.shutter, t => { t.to = new Vector3(0, 12); t.enabled = false; }).onFinished.AddListener(m.AfterShutterInit);
            m.bodyShopBoard = Make("BodyShopBoard", root, 0, 8);
            Add<TweenPosition>(m.bodyShopBoard, t => { t.from = new Vector3(0, 8); t.to = new Vector3(0, 5); t.enabled = false; });
            m.toolsPanel = Make("ToolsPanel", root, -14, 0);
            Add<TweenPosition>(m.toolsPanel, t => { t.from = new Vector3(-14, 0); t.to = new Vector3(-9, 0); t.enabled = false; }).onFinished.AddListener(m.SetupToolSet);
            Add<TweenPosition>(m.toolsPanel, t => { t.from = new Vector3(-9, 0); t.to = new Vector3(-14, 0); t.enabled = false; });

            // The tools first (GameObject.Find("Hammer") finds the tool, not a dent's Hammer): the first set,
            // the pump's Button that shows its wire, the fuel handle, and the second set.
            m.gunTool = Tool("Gun", root, 3);
            m.airPumpTool = Make("AirPump", root, -7.5f, 1.5f);
            m.airPumpBtn = Tool("AirPumpWire", root, 0);
            Make("Image", m.airPumpBtn).SetActive(false);
            m.airPumpBtn.SetActive(false);
            m.weldingTool = Tool("Welding", root, -1.5f);
            GameObject flame = Make("Flame", m.weldingTool);
            Make("Spark", flame).SetActive(false);
            Make("Glow", flame).SetActive(false);
            flame.SetActive(false);
            m.petrolHandleTool = Tool("Handle", root, -3.5f);
            Add<Image>(Make("Nozzle", m.petrolHandleTool));
            Add<Image>(Make("Hose", m.petrolHandleTool, 0, 0.5f)).gameObject.SetActive(false);
            GameObject pipe = Make("Pipe", m.petrolHandleTool, 0.5f, 0);
            Add<Image>(pipe);
            Add<Image>(Make("Drip", pipe));
            pipe.SetActive(false);
            GameObject gauge = Make("FuelGauge", m.petrolHandleTool, 0, -1);
            gauge.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            Make("Needle", gauge).transform.localEulerAngles = new Vector3(0, 0, 346);
            m.petrolHandleTool.GetComponent<OtherObjectCollison>().TimeToFillFuel = 5;
            m.hammerTool = Tool("Hammer", root, 3);
            m.hammerTool.GetComponent<OtherObjectCollison>().TimeToFillFuel = 1;
            Add<Animator>(m.hammerTool);
            m.siliconTubeTool = Tool("SiliconTube", root, 1.5f);
            m.bufferTool = Tool("BufferMachine", root, 0);
            Add<Rotate>(Make("Pad", m.bufferTool), r => r.enabled = false);
            Make("Foam", Make("Wire", m.bufferTool)).SetActive(false);
            m.vaccumTool = Tool("Vaccum", root, -1.5f);
            m.PsudoHammer = Make("PsudoHammer", root);
            Add<HammerSoundScript>(m.PsudoHammer);
            m.PsudoHammer.SetActive(false);
            m.PsudofuelGO = Make("PsudoFuel", root);
            m.PsudofuelGO.SetActive(false);

            // Tyres: a damaged one at first; the menu offers tyres 1..5 (N.1 flat, N.2 fitted, N.3 pumped).
            m.tires = new List<Sprite>();
            for (int n = 1; n <= 5; n++)
                for (int k = 1; k <= 3; k++) m.tires.Add(new Sprite("tyre" + n + "." + k));
            GameObject car = Make("Car", root);
            m.tireRenderer = new[] { Tyre("FrontTire", car, 5), Tyre("RearTire", car, -4) };
            m.Nuts = new List<GameObject>();
            for (int i = 0; i < 4; i++)
            {
                GameObject nut = Target("Nut" + i, m.tireRenderer[i / 2].gameObject, i % 2 == 0 ? -0.6f : 0.6f, -0.3f, 0.3f);
                nut.GetComponent<BoxCollider>().isTrigger = true;
                Add<Animator>(nut);
                Add<NutScript>(nut, s => { s.ScrewInt = i; s.FallSpeed = 2; });
                m.Nuts.Add(nut);
            }
            m.NutBool = new bool[4];

            // Weld spots, then the dents: Fender, Bonnet, Roof (its mended image is child 0) and the
            // bumper's 1 and 2 (the bumper's children: both dents, 1 mended, 2 mended, all mended).
            m.WeldingPositions = new List<GameObject>();
            float[] welds = { -2, 0.5f, 0, 2, 1.5f, 0.3f, 3, 2.5f, -3.5f, -1 };
            for (int i = 0; i < welds.Length; i += 2)
                m.WeldingPositions.Add(Target("Weld" + i / 2, car, welds[i], welds[i + 1], 1, "Welding", 0.2f));
            m.HammerPositions = new List<GameObject> { Dent("Fender", car, 4, 1), Dent("Bonnet", car, 6, 2), Dent("Roof", car, 1, 3.5f, true) };
            GameObject bumper = Make("Bumper", car, 8.5f, -1.25f);
            Add<Image>(Make("Dented", bumper));
            m.HammerPositions.Add(Dent("1", bumper, 0, 0.75f));
            m.HammerPositions.Add(Dent("2", bumper, 0, -0.75f));
            Faded(Make("Mended", bumper));
            Faded(m.HammerPositions[3]);
            Faded(m.HammerPositions[4]);
            m.dirtLayer = new[] { Add<Image>(Make("RoofDirt", car, 1, 3.5f)), Faded(Make("RoofShine", car, 1, 3.5f)) };

            // Cracks (Image, collider, CrackScript) with twelve silicon drops each, two levels down.
            m.CrackGOList = new List<GameObject>();
            float[] cracks = { -1, -2, 1.5f, -1.2f, 2.5f, 1.5f, -2.5f, 2.8f };
            for (int i = 0; i < cracks.Length; i += 2)
            {
                GameObject crack = Target("Crack", car, cracks[i], cracks[i + 1], 0.6f);
                GameObject drops = Make("Drops", crack);
                List<GameObject> list = new List<GameObject>();
                for (int d = 0; d < 12; d++) list.Add(Target("Drop", drops, -0.225f + 0.15f * (d % 4), -0.15f + 0.15f * (d / 4), 1, "Drop", 0.1f));
                Add<CrackScript>(crack, s => s.DropList = list);
                m.CrackGOList.Add(crack);
            }
            m.CrackForSilicon = new List<GameObject>(m.CrackGOList);
            m.oilTank = Target("OilTank", car, -5.5f, 1, 0.6f);
            Add<ButtonBehaviour>(m.oilTank);
            Make("FuelCap", m.oilTank).SetActive(false);
            m.OilSpill = Target("SpilledOil", root, 0, -4.5f, 2, null, 0.5f);
            Add<OilDropScript>(Make("OilDrip", root, 0, -3.5f), s => s.MainClass = m);

            // The tyre menu, the pump's gauge (TyreAir) and the arrow.
            m.tyresSelectionPanel = Make("TyreMenu", root, 0, 2);
            TyreSelection menu = Add<TyreSelection>(m.tyresSelectionPanel);
            for (int n = 1; n <= 5; n++)
            {
                int tyre = n;
                Add<Button>(Make("Tyre" + n, m.tyresSelectionPanel, 2 * n - 6, 0)).onClick.AddListener(() => m.TyreSelectionInput(tyre));
            }
            Add<Button>(Make("Cross", m.tyresSelectionPanel, 5, 2)).onClick.AddListener(menu.CrossBtn);
            m.tyresSelectionPanel.SetActive(false);
            Add<Button>(m.airPumpTool).onClick.AddListener(menu.AirPumpBtnCLick);
            m.aircheckTyre = Make("AirCheck", root, 1, -1);
            m.PressureClass = Add<TyreAir>(m.aircheckTyre, t => Clips(t));
            Add<AudioSource>(m.aircheckTyre, a => a.clip = m.PressureClass.PressureClip);
            m.psiSprites = new[] { new Sprite("psi0"), new Sprite("psi1"), new Sprite("psi2") };
            Add<Image>(Make("Psi", m.aircheckTyre), i => i.sprite = m.psiSprites[0]);
            m.PressureClass.text = Add<Text>(Make("PsiText", m.aircheckTyre));
            m.aircheckTyre.SetActive(false);
            m.ArrowGO = Make("Arrow", root);
            Add<Image>(Make("ArrowImage", m.ArrowGO));
            m.ArrowGO.SetActive(false);

            // The star meter (child 0 its particles), the Next button, and the star prefab.
            m.starContainer = Make("StarMeter", root, 8, 5);
            m.starContainer.transform.localScale = new Vector3(0, 0, 1);
            Add<ParticleSystem>(Make("StarParticles", m.starContainer));
            m.StarFillImage = Add<Image>(Make("StarFill", m.starContainer), i => i.fillAmount = 0);
            m.NextButton = Make("NextButton", root, 8, -4);
            Add<Button>(m.NextButton);
            m.NextButton.SetActive(false);
            m.StarGO = StarPrefab(1);
            root.SetActive(true);
        }

        // A tool of the tray at (-9, y): dragged by MovementTools, reacting in OtherObjectCollison
        // (its serialized list empty, as the inspector leaves it), shrunk to nothing until scaled in.
        static GameObject Tool(string name, GameObject parent, float y)
        {
            GameObject tool = Target(name, parent, -9, y, 0.5f);
            tool.GetComponent<BoxCollider>().isTrigger = true;
            tool.transform.localScale = new Vector3(0, 0, 1);
            Add<MovementTools>(tool);
            Add<OtherObjectCollison>(tool, o => o.dropList = new List<GameObject>());
            return tool;
        }

        // An object with an Image and a BoxCollider of the given size, optionally tagged and scaled.
        static GameObject Target(string name, GameObject parent, float x, float y, float size, string tag = null, float scale = 1)
        {
            GameObject go = Make(name, parent, x, y);
            if (tag != null) go.tag = tag;
            go.transform.localScale = new Vector3(scale, scale, 1);
            Add<Image>(go);
            Add<BoxCollider>(go, b => b.size = new Vector3(size, size, 1));
            return go;
        }

        // A tyre (Image, collider), flat at first; its TweenScale pumps it up.
        static Transform Tyre(string name, GameObject car, float x)
        {
            GameObject tyre = Target(name, car, x, -3, 1.5f);
            tyre.GetComponent<Image>().sprite = new Sprite("tyreDamaged");
            tyre.transform.localScale = new Vector3(0.9f, 0.97f, 1);
            Add<TweenScale>(tyre, t => { t.from = tyre.transform.localScale; t.duration = 0.5f; t.enabled = false; });
            return tyre.transform;
        }

        // A dent tagged Dent, with a child Hammer where the hammer strikes (after the mended image
        // that the roof has as child 0).
        static GameObject Dent(string name, GameObject parent, float x, float y, bool mended = false)
        {
            GameObject dent = Target(name, parent, x, y, 0.5f, "Dent");
            if (mended) Faded(Make("RoofMended", dent));
            Make("Hammer", dent, 0, 0.3f);
            return dent;
        }

        // An image not shown yet (alpha 0), that hammering fades in.
        static Image Faded(GameObject go)
        {
            Image image = go.GetComponent<Image>() ?? Add<Image>(go);
            image.color = new Color(1, 1, 1, 0);
            return image;
        }
    }
}
