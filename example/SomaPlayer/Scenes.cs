/*
 * Builds each scene's objects in code when SceneManager runs the builder registered under the
 * scene's name: Logo makes one animated object, and Soma makes the backdrop, the sound, game and
 * UI managers, the cube models, the map grid, the panels and the record and help screens. Every
 * script field is filled and every button gets a persistent listener naming a target object and a
 * method, so a click reaches the scripts by method name with an optional argument. The builders
 * only create and assign; the scripts' Awake and OnEnable run after the builder returns, so every
 * field is set before a script sees it. Make, Label, Panel, Button and Wire are the shared
 * helpers, and RecordItem builds a prefab taken out of the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as the scene files would: every script field filled,
/// every button wired, placeholders for materials, sprites and clips.
/// </summary>
public static class Scenes
{
    public static void Logo()
    {
        GameObject logo = Make("Logo", null);
        // The cast holds because Make gives every object a RectTransform.
        logo.AddComponent<LogoAnimate>().tran = (RectTransform)logo.transform;
    }

    public static void Soma()
    {
        GameObject backdrop = Make("Background", null);
        backdrop.AddComponent<Renderer>().sharedMaterial = new Material("background");
        backdrop.AddComponent<MatAnimstion>().matspeed = new Vector2(0.1f, 0.05f);

        GameObject sound = Make("SoundManager", null);
        sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.selectclip = new AudioClip("select");
        soundManager.clickclip = new AudioClip("click");
        soundManager.gameclickwclip = new AudioClip("gameclickw");

        SomaGameManager game = Make("SomaGameManager", null).AddComponent<SomaGameManager>();
        UIManager ui = Make("UIManager", null).AddComponent<UIManager>();
        ui.hidelayerbgcolor = Color.white;
        ui.showlayerbgcolor = Color.yellow;
        // Added in this order, so matstore index 0 is W and index 7 is blank.
        foreach (string name in new[] { "W", "Y", "G", "O", "L", "R", "B", "blank" })
        {
            ui.matstore.Add(new Material(name));
        }

        GameObject cube = Make("Cube", null);
        // The Cube's blocks go into ui.blocks and its joins into ui.blocklines.
        ui.blocklines = BuildModel(cube.transform, ui.blocks);
        GameObject models = Make("Models", null);
        for (int k = 0; k < 5; k++)
        {
            // Each of the five models points back at the UI manager and gets its own 27 blocks and
            // joins.
            SomaModelController model = Make("Model" + k, models.transform).AddComponent<SomaModelController>();
            model.manager = ui;
            model.blocklines = BuildModel(model.transform, model.blocks);
            ui.similarmodels.Add(model);
        }

        GameObject map = Make("Map", null);
        ui.maplayer = new Transform[3];
        ui.bgLayer = new Image[3];
        for (int z = 0; z < 3; z++)
        {
            ui.maplayer[z] = Make("Layer" + z, map.transform).transform;
            // Cells are numbered across layers, nine per layer, so layer 1 holds Cell9 to Cell17;
            // blackbgs and blackbtns are filled in the same order, so index x in both lists is the
            // same cell.
            for (int x = 9 * z; x < 9 * z + 9; x++)
            {
                GameObject cell = Make("Cell" + x, ui.maplayer[z]);
                Image background = cell.AddComponent<Image>();
                background.color = Color.gray;
                ui.blackbgs.Add(background);
                SomaMapEditor editor = cell.AddComponent<SomaMapEditor>();
                // The cell's own Image is its background, so Wire adds only the Button, whose
                // click calls InputMap on the cell's editor.
                Wire(cell, editor, "InputMap");
                Label(cell, "Text", string.Empty);
                ui.blackbtns.Add(editor);
            }
            // The tab passes its layer z to SelectMapLayer, and its Image is kept as bgLayer[z].
            Button tab = Button("LayerTab" + z, null, ui, "SelectMapLayer", z);
            ui.bgLayer[z] = tab.GetComponent<Image>();
        }
        ui.bgValueBtns = new Image[8];
        for (int i = 0; i < 8; i++)
        {
            Button value = Button("Value" + i, null, ui, "PickValue", i);
            // Value0 to Value6 are labelled 1 to 7 and Value7 is Erase; each passes its index i,
            // not its label, to PickValue.
            Label(value.gameObject, "Text", i < 7 ? (i + 1).ToString() : "Erase");
            ui.valuebtns.Add(value);
            ui.bgValueBtns[i] = value.GetComponent<Image>();
        }
        Button("Mode", null, ui, "ChangeInputStyle");
        Button("Clean", null, ui, "CleanMap");
        ui.checkAnswerBtn = Button("Check", null, ui, "CheckAnswer");
        // Check starts disabled, so a click from the Player is refused until interactable is set.
        ui.checkAnswerBtn.interactable = false;
        ui.showRelationBtn = Button("ShowRelation", null, ui, "ShowRelationShip");
        Button("Quit", null, ui, "QuitGame");
        // Right is checkresults[0] and Wrong is checkresults[1]; both start hidden, like every
        // Panel.
        ui.checkresults = new[] { Panel("Right", null, "Right"), Panel("Wrong", null, "Wrong") };
        ui.escapepanel = Panel("EscapePanel", null, "Press Escape again to quit");

        ui.relativePanel = Panel("RelationPanel", null, null);
        // ui.myitem keeps the label inside the MyItem button, not the button itself.
        ui.myitem = Label(Button("MyItem", ui.relativePanel.transform, ui, "SelectTargetSolution").gameObject, "Text", string.Empty);
        ui.relateitems = new List<GameObject>();
        ui.relateitems_code = new List<Text>();
        ui.relateitems_relative = new List<Text>();
        // Twelve relation buttons pass their index k; their Code and Relation labels go into
        // parallel lists at that same index.
        for (int k = 0; k < 12; k++)
        {
            Button relate = Button("Relate" + k, ui.relativePanel.transform, ui, "SelectRelateSolution", k);
            ui.relateitems.Add(relate.gameObject);
            ui.relateitems_code.Add(Label(relate.gameObject, "Code", string.Empty));
            ui.relateitems_relative.Add(Label(relate.gameObject, "Relation", string.Empty));
        }
        Button("CloseRelation", ui.relativePanel.transform, ui, "HideRelationShip");

        ui.recordleveltext = Make("RecordCount", null).AddComponent<Text>();
        Button("OpenSomaMap", null, ui, "ShowSomaMap");
        ui.SomaMap = Panel("SomaMap", null, null);
        // A 500 by 100 viewport with the record list stretched over it by anchors 0 to 1 and
        // pivoted at its left edge, half way up.
        RectTransform viewport = (RectTransform)Make("Viewport", ui.SomaMap.transform).transform;
        viewport.sizeDelta = new Vector2(500, 100);
        ui.recordlistcontainer = (RectTransform)Make("RecordList", viewport).transform;
        ui.recordlistcontainer.anchorMin = Vector2.zero;
        ui.recordlistcontainer.anchorMax = Vector2.one;
        ui.recordlistcontainer.pivot = new Vector2(0, 0.5f);
        Button("CloseSomaMap", ui.SomaMap.transform, ui, "HideSomaMap");
        ui.recorditembtnprefab = RecordItem();

        ui.recordpanel = Make("RecordPanel", null);
        // Records carries two listeners: the first shows the record panel with SetActive(true),
        // the one added next calls ShowRecordMap.
        Button records = Button("Records", null, ui.recordpanel, "SetActive", true);
        records.onClick.AddPersistentListener(ui, "ShowRecordMap");
        ui.levelbtncontainer = Make("LevelButtons", ui.recordpanel.transform);
        // The 24 level slots get a Button, an ItemRecordLevelBtn and an empty label, but no
        // listener here.
        for (int i = 0; i < 24; i++)
        {
            GameObject level = Make("Level" + i, ui.levelbtncontainer.transform);
            level.AddComponent<Button>();
            level.AddComponent<ItemRecordLevelBtn>();
            Label(level, "Text", string.Empty);
        }
        // PageLast passes -1 and PageNext 1 to the same method; the 20 page buttons below pass
        // their own page number to another.
        ui.page_lastbtn = Button("PageLast", ui.recordpanel.transform, ui, "SwitchRecordMapPage", -1);
        ui.page_nextbtn = Button("PageNext", ui.recordpanel.transform, ui, "SwitchRecordMapPage", 1);
        for (int p = 0; p < 20; p++)
        {
            ui.pageindexbtns.Add(Button("Page" + p, ui.recordpanel.transform, ui, "SelectRecordMapPage", p).GetComponent<Image>());
        }
        Button("CloseRecords", ui.recordpanel.transform, ui, "SwitchRecordMap");

        GameObject helpPanel = Panel("HelpPanel", null, null);
        // Help shows the hidden help panel and CloseHelp hides it again, both by calling SetActive
        // on the panel itself.
        Button("Help", null, helpPanel, "SetActive", true);
        HelpManager help = helpPanel.AddComponent<HelpManager>();
        for (int n = 0; n < 3; n++)
        {
            // Pages are labelled from 1: HelpPage0 shows "Help page 1".
            help.helppages.Add(Label(helpPanel, "HelpPage" + n, "Help page " + (n + 1)).gameObject);
        }
        help.lastbtn = Button("HelpLast", helpPanel.transform, help, "Click_Last");
        help.nextbtn = Button("HelpNext", helpPanel.transform, help, "Click_Next");
        Button("CloseHelp", helpPanel.transform, helpPanel, "SetActive", false);

        GameObject inputPanel = Make("InputPanel", null);
        for (int x = 0; x < 27; x++)
        {
            GameObject input = Make("Input" + x, inputPanel.transform);
            // Each of the 27 fields knows its index, and its end-of-edit event calls InputCode on
            // that InputAnswerCode.
            InputAnswerCode code = input.AddComponent<InputAnswerCode>();
            code.index = x;
            input.AddComponent<InputField>().onEndEdit.AddPersistentListener(code, "InputCode");
        }
        game.checkBtn = Button("InputCheck", inputPanel.transform, game, "CheckButtonClick");
        // InputCheck starts disabled, like Check.
        game.checkBtn.interactable = false;
        game.clearBtn = Button("InputClear", inputPanel.transform, game, "ClearButtonClick");
    }

    /// <summary>The prefab of a saved record: its code and a button for each relation.</summary>
    static GameObject RecordItem()
    {
        GameObject item = Make("RecordItem", null);
        RecordMapBtn record = item.AddComponent<RecordMapBtn>();
        // Clicking the item calls SelectRecordLevel on its RecordMapBtn; the 12 relation buttons
        // below pass their index k to SelectRelateLevel and their labels are kept at the same
        // index.
        Wire(item, record, "SelectRecordLevel");
        record.levelcodetext = Label(item, "Code", string.Empty);
        record.lightpic = new Sprite("light");
        record.darkpic = new Sprite("dark");
        for (int k = 0; k < 12; k++)
        {
            Button relate = Button("Relate" + k, item.transform, record, "SelectRelateLevel", k);
            record.relateitems.Add(relate);
            record.relateitems_code.Add(Label(relate.gameObject, "Text", string.Empty));
        }
        // Removes the item and all its descendants from the scene's object list, so it stays out
        // of the scene and serves only as a prefab.
        UnityEngine.SceneManagement.SceneManager.MoveToAssets(item);
        return item;
    }

    /// <summary>27 blocks and the 54 joins between face neighbours, under parent.</summary>
    static BlockLine[] BuildModel(Transform parent, List<GameObject> blocks)
    {
        // Block x is read as x = i + 3j + 9k with i, j and k from 0 to 2, so steps of 1, 3 and 9
        // reach the face neighbour along each axis.
        var lines = new List<BlockLine>();
        for (int x = 0; x < 27; x++)
        {
            GameObject block = Make("Block" + x, parent);
            block.AddComponent<Renderer>();
            blocks.Add(block);
        }
        for (int a = 0; a < 27; a++)
        {
            foreach (int step in new[] { 1, 3, 9 })
            {
                int b = a + step;
                // A step is kept only if it stays in the same row, layer or cube: step 1 needs a %
                // 3 < 2, step 3 needs a % 9 < 6, step 9 needs a < 18. Each test passes for 18 of
                // the 27 blocks, giving 54 joins; for a = 2, step 1 would reach block 3, which
                // starts the next row, so it is skipped.
                bool neighbour = step == 1 ? a % 3 < 2 : step == 3 ? a % 9 < 6 : a < 18;
                if (!neighbour)
                    continue;
                GameObject join = Make("Line" + a + "_" + b, parent);
                join.AddComponent<Renderer>();
                // The join is 1 long along its step's axis and 0.05 thick on the other two: step 3
                // gives (0.05, 1, 0.05).
                join.transform.localScale = new Vector3(step == 1 ? 1 : 0.05f, step == 3 ? 1 : 0.05f, step == 9 ? 1 : 0.05f);
                BlockLine line = join.AddComponent<BlockLine>();
                // The code names both blocks, the lower index first, as in "0_1"; every join gets
                // the same orignalindex.
                line.linecode = a + "_" + b;
                line.orignalindex = 7;
                lines.Add(line);
            }
        }
        return lines.ToArray();
    }

    static GameObject Make(string name, Transform parent)
    {
        // Every object gets a RectTransform, which the casts to RectTransform elsewhere in this
        // file rely on.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    static Text Label(GameObject parent, string name, string text)
    {
        Text label = Make(name, parent.transform).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Panels always start inactive; a non-null text adds a child label named Text.
    /// </summary>
    static GameObject Panel(string name, Transform parent, string text)
    {
        GameObject panel = Make(name, parent);
        if (text != null)
            Label(panel, "Text", text);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// The Image is added before the Button, so GetComponent&lt;Image&gt; on the button gives the
    /// background that bgLayer, bgValueBtns and pageindexbtns keep; the argument, if any, goes to
    /// the listener.
    /// </summary>
    static Button Button(string name, Transform parent, Object target, string method, object argument = null)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        return Wire(go, target, method, argument);
    }

    /// <summary>
    /// Adds only the Button and its listener, for objects that already have their own Image or need
    /// none.
    /// </summary>
    static Button Wire(GameObject go, Object target, string method, object argument = null)
    {
        Button button = go.AddComponent<Button>();
        button.onClick.AddPersistentListener(target, method, argument);
        return button;
    }
}
