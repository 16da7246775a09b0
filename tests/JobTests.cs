/*
 * Tests each feature end to end by sending text commands to the host. Each test builds a Game with
 * a generated word list and clicks, types and presses keys by scene path. It then checks the
 * rendered screen text and the JSON files the game wrote. Screen output is lines of "path: value",
 * so a multi-line Contains also pins the order of fields. Tests that need saved state write files
 * first and call Start again so the host reloads them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, through the host's scene as a user drives it.</summary>
public class JobTests
{
    [Fact]
    public void Start_ReadsTheFilesAddsTodaysLogOnceAndShowsSliderOrNotice()
    {
        // Ten words are enough for the question-count slider, which shows five questions by
        // default.
        using var game = new Game(10);
        Assert.Contains("Menu/NumberOfWords/Count: 5題", game.Show());
        game.WriteLog();
        game.Write("statisticalDataSp.json", "{\"TotalTrueAnswerChi\":3,\"PractiseQuestionOfNumberEng\":2}");
        game.Start();
        // Starting twice on the same day must still leave exactly one log entry for today.
        game.Start();
        var log = game.Load<StudyLogData>("studyLogData.json").LogDatalist;
        Assert.Single(log);
        Assert.Equal((DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), (log[0].Year, log[0].Month, log[0].Day));
        // The new entry takes 10 from the word count. Its challenge and practice counts come from
        // the statistics file: 3 right answers plus no wrong ones give 3, and 2 English practice
        // questions give 2.
        Assert.Equal((10, 3, 2), (log[0].WordOfNumber, log[0].NumberOfChallenge, log[0].NumberOfPractise));

        // Nine words is below the threshold of ten, so a notice replaces the slider.
        using var few = new Game(9);
        var screen = few.Show();
        Assert.Contains("Menu/WordLower10", screen);
        Assert.DoesNotContain("Menu/NumberOfWords", screen);
    }

    [Fact]
    public void DataBase_ListsTenWordsAPageWithRatesAndCounts()
    {
        // Word 0 has 3 right and 1 wrong, so its rate is 3 / (3 + 1) = 75.0%. The side with no
        // answers shows "--%", and the empty middle meaning is still listed.
        using var game = new Game(11, w => { w[0].TrueAnsChi = 3; w[0].FalseAnsChi = 1; w[0].ChineseWord = new[] { "蘋果", "", "紅" }; });
        var screen = game.Do("click Menu OpenDataBase", "show");
        Assert.Contains("DataBase/Content/0/Number: 1\nDataBase/Content/0/English: apple\nDataBase/Content/0/Chinese1: 蘋果\n"
            + "DataBase/Content/0/Chinese2: \nDataBase/Content/0/Chinese3: 紅\nDataBase/Content/0/RateChi: 英翻中:3/1  75.0%\n"
            + "DataBase/Content/0/RateEng: 中翻英:0/0  --%\n", screen);
        // A page holds ten rows (Content/0 to 9), so the eleventh word goes to page 2.
        Assert.Contains("DataBase/Content/9/English: juice", screen);
        Assert.DoesNotContain("DataBase/Content/10", screen);
        // The count shows all words, then the words matching the current search; with no search
        // both are 11.
        Assert.Contains("DataBase/Page: 1/2\nDataBase/Count: 單字數量:11/目標單字:11", screen);
        Assert.DoesNotContain("NotFound", screen);

        using var empty = new Game();
        Assert.Contains("DataBase/NotFound: 找不到單字", empty.Do("click Menu OpenDataBase", "show"));
    }

    [Fact]
    public void Pages_TurnAndWrapAtBothEnds()
    {
        // 21 words make pages of 10, 10 and 1.
        using var game = new Game(21);
        game.Do("click Menu OpenDataBase");
        // Going back from page 1 wraps to the last page, which holds only word20.
        var screen = game.Do("click DataBase PreviousPage", "show");
        Assert.Contains("DataBase/Page: 3/3", screen);
        Assert.Contains("DataBase/Content/0/English: word20", screen);
        Assert.DoesNotContain("DataBase/Content/1/", screen);
        Assert.Contains("DataBase/Content/0/English: apple", game.Do("click DataBase NextPage", "show"));
        screen = game.Do("click DataBase NextPage", "show");
        Assert.Contains("DataBase/Page: 2/3", screen);
        // Displayed numbers are the stored Number plus one, so kite (Number 10) shows as 11.
        Assert.Contains("DataBase/Content/0/Number: 11\nDataBase/Content/0/English: kite", screen);
    }

    [Fact]
    public void AddWord_OpensAnEmptyRowAtTheEndAndSaves()
    {
        using var game = new Game(10);
        // Adding a word jumps to the last page and opens the new empty row in edit mode.
        var screen = game.Do("click Menu OpenDataBase", "click DataBase AddItemFunction", "show");
        Assert.Contains("DataBase/Page: 2/2\nDataBase/Count: 單字數量:11/目標單字:11", screen);
        Assert.Contains("DataBase/Content/0/Number: 11\n", screen);
        Assert.Contains("DataBase/Content/0/Edit/English []", screen);
        Assert.Equal(11, game.Words.Count);
        // The word is saved immediately, and today's log records both the new total and a change
        // of +1 since the day began.
        Assert.Equal((11, 1), (game.Today.WordOfNumber, game.Today.DailyWordOfNumber));

        // NextPage from the last page wraps to page 1. Ctrl+A then adds again and returns to the
        // last page, where the new row is second.
        Assert.Contains("DataBase/Page: 1/2", game.Do("click DataBase NextPage", "show"));
        screen = game.Do("key LeftControl A", "show");
        Assert.Contains("DataBase/Page: 2/2\nDataBase/Count: 單字數量:12/目標單字:12", screen);
        Assert.Contains("DataBase/Content/1/Edit/English []", screen);

        using var found = new Game(23);
        // With search "word" on 23 words, only word13 to word22 match (10). Adding makes 24 words,
        // and the empty row joins the filtered view as an eleventh target.
        screen = found.Do("click Menu OpenDataBase", "type DataBase/Search word", "enter DataBase/Search", "click DataBase AddItemFunction", "show");
        Assert.Contains("DataBase/Page: 2/2\nDataBase/Count: 單字數量:24/目標單字:11", screen);
        // Two NextPage clicks go from page 2 to 1 and back to 2, where the added row is number 24.
        Assert.Contains("DataBase/Content/0/Number: 24\n", found.Do("click DataBase NextPage", "click DataBase NextPage", "show"));
    }

    [Fact]
    public void EditWord_SavesWithCtrlSAndMovesEmptyMeaningsBack()
    {
        using var game = new Game(2);
        // Row 0 clears its first meaning and fills the third before Ctrl+S saves.
        game.Do("click Menu OpenDataBase", "click DataBase/Content/0 ChangEditMod", "type DataBase/Content/0/Edit/English pear",
            "type DataBase/Content/0/Edit/Chinese1", "type DataBase/Content/0/Edit/Chinese3 梨", "key LeftControl S");
        // Clicking edit mode a second time on row 1 saves without Ctrl+S.
        game.Do("click DataBase/Content/1 ChangEditMod", "type DataBase/Content/1/Edit/Chinese2", "type DataBase/Content/1/Edit/Chinese3 c",
            "click DataBase/Content/1 ChangEditMod");
        Assert.Contains("DataBase/Content/0/English: pear\nDataBase/Content/0/Chinese1: 梨\nDataBase/Content/0/Chinese2: \n", game.Show());
        Assert.Equal("pear", game.Words[0].EnglishWord);
        // Non-empty meanings are packed to the front, so the third-slot value moves to slot one
        // and blanks go to the end.
        Assert.Equal(new[] { "梨", "", "" }, game.Words[0].ChineseWord);
        Assert.Equal(new[] { "詞1", "c", "" }, game.Words[1].ChineseWord);
    }

    [Fact]
    public void DeleteWord_RenumbersPullsTheNextPageUpAndDropsAnEmptiedPage()
    {
        using var game = new Game(11);
        // Deleting the first of 11 words renumbers the rest from 0. kite moves up from page 2 into
        // row 9, and the emptied page 2 is removed.
        var screen = game.Do("click Menu OpenDataBase", "click DataBase/Content/0 Delete", "show");
        Assert.Contains("DataBase/Page: 1/1\nDataBase/Count: 單字數量:10/目標單字:10", screen);
        Assert.Contains("DataBase/Content/0/Number: 1\nDataBase/Content/0/English: banana", screen);
        Assert.Contains("DataBase/Content/9/Number: 10\nDataBase/Content/9/English: kite", screen);
        Assert.Contains("DataBase/Page: 1/1", game.Do("click DataBase NextPage", "show"));
        Assert.Equal(("banana", 9), (game.Words[0].EnglishWord, game.Words[9].Number));
        // The daily change is -1 because the day began with 11 words.
        Assert.Equal((10, -1), (game.Today.WordOfNumber, game.Today.DailyWordOfNumber));

        // Ctrl+A adds a row on a new page 2. Deleting it empties that page and returns to page 1.
        // The next delete removes cat, so dog becomes row 1, shown as number 2.
        game.Do("key LeftControl A", "click DataBase/Content/0 Delete");
        screen = game.Do("click DataBase/Content/1 Delete", "show");
        Assert.Contains("DataBase/Page: 1/1\nDataBase/Count: 單字數量:9/目標單字:9", screen);
        Assert.Contains("DataBase/Content/0/English: banana\n", screen);
        Assert.Contains("DataBase/Content/1/Number: 2\nDataBase/Content/1/English: dog\n", screen);
    }

    [Fact]
    public void Mark_InTheListAndDuringAQuestionIsShownAndSaved()
    {
        using var game = new Game(10);
        // Row 2 is cat; marking it shows Mark and writes isMark to the file.
        Assert.Contains("DataBase/Content/2/Mark: Mark\n", game.Do("click Menu OpenDataBase", "click DataBase/Content/2 MarkFunction", "show"));
        Assert.True(game.Words[2].isMark);

        game.Do("click Menu CloseDataBase", "click Menu OpenGame", "key Space", "type inGame/Question/Answer x", "enter inGame/Question/Answer");
        // A wrong answer leaves the question on screen, so its Mark field reflects whether the
        // random word is cat.
        int number = game.Get<Question>("inGame/Question").RandomNumber;
        Assert.Contains("inGame/Question/Mark: " + (number == 2 ? "Mark\n" : "\n"), game.Show());
        Assert.Contains("inGame/Question/Mark: " + (number == 2 ? "\n" : "Mark\n"), game.Do("click inGame/Question/Mark MarkFunction", "show"));
        // Toggling the mark during a question flips and saves that word's flag.
        Assert.Equal(number != 2, game.Words[number].isMark);
    }

    [Fact]
    public void Search_ByEnglishPartChinesePartMarkedOnlyAndEmpty()
    {
        // fish (5) and lemon (11) start marked.
        using var game = new Game(12, w => w[5].isMark = w[11].isMark = true);
        game.Do("click Menu OpenDataBase");
        // Collects the English values of the shown rows, in order, separated by commas.
        string Rows(params string[] commands) => string.Join(",", game.Do(commands.Append("show").ToArray()).Split('\n')
            .Where(l => l.Contains("/English: ")).Select(l => l.Split(": ")[1]));
        Assert.Equal("apple", Rows("type DataBase/Search ppl", "enter DataBase/Search"));
        // Chinese search matches substrings, so the meaning for 1 also matches those for 10 and
        // 11: banana, kite and lemon.
        Assert.Equal("banana,kite,lemon", Rows("type DataBase/Search 詞1", "enter DataBase/Search"));
        // The mark filter keeps only marked words among the current matches.
        Assert.Equal("lemon", Rows("click DataBase SetMark"));
        // Clearing the search text refreshes the rows without enter, leaving every marked word.
        Assert.Equal("fish,lemon", Rows("type DataBase/Search"));
        Assert.Equal("lemon", Rows("type DataBase/Search e", "enter DataBase/Search"));
        Assert.Equal("", Rows("type DataBase/Search 果", "enter DataBase/Search"));
        // With the mark filter off and no search, all 12 match; only the ten on page 1 are listed.
        Assert.Equal(10, Rows("click DataBase SetNotMark", "type DataBase/Search").Split(',').Length);
        var screen = game.Do("type DataBase/Search 123", "enter DataBase/Search", "show");
        Assert.Contains("DataBase/NotFound: 找不到單字", screen);
        // A search with no match shows the notice and a target count of 0.
        Assert.Contains("目標單字:0", screen);

        using var many = new Game(250, w => w.ForEach(x => x.isMark = x.Number % 3 == 0));
        screen = many.Do("click Menu OpenDataBase", "frames 5", "type DataBase/Search word", "enter DataBase/Search", "click DataBase SetMark", "frames 5", "show");
        // "word" matches Numbers 13 to 249, and the marked ones among them are the multiples of
        // three from 15 to 249: (249 - 15) / 3 + 1 = 79. That fills 8 pages of ten.
        Assert.Contains("DataBase/Page: 1/8\nDataBase/Count: 單字數量:250/目標單字:79", screen);
    }

    [Fact]
    public void Copy_TheRowsWordOrTheTypedText()
    {
        using var game = new Game(1);
        // Copying takes the row's English word while the row is not being edited.
        Assert.Contains("clipboard: apple\n", game.Do("click Menu OpenDataBase", "click DataBase/Content/0 Copyyer", "show"));
        game.Do("click DataBase/Content/0 ChangEditMod", "type DataBase/Content/0/Edit/English apricot");
        // In edit mode the text being typed is copied instead of the saved word.
        Assert.Contains("clipboard: apricot\n", game.Do("click DataBase/Content/0 Copyyer", "show"));
    }

    [Fact]
    public void Speak_ARowsWordAndEachQuestionsEnglishWord()
    {
        using var game = new Game(10);
        // Row 3 is dog.
        Assert.Contains("spoken: dog\n", game.Do("click Menu OpenDataBase", "click DataBase/Content/3 VoiceFunction", "show"));
        game.Do("click Menu CloseDataBase", "click Menu/LanguageMode Chang", "click Menu OpenGame", "key Space");
        // After one language-mode switch, each question speaks its English word; with ten words,
        // RandomNumber indexes English directly.
        Assert.Contains("spoken: " + Game.English[game.Get<Question>("inGame/Question").RandomNumber] + "\n", game.Show());
    }

    [Fact]
    public void Switches_LanguageAndGameModeWithTheSliderOnlyInChallenge()
    {
        using var game = new Game(10);
        // One click each switches language and game mode. In the second game mode the slider
        // toggle shows no slider.
        var screen = game.Do("click Menu/LanguageMode Chang", "click Menu/GameMode Chang", "click Menu NofWSliderChange", "show");
        Assert.Contains("Menu/LanguageMode: 中翻英\nMenu/GameMode: 練習\n", screen);
        Assert.DoesNotContain("Menu/NumberOfWords", screen);
        // Clicking both modes again restores the first labels, and the slider reappears right
        // after the game mode line.
        screen = game.Do("click Menu/LanguageMode Chang", "click Menu/GameMode Chang", "click Menu NofWSliderChange", "show");
        Assert.Contains("Menu/LanguageMode: 英翻中\nMenu/GameMode: 闖關\nMenu/NumberOfWords slider", screen);
    }

    [Fact]
    public void QuestionCount_SliderStepsOfFiveUpToTwentyAndNoGameUnderTen()
    {
        using var game = new Game(47);
        // The slider counts fives up to words / 5, so 47 words cap it at 9 and the request for 30
        // is clamped, giving 45 questions.
        var screen = game.Do("slide Menu/NumberOfWords 30", "show");
        Assert.Contains("Menu/NumberOfWords slider 9 (1..9)\nMenu/NumberOfWords/Count: 45題", screen);

        using var many = new Game(106);
        // 106 / 5 would be 21, but the maximum stops at 20, giving 100.
        Assert.Contains("slider 20 (1..20)\nMenu/NumberOfWords/Count: 100題", many.Do("slide Menu/NumberOfWords 25", "show"));

        using var few = new Game(9);
        // With nine words, opening the game does nothing and the menu notice stays.
        screen = few.Do("click Menu OpenGame", "show");
        Assert.Contains("Menu/WordLower10", screen);
        Assert.DoesNotContain("inGame", screen);
    }

    [Fact]
    public void ChallengeRound_CountsSavesAndEndsWithTheSettlement()
    {
        using var game = new Game(10);
        // Slider value 1 means five questions.
        game.Do("slide Menu/NumberOfWords 1");
        int n = 0;
        // Only the fourth answer is wrong. Right, right, right, wrong, right gives 4/5 = 80.0% and
        // a best combo of 3.
        game.Play(5, w => ++n == 4 ? "錯" : w.ChineseWord[0]);
        var screen = game.Show();
        Assert.Contains("End/Count: 作答題數 5\nEnd/Right: 答對題數 4\nEnd/Wrong: 答錯題數 1\nEnd/Rate: 正確率 80.0%\n", screen);
        Assert.Matches(@"End/Time: 總時間 \d+\.\d\ds\nEnd/Average: 一題平均時間 \d+\.\d\ds\nEnd/Combo: 最高Combo 3\n", screen);
        Assert.DoesNotContain("inGame", screen);
        // The right and wrong answers are saved per word, in the totals file, and as five
        // challenge questions in today's log.
        Assert.Equal((4, 1), (game.Words.Sum(w => w.TrueAnsChi), game.Words.Sum(w => w.FalseAnsChi)));
        var totals = game.Load<StatisticalDataSp>("statisticalDataSp.json");
        Assert.Equal((4, 1), (totals.TotalTrueAnswerChi, totals.TotalFalseAnswerChi));
        Assert.Equal((5, 5), (game.Today.NumberOfChallenge, game.Today.DailyNumberOfChallenge));

        // Restart returns to the start block and clears the settlement screen.
        screen = game.Do("click Menu ReStartGame", "show");
        Assert.Contains("inGame/Block: 按空白鍵開始", screen);
        Assert.DoesNotContain("End/", screen);
        n = 0;
        game.Play(5, w => ++n == 1 ? w.ChineseWord[0] : "錯");
        // Only the first answer is right, so the best combo is 1. The four skipped lines are
        // Wrong, Rate, Time and Average.
        Assert.Matches("End/Right: 答對題數 1\n(.*\n){4}End/Combo: 最高Combo 1\n", game.Show());
        // Closing the game returns to the menu.
        screen = game.Do("click Menu CloseGame", "show");
        Assert.Contains("Menu/GameMode", screen);
        Assert.DoesNotContain("inGame", screen);
    }

    [Fact]
    public void PracticeRound_HasNoEndAndCountsPracticeOnly()
    {
        using var game = new Game(10);
        // One click switches to practice mode.
        game.Do("click Menu/GameMode Chang");
        game.Play(12, w => w.ChineseWord[0]);
        var screen = game.Show();
        // After 12 answers the counter points at question 13, because practice never ends.
        Assert.Contains("inGame/Question/Number: 13\n", screen);
        Assert.DoesNotContain("End/", screen);
        Assert.Equal(12, game.Load<StatisticalDataSp>("statisticalDataSp.json").PractiseQuestionOfNumberChi);
        // Practice answers are counted only as practice totals, not as per-word right answers or
        // challenge counts.
        Assert.Equal(0, game.Words.Sum(w => w.TrueAnsChi));
        Assert.Equal((12, 0), (game.Today.DailyNumberOfPractise, game.Today.DailyNumberOfChallenge));
    }

    [Fact]
    public void Statistics_ShowsTotalsAndSavesPlayTimeWhenItsMinuteChanges()
    {
        using var game = new Game(10);
        // The stored running time is half a second short of a minute, and its text is still 0h00m.
        game.Write("statisticalDataSp.json", "{\"TotalRunningTimeS\":59.5,\"TotalRunningTimeH\":\"0h00m\",\"TotalTrueAnswerChi\":3,"
            + "\"TotalFalseAnswerChi\":1,\"TotalFalseAnswerEng\":2,\"PractiseQuestionOfNumberEng\":7}");
        game.Start();
        var screen = game.Do("click Menu OpenStatisticalDataPlane", "show");
        Assert.Contains("Statistics/PlayTime: 遊戲時數:0h00m\nStatistics/Words: 單字庫題數:10\n", screen);
        // The rates come from right / (right + wrong): 3/4 = 75.00% and 0/2 = 0.00%.
        Assert.Contains("Statistics/ChiTotal: 總答題數:4\nStatistics/ChiRight: 答對題數:3\nStatistics/ChiWrong: 答錯題數:1\n"
            + "Statistics/ChiRate: 答對率:75.00%\nStatistics/EngTotal: 總答題數:2\nStatistics/EngRight: 答對題數:0\n"
            + "Statistics/EngWrong: 答錯題數:2\nStatistics/EngRate: 答對率:0.00%\nStatistics/PractiseChi: 總答題數:0\n"
            + "Statistics/PractiseEng: 總答題數:7\n", screen);
        // Opening the panel does not resave the time while the minute is unchanged.
        Assert.Contains("59.5,", game.Read("statisticalDataSp.json"));
        // Thirty frames are expected to carry the time past 60 s, which triggers a save with the
        // new minute text.
        game.Do("frames 30");
        Assert.Contains("\"TotalRunningTimeH\":\"0h01m\"", game.Read("statisticalDataSp.json"));
        Assert.Contains("Statistics/PlayTime: 遊戲時數:0h01m", game.Show());
    }

    [Fact]
    public void Clear_EmptiesStatisticsLogAndAnswerCounts()
    {
        using var game = new Game(10, w => w[0].FalseAnsEng = 4);
        // Two old log days and a nonzero English wrong count give the clear something to reset.
        game.WriteLog(new StudyLogData.LogData { Year = 2025, Month = 1, Day = 1 }, new StudyLogData.LogData { Year = 2025, Month = 1, Day = 2 });
        game.Write("statisticalDataSp.json", "{\"TotalFalseAnswerEng\":4}");
        game.Start();
        game.Do("click Menu OpenStudyLogData", "click Menu CloseStudyLogData", "click Menu OpenStatisticalDataPlane");
        // The clear needs a confirmation click in the clearData dialog.
        var screen = game.Do("click StatisticalData ClearData", "click clearData clear", "show");
        Assert.Contains("Statistics/EngWrong: 答錯題數:0", screen);
        Assert.Equal(0, game.Words[0].FalseAnsEng);
        Assert.Equal(0, game.Load<StatisticalDataSp>("statisticalDataSp.json").TotalFalseAnswerEng);
        var log = game.Load<StudyLogData>("studyLogData.json").LogDatalist;
        // The log is cut to a single fresh entry for today, with the current word count of 10.
        Assert.Equal((1, DateTime.Now.Day, 10), (log.Count, log[0].Day, log[0].WordOfNumber));

        screen = game.Do("click Menu CloseStatisticalDataPlane", "click Menu OpenStudyLogData", "show");
        Assert.Contains($"StudyLog/Content/0/Date: {DateTime.Now.Year}/{DateTime.Now.Month}/{DateTime.Now.Day}", screen);
        Assert.DoesNotContain("StudyLog/Content/1/", screen);
    }

    [Fact]
    public void StudyLog_ShowsADayARowWithItsChangesAndPagesWrap()
    {
        using var game = new Game(10);
        // Eleven old days plus today's new entry make 12 logs.
        game.WriteLog(Enumerable.Range(1, 11).Select(d => new StudyLogData.LogData
        {
            Year = 2025, Month = 1, Day = d, WordOfNumber = d, DailyWordOfNumber = d == 1 ? 3 : -2,
            NumberOfChallenge = 8, DailyNumberOfChallenge = 5, NumberOfPractise = 4, DailyNumberOfPractise = 1
        }).ToArray());
        game.Start();
        var screen = game.Do("click Menu OpenStudyLogData", "show");
        // Each row shows its total followed by the signed daily change, such as +3 or -2.
        Assert.Contains("StudyLog/Content/0/Date: 2025/1/1\nStudyLog/Content/0/Words: 單字數量: 1 (+3)\n"
            + "StudyLog/Content/0/Challenge: 挑戰模式題數: 8 (+5)\nStudyLog/Content/0/Practise: 練習模式題數: 4 (+1)\n", screen);
        Assert.Contains("StudyLog/Content/1/Words: 單字數量: 2 (-2)\n", screen);
        Assert.Contains("StudyLog/Count: 日誌數量:12\nStudyLog/Page: 1/2", screen);
        // With ten rows per page, going back from page 1 wraps to page 2. That page holds the
        // eleventh day and today's row, which shows +0 and 10 words.
        screen = game.Do("click StudyLog PreviousPage", "show");
        Assert.Contains("StudyLog/Page: 2/2", screen);
        Assert.Contains("StudyLog/Content/0/Date: 2025/1/11\n", screen);
        Assert.Contains("StudyLog/Content/1/Words: 單字數量: 10 (+0)\n", screen);
        // NextPage from the last page wraps to page 1.
        Assert.Contains("StudyLog/Content/0/Date: 2025/1/1\n", game.Do("click StudyLog NextPage", "show"));
    }

    [Fact]
    public void Creators_OpensTheArtLinkAndExitEndsTheGame()
    {
        using var game = new Game();
        // Opening the creators panel hides the menu, and the art link is recorded as an opened
        // address.
        var screen = game.Do("click Menu OpenCreators", "click Menu OpenLinkFreePixelArtHill", "show");
        Assert.Contains("Creators/Art: ", screen);
        Assert.DoesNotContain("Menu/", screen);
        Assert.Matches(@"opened: https://\S+free-pixel-art-hill", screen);
        // quitRequested is read before and after the click, so only ExitGame may set it.
        Assert.False(Application.quitRequested);
        game.Do("click Menu ExitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Effects_TitleWordsBackgroundRowHoverSignAndFill()
    {
        using var game = new Game(10);
        // After 70 frames at least one title word exists.
        game.Do("frames 70");
        var words = Host.Find("Menu/Title/Words").transform;
        var word = words.GetChild(0);
        float y = word.localPosition.y;
        game.Do("frames 5");
        // Five frames later the same word has risen, and its text is one of the list's English
        // words.
        Assert.True(word.localPosition.y > y);
        Assert.Contains(word.GetComponent<Text>().text, Game.English);
        game.Do("frames 150");
        // After 150 more frames that word object has been removed from the title.
        Assert.DoesNotContain(word, Enumerable.Range(0, words.childCount).Select(words.GetChild));

        var background = Host.Find("Menu/Title/Background").transform;
        // The background's x is sampled every frame for 110 frames. It must move right at least
        // once and stay between -10.5 and 0.
        var xs = Enumerable.Range(0, 110).Select(_ => { game.Do("frames 1"); return background.position.x; }).ToList();
        Assert.Contains(xs.Zip(xs.Skip(1)), p => p.Second > p.First);
        Assert.InRange(xs.Min(), -10.5f, 0f);

        game.Do("click Menu OpenDataBase");
        // Hovering and leaving a row set the row animator's onMouse flag.
        Assert.Contains("DataBase/Content/0 animator onMouse=True", game.Do("hover DataBase/Content/0", "show"));
        Assert.Contains("DataBase/Content/0 animator onMouse=False", game.Do("leave DataBase/Content/0", "show"));

        // The fill is preset before the round, and a fill of 0.375 is expected to show as 38.
        game.Get<Image>("inGame/ComboTime").fillAmount = 0.375f;
        game.Do("click Menu CloseDataBase", "click Menu OpenGame", "key Space", "type inGame/Question/Answer x", "enter inGame/Question/Answer");
        var screen = game.Show();
        Assert.Contains("inGame/ComboTime/Value: 38", screen);
        Assert.Contains("inGame/Question/Signs/0: X", screen);
        // A wrong answer shows an X sign, and moving to the next question clears the signs.
        Assert.DoesNotContain("Signs/0", game.Do("key Space", "show"));
    }
}
