/*
 * Builds every object, asset and reference of the game in code before the first frame, so no
 * script message runs while it is built: the Host creates it before Engine.RunFrame, and
 * AddComponent sends Awake or OnEnable only once the engine is running. Each asset is made once
 * and shared by reference among the scripts that use it. Every panel but the menu starts inactive,
 * so its scripts wake only when it is switched on. Rows, signs and title words are prefabs kept
 * out of the scene; Instantiate copies them and points each copy's internal references at the copy
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's one scene, built in code as a Unity scene would hold it: the assets, the objects with their scripts,
/// the values and references set on them, and the prefabs the scripts copy. Input fields and the slider keep the
/// actions the scene wires to them.
/// </summary>
public class Scene
{
    /// <summary>
    /// Keyed by the exact slider or input field object: the Host fires changed after type and
    /// slide, and entered on enter; a component with no entry does nothing.
    /// </summary>
    public readonly Dictionary<Component, Action> changed = new Dictionary<Component, Action>();
    public readonly Dictionary<Component, Action> entered = new Dictionary<Component, Action>();

    /// <summary>
    /// CreateInstance fills the asset's null strings and generic lists; the name is what Inspect
    /// prints for any field holding the asset.
    /// </summary>
    static T Asset<T>(string name) where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// The parent is set before the active flag, so an object made inactive keeps its later
    /// children inactive too. Their scripts are skipped by the first frame and get Awake and
    /// OnEnable only when the object is set active.
    /// </summary>
    static GameObject Go(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Go(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Text[] Labels(GameObject parent, params string[] names)
    {
        return names.Select(n => Label(n, parent)).ToArray();
    }

    /// <summary>
    /// A prefab root counts as inactive and is left out of Roots, so neither it nor its children
    /// run or show; only its copies do.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        Engine.MakePrefab(go);
        return go;
    }

    public Scene()
    {
        var itemDB = Asset<ItemDB>("ItemDB");
        var list = Asset<List>("list");
        var loglist = Asset<List>("loglist");
        var randomBox = Asset<RandomBox>("RandomBox");
        var titleBox = Asset<RandomBox>("TitleRandomBox");
        var studyLogData = Asset<StudyLogData>("StudyLogData");
        var statisticalDataSp = Asset<StatisticalDataSp>("StatisticalDataSp");

        // Always on; the loaders come first, so their Start runs before the others'.
        var first = Go("FirstLoadingData", null).AddComponent<FirstLoadingData>();
        // StatisticalData is created here for its place in message order but wired in the
        // statistics section below.
        var statisticalData = Go("StatisticalData", null).AddComponent<StatisticalData>();
        var draw = Go("Draw", null).AddComponent<Draw>();
        // clearData needs only the word database, so it is not kept for later wiring.
        Go("clearData", null).AddComponent<clearData>().itemDB = itemDB;
        var deleter = Go("DeleteItemManager", null).AddComponent<DeleteItemManager>();

        // Menu
        var menu = Go("Menu", null);
        // The panel switcher sits on Menu and gets every panel it toggles at the end of the
        // constructor.
        var panels = menu.AddComponent<PanelManager>();
        // Title background, shown with the menu
        var title = Go("Title", menu);
        var loadingData = title.AddComponent<LoadingData>();
        loadingData.itemDB = itemDB;
        loadingData.list = list;
        var background = Go("Background", title).AddComponent<MoveBackground>();
        background.speed = -50;
        background.PontoDeDestino = -10;
        background.PontoOriginal = 10;
        var generatorGo = Go("WordGenerator", title);
        var generator = generatorGo.AddComponent<WordGenerator>();
        var titleDraw = generatorGo.AddComponent<Draw>();
        titleDraw.itemDB = itemDB;
        titleDraw.randomBox = titleBox;
        // Built with typeof(RectTransform) so that the cast below works; a plain Transform would
        // throw there. For the same reason it is made a prefab by hand, since Prefab gives a plain
        // Transform.
        var word = new GameObject("Word", typeof(RectTransform));
        Engine.MakePrefab(word);
        var effect = word.AddComponent<WordEffect>();
        effect.speed = 2;
        // This points at the prefab's own transform; in each copy Instantiate points it at that
        // copy's transform. The generator's text and gtext fields lie outside the prefab, so they
        // keep pointing at the prefab itself.
        effect.tf = (RectTransform)word.transform;
        word.AddComponent<DestroyGameObject>().time = 3;
        generator.itemDB = itemDB;
        generator.sDraw = titleDraw;
        generator.text = word.AddComponent<Text>();
        generator.gtext = word;
        generator.father = Go("Words", title).transform;

        var languageMode = Switch(menu, "LanguageMode", "英翻中", "中翻英");
        var gameMode = Switch(menu, "GameMode", "闖關", "練習");
        draw.itemDB = itemDB;
        draw.randomBox = randomBox;
        // One language switch is shared, so the game's draw and the title's draw always hold the
        // same mode.
        draw.languageMode = titleDraw.languageMode = languageMode;
        var sliderGo = Go("NumberOfWords", menu);
        var slider = sliderGo.AddComponent<Slider>();
        // Whole numbers only, starting at 1; maxValue is not set here.
        slider.wholeNumbers = true;
        slider.minValue = 1;
        slider.value = 1;
        var numberOfWords = sliderGo.AddComponent<NumberOfWords>();
        numberOfWords.slider = slider;
        numberOfWords.NumberOfWordstext = Label("Count", sliderGo);
        // Created inactive, and only NumberOfWords holds a reference to it.
        numberOfWords.wordLower10 = Label("WordLower10", menu, "單字少於10個，無法開始遊戲", false).gameObject;
        numberOfWords.itemDB = itemDB;
        // The Host sets the new value before firing this, so valueChange reads the value just slid
        // to.
        changed[slider] = numberOfWords.valueChange;

        // DataBase panel
        var dataBase = Go("DataBase", null, false);
        var loading = dataBase.AddComponent<Loading>();
        var pageManager = dataBase.AddComponent<PageManager>();
        var addItem = dataBase.AddComponent<AddItem>();
        var search = dataBase.AddComponent<SearchSystem>();
        var searchField = Go("Search", dataBase).AddComponent<InputField>();
        var notFound = Label("NotFound", dataBase, "找不到單字", false).gameObject;
        var searching = Label("Searching", dataBase, "搜尋中...", false).gameObject;
        var markSign = Label("MarkSign", dataBase, "Mark篩選").transform;
        var scrollbar = Go("Scrollbar", dataBase).AddComponent<Scrollbar>();
        var pageText = Label("Page", dataBase);
        var countText = Label("Count", dataBase);
        var content = Go("Content", dataBase).transform;
        // One row prefab serves every database script; each copy gets its own labels and inputs
        // but shares itemDB.
        var row = WordRow(itemDB);

        // The chained assignments give every database script the same assets, row prefab, content
        // parent and scrollbar; a script added to this panel needs its share set here as well.
        loading.itemDB = pageManager.itemDB = addItem.itemDB = search.itemDB = deleter.itemDB = itemDB;
        loading.list = pageManager.list = addItem.list = search.list = deleter.list = list;
        loading.item = pageManager.item = addItem.item = search.item = deleter.item = row;
        // This is the prefab's own ItemLoading, not a copy's.
        loading.itemOfItemLoading = row.GetComponent<ItemLoading>();
        loading.ContentTransform = pageManager.ContentTransform = addItem.ContentTransform = search.ContentTransform = deleter.ContentTransform = content;
        loading.pageManager = addItem.pageManager = search.pageManager = deleter.pageManager = pageManager;
        loading.searchSystem = addItem.searchSystem = search;
        loading.scrollbar = pageManager.scrollbar = addItem.scrollbar = search.scrollbar = scrollbar;
        // Page and MaxPage both start at 1, and MaxItem at 10.
        pageManager.Page = pageManager.MaxPage = 1;
        pageManager.MaxItem = 10;
        pageManager.PageText = pageText;
        pageManager.NumberOfItemText = addItem.NumberOfItemText = deleter.NumberOfItemText = countText;
        addItem.studyLogData = deleter.studyLogData = studyLogData;
        search.inputField = searchField;
        search.NotFoundText = notFound;
        search.isSearching = searching;
        search.MarkSignTransform = markSign;
        search.RunningTime = 100;
        // Typing into Search runs ClearSearchBar and pressing enter runs Search, both given the
        // same field.
        changed[searchField] = () => search.ClearSearchBar(searchField);
        entered[searchField] = () => search.Search(searchField);

        // inGame panel
        var inGame = Go("inGame", null, false);
        // Block carries a Text and StartGame; Question is created hidden and handed to StartGame.
        var block = Go("Block", inGame);
        block.AddComponent<Text>().text = "按空白鍵開始";
        var questionGo = Go("Question", inGame, false);
        block.AddComponent<StartGame>().QuentionGameObject = questionGo;
        var question = questionGo.AddComponent<Question>();
        // QuestionReader sits on the same object as Question.
        question.textReader = questionGo.AddComponent<QuestionReader>();
        question.QuestionText = Label("Word", questionGo);
        question.AnswerInputfield = Go("Answer", questionGo).AddComponent<InputField>();
        question.TimerText = Label("Timer", questionGo);
        question.NumberOfQuestionText = Label("Number", questionGo);
        // QuestionNumber lives on the Number label and gets that same Text, the game mode switch
        // and the Question.
        var questionNumber = question.NumberOfQuestionText.gameObject.AddComponent<QuestionNumber>();
        questionNumber.text = question.NumberOfQuestionText;
        questionNumber.GameMode = gameMode;
        questionNumber.sQuestion = question;
        question.TrueAnswer = Label("TrueAnswer", questionGo);
        question.father = Go("Signs", questionGo).transform;
        // Both signs are prefabs with SpaceToDestroy; index 0 is Right and index 1 is Wrong.
        question.isTureSign = new[] { Sign("Right", "O"), Sign("Wrong", "X") };
        var markButton = Go("Mark", questionGo, false);
        var markInGame = markButton.AddComponent<MarkInGame>();
        markInGame.itemDB = itemDB;
        markInGame.sQuestion = question;
        markInGame.MarkText = markButton.AddComponent<Text>();
        question.MarkButtom = markButton;
        question.PressSpaceToNext = Label("PressSpace", questionGo, "按空白鍵下一題", false).gameObject;
        var comboTime = Go("ComboTime", inGame);
        var image = comboTime.AddComponent<Image>();
        var fill = Go("Value", comboTime);
        fill.AddComponent<Text>();
        // FillValueNumber on the child Value gets the Image of its parent ComboTime.
        fill.AddComponent<FillValueNumber>().TargetImage = image;
        // Pressing enter in the answer field runs AnswerInput.
        entered[question.AnswerInputfield] = question.AnswerInput;

        // End panel
        var end = Go("End", null, false);
        var settlement = end.AddComponent<EndGameSettlement>();
        settlement.sQuestion = question;
        // The labels keep this order, so the settlement script gets Count as text[0] through Combo
        // as text[6].
        settlement.text = Labels(end, "Count", "Right", "Wrong", "Rate", "Time", "Average", "Combo");
        // Question's links to the end panel and its settlement are set only now, after End is
        // built.
        question.itemDB = itemDB;
        question.studyLogData = studyLogData;
        question.sDraw = draw;
        question.inGame = inGame;
        question.EndingGame = end;
        question.endGameSettlement = settlement;
        question.statisticalDataSp = statisticalDataSp;
        question.statisticalData = statisticalData;
        question.GameMode = gameMode;
        question.LanguageMode = languageMode;
        question.numberOfWords = slider;

        // Statistics panel
        var statistics = Go("Statistics", null, false);
        statisticalData.itemDB = itemDB;
        statisticalData.statisticalDataSp = statisticalDataSp;
        statisticalData.studyLogData = studyLogData;
        statisticalData.loglist = loglist;
        // Fourteen labels in this order: text[0] is PlayTime and text[13] is PractiseEng.
        statisticalData.text = Labels(statistics, "PlayTime", "Words", "Unused", "Point", "ChiTotal", "ChiRight", "ChiWrong",
            "ChiRate", "EngTotal", "EngRight", "EngWrong", "EngRate", "PractiseChi", "PractiseEng");

        // Study-log panel
        var studyLog = Go("StudyLog", null, false);
        var logManager = studyLog.AddComponent<LogInstantiaterManager>();
        logManager.loglist = loglist;
        logManager.studyLogData = studyLogData;
        logManager.ContentTransform = Go("Content", studyLog).transform;
        logManager.NumberOfItemText = Label("Count", studyLog);
        logManager.PageText = Label("Page", studyLog);
        logManager.scrollbar = Go("Scrollbar", studyLog).AddComponent<Scrollbar>();
        logManager.Page = logManager.MaxPage = 1;
        logManager.MaxItem = 10;
        // The log row is a prefab with four labels, held by the manager as Logitem.
        var logRow = Prefab("LogRow");
        var logItem = logRow.AddComponent<LogInstantiate>();
        logItem.studyLogData = studyLogData;
        logItem.Words = Labels(logRow, "Date", "Words", "Challenge", "Practise");
        logManager.Logitem = logRow;

        // Creators panel
        var creators = Go("Creators", null, false);
        Label("Art", creators, "美術素材: Free Pixel Art Hill");

        // The first loader gets the shared assets plus the NumberOfWords script.
        first.studyLogData = studyLogData;
        first.loglist = loglist;
        first.list = list;
        first.itemDB = itemDB;
        first.statisticalDataSp = statisticalDataSp;
        first.sNumberOfWords = numberOfWords;

        // The panel switcher gets every panel, plus the scripts and assets it uses when switching.
        panels.DataBase = dataBase;
        panels.inGame = inGame;
        panels.block = block;
        panels.Question = questionGo;
        panels.ComboTimeSlider = comboTime;
        panels.EndGamePlane = end;
        panels.NofWSlider = sliderGo;
        panels.StatisticalDataPlane = statistics;
        panels.StudyLogData = studyLog;
        panels.Creators = creators;
        panels.sStatisticalData = statisticalData;
        panels.ContentTransform = content;
        panels.GameMode = gameMode;
        // CloseDataBase refills this box, so the title draws from the changed word list.
        panels.draw = titleDraw;
        panels.loading = loading;
        panels.slider = slider;
        panels.itemDB = itemDB;
        panels.list = list;
    }

    /// <summary>
    /// A ModeChang keeps both labels in str and writes to a Text on the same object; it starts at
    /// Mode 1 with the first label shown.
    /// </summary>
    static ModeChang Switch(GameObject parent, string name, string mode1, string mode2)
    {
        var go = Go(name, parent);
        var mode = go.AddComponent<ModeChang>();
        mode.Mode = 1;
        mode.str = new[] { mode1, mode2 };
        mode.UItext = go.AddComponent<Text>();
        mode.UItext.text = mode1;
        return mode;
    }

    /// <summary>
    /// A sign prefab holding a Text with the given mark and a SpaceToDestroy script.
    /// </summary>
    static GameObject Sign(string name, string text)
    {
        var sign = Prefab(name);
        sign.AddComponent<Text>().text = text;
        sign.AddComponent<SpaceToDestroy>();
        return sign;
    }

    /// <summary>The word-row prefab; its scripts are added in the order their Start must run.</summary>
    static GameObject WordRow(ItemDB itemDB)
    {
        // Each Label and Labels call parents to the row, so its copies keep the same child order.
        var row = Prefab("Row");
        var number = Label("Number", row);
        var words = Labels(row, "English", "Chinese1", "Chinese2", "Chinese3");
        var rates = Labels(row, "RateChi", "RateEng");
        var markText = Label("Mark", row);
        // Edit starts hidden and holds one input per word label, in the same order: English, then
        // the three Chinese fields.
        var edit = Go("Edit", row, false);
        var inputs = new[] { "English", "Chinese1", "Chinese2", "Chinese3" }.Select(n => Go(n, edit).AddComponent<InputField>()).ToArray();

        var itemLoading = row.AddComponent<ItemLoading>();
        var editWords = row.AddComponent<EditWords>();
        var correctRate = row.AddComponent<CorrectRateText>();
        var mark = row.AddComponent<Mark>();
        var delete = row.AddComponent<DeleteItem>();
        var copy = row.AddComponent<CopyEnglish>();
        var reader = row.AddComponent<Reader>();
        // The left side is evaluated first, so ItemEffect is added before the Animator it is
        // given.
        row.AddComponent<ItemEffect>().animator = row.AddComponent<Animator>();

        // Only itemDB points outside the row; every other reference here stays within the prefab,
        // so each copy's scripts use their own labels, inputs and siblings.
        itemLoading.itemDB = editWords.itemDB = correctRate.itemDB = mark.itemDB = itemDB;
        itemLoading.correctRateText = correctRate;
        itemLoading.NumberText = number;
        itemLoading.Words = editWords.vtext = words;
        itemLoading.vtext = correctRate.vtext = rates;
        editWords.itemLoading = correctRate.itemLoading = delete.itemLoading = itemLoading;
        editWords.Inputfiled_go = edit;
        editWords.Inputf = inputs;
        mark.editWords = copy.sEditWords = reader.sEditWords = editWords;
        mark.text = markText;
        delete.Item = row;
        // CopyEnglish and Reader both work on the English label and the English input.
        copy.vtext = reader.vtext = words[0];
        copy.Inputf = reader.Inputf = inputs[0];
        return row;
    }
}
