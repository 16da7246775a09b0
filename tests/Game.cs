/*
 * Builds a separate game for each test. It finds the data folder by walking up from the test
 * binary, copies it into a new temporary directory, replaces ItemData.json with a generated word
 * list, and starts a Host there. The helpers drive the host with text commands and read or write
 * the JSON files directly. They load those files back through JsonUtility so tests can check what
 * the game saved. Parallel runs are off because Host.Find and Application are reached statically.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's scene on a fresh copy of data/ in a temporary folder, with n words written first.</summary>
public sealed class Game : IDisposable
{
    /// <summary>
    /// Word i takes English[i] for the first thirteen words and "word" plus i after that, so tests
    /// can name rows by their word.
    /// </summary>
    public static readonly string[] English = "apple banana cat dog egg fish grape horse ice juice kite lemon mouse".Split(' ');
    public readonly string dir = Path.Combine(Path.GetTempPath(), "wordgame-" + Guid.NewGuid().ToString("N"));
    public Host host;

    public Game(int words = 0, Action<List<ItemDB.ItemData>> edit = null)
    {
        var data = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(data, "data", "ItemData.json"))) data = Path.GetDirectoryName(data);
        Directory.CreateDirectory(dir);
        // Every data file is copied first; ItemData.json is then overwritten by the generated
        // list.
        foreach (var file in Directory.GetFiles(Path.Combine(data, "data"))) File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
        var itemDB = ScriptableObject.CreateInstance<ItemDB>();
        for (int i = 0; i < words; i++)
        {
            // Numbers start at 0 and each word gets one meaning with two empty slots; for example,
            // i = 3 gives dog.
            itemDB.ItemDatalist.Add(new ItemDB.ItemData { Number = i, EnglishWord = i < English.Length ? English[i] : "word" + i, ChineseWord = new[] { "詞" + i, "", "" } });
        }
        // Runs before serialising, so tests can preset marks or answer counts.
        edit?.Invoke(itemDB.ItemDatalist);
        Write("ItemData.json", JsonUtility.ToJson(itemDB));
        Start();
    }

    /// <summary>
    /// Builds a new Host over the same folder, so calling it again reloads files a test has just
    /// written.
    /// </summary>
    public void Start() => host = new Host(dir);

    public string Do(params string[] commands) => string.Concat(commands.Select(host.Do));

    public string Show() => host.Do("show");

    public T Get<T>(string path) => Host.Find(path).GetComponent<T>();

    public string Read(string file) => File.ReadAllText(Path.Combine(dir, file));

    public void Write(string file, string text) => File.WriteAllText(Path.Combine(dir, file), text);

    public T Load<T>(string file) where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        JsonUtility.FromJsonOverwrite(Read(file), asset);
        return asset;
    }

    public void WriteLog(params StudyLogData.LogData[] days)
    {
        var log = ScriptableObject.CreateInstance<StudyLogData>();
        log.LogDatalist.AddRange(days);
        Write("studyLogData.json", JsonUtility.ToJson(log));
    }

    /// <summary>
    /// Both properties reread the file on every access, so they always reflect the latest save;
    /// Today is the last log entry.
    /// </summary>
    public List<ItemDB.ItemData> Words => Load<ItemDB>("ItemData.json").ItemDatalist;
    public StudyLogData.LogData Today => Load<StudyLogData>("studyLogData.json").LogDatalist.Last();

    /// <summary>Opens the game from the menu and answers each question with what answer() gives for the word.</summary>
    public void Play(int questions, Func<ItemDB.ItemData, string> answer)
    {
        // Space starts the round before the first question is asked.
        Do("click Menu OpenGame", "key Space");
        var question = Get<Question>("inGame/Question");
        for (int i = 0; i < questions; i++)
        {
            // The question's own RandomNumber picks the word to answer, enter submits it and Space
            // moves on.
            Do("type inGame/Question/Answer " + answer(question.itemDB.ItemDatalist[question.RandomNumber]), "enter inGame/Question/Answer", "key Space");
        }
    }

    public void Dispose() => Directory.Delete(dir, true);
}
