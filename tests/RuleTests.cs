/*
 * Drives a scripted Game through its word list, clicks, keys and screen text to check two rules:
 * how the draw box weights words by their answer counters, and how typed answers are judged and
 * counted in each language mode.
 */
using System.Linq;
using Xunit;

/// <summary>The rules the jobs rest on that the job tests do not reach.</summary>
public class RuleTests
{
    [Fact]
    public void Draw_AddsASlotPerWrongAnswerAboveTheRightOnesAndNoRepeatUntilRefilled()
    {
        using var game = new Game(3, w => { w[0].FalseAnsChi = 5; w[0].TrueAnsChi = 2; w[1].TrueAnsChi = 4; w[2].FalseAnsEng = 2; });
        var draw = game.Get<Draw>("Draw");
        draw.LoadingRandomBox();
        // Word 0 has three more wrong than right Chinese answers, so it gets 1 + 3 = 4 slots,
        // while word 1, with only right answers, still keeps one slot.
        Assert.Equal(new[] { 0, 0, 0, 0, 1, 2 }, draw.randomBox.Box);
        game.Do("click Menu/LanguageMode Chang");
        draw.LoadingRandomBox();
        // After the mode switch the English counters apply: word 2's two wrong answers give it 3
        // slots, and word 0 drops to one.
        Assert.Equal(new[] { 0, 1, 2, 2, 2 }, draw.randomBox.Box);
        Assert.Equal(new[] { 0, 1, 2 }, new[] { draw.DrawFunction(), draw.DrawFunction(), draw.DrawFunction() }.OrderBy(i => i));
        // The three draws are all different, yet the box keeps its five slots, so drawing does not
        // remove them.
        Assert.Equal(5, draw.randomBox.Box.Count);
    }

    [Fact]
    public void Question_TakesAnyMeaningNeverAnEmptyOneAndOnlyExactEnglish()
    {
        using var game = new Game(10, w => w.ForEach(x => x.ChineseWord = new[] { "甲", "", "丙" }));
        string Answer(string text) => game.Do("type inGame/Question/Answer " + text, "enter inGame/Question/Answer", "show");
        game.Do("click Menu OpenGame", "key Space");
        var screen = Answer("丙");
        Assert.Contains("inGame/Question/TrueAnswer: 甲\ninGame/Question/Signs/0: O\n", screen);
        // An empty answer is judged wrong, and the listed meanings skip the empty one.
        Assert.Contains("inGame/Question/TrueAnswer: 甲 丙\ninGame/Question/Signs/0: X\n", game.Do("key Space", "enter inGame/Question/Answer", "show"));
        game.Do("enter inGame/Question/Answer");
        // Pressing enter again on a question already judged changes no counter, so the totals stay
        // at one right and one wrong.
        Assert.Equal((1, 1), (game.Words.Sum(w => w.TrueAnsChi), game.Words.Sum(w => w.FalseAnsChi)));

        game.Do("click Menu CloseGame", "click Menu/LanguageMode Chang", "click Menu OpenGame", "key Space");
        var question = game.Get<Question>("inGame/Question");
        var word = Game.English[question.RandomNumber];
        Assert.Contains("inGame/Question/Word: 甲\n", game.Show());
        // An uppercased English answer is judged wrong, because the match must be exact, case
        // included.
        Assert.Contains("inGame/Question/TrueAnswer: " + word + "\ninGame/Question/Signs/0: X\n", Answer(word.ToUpper()));
        game.Do("key Space");
        Assert.Contains("inGame/Question/Signs/0: O\n", Answer(Game.English[question.RandomNumber]));
        Assert.Equal((1, 1), (game.Words.Sum(w => w.TrueAnsEng), game.Words.Sum(w => w.FalseAnsEng)));
    }
}
