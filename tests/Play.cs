using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using klondike;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as Player does: the stand-in frame loop, the layouts, mouse and keys.
/// Positions are world units (a hundred screen pixels each).
/// </summary>
static class Play
{
    public static readonly List<string> Log = new List<string>();
    static Play() { Console.SetOut(new Recorder()); }

    /// <summary>Keeps what Debug.Log prints.</summary>
    class Recorder : System.IO.StringWriter
    {
        public override void WriteLine(string s) => Log.Add(s);
    }

    /// <summary>A new install from scene 0: the menu is up once the preloader and the loading screen are done.</summary>
    public static void Menu(bool bFirstTime = true)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.Reset();
        CMain.s_bFirstTimePlay = bFirstTime;
        CMain.s_bAudioActive = true;
        Log.Clear();
        EngineHost.Start(typeof(CMain).Assembly);
        Wait(7.3f);
    }

    /// <summary>A game in the given mode, from the menu through the mode choice, dealt and turned.</summary>
    public static CGame Game(bool bOneCard, int[] aDeal = null, int iSeed = 1)
    {
        Menu();
        Click(8, 3.5f);
        Wait(2.2f);
        UnityEngine.Random.InitState(iSeed);
        if (aDeal != null) Deal(aDeal);
        Click(bOneCard ? 5 : 11, 3.84f);
        Wait(8);
        return CGame.s_oGame;
    }

    /// <summary>Makes the next shuffle give _aCard[i] = deck card aDeal[i] (deck index = suit*13 + rank-1).</summary>
    public static void Deal(int[] aDeal)
    {
        var aLeft = Enumerable.Range(0, 52).ToList();
        var aValues = new Queue<double>();
        foreach (int iCard in aDeal)
        {
            aValues.Enqueue(aLeft.Count > 1 ? aLeft.IndexOf(iCard) / (double)(aLeft.Count - 1) : 0);
            aLeft.Remove(iCard);
        }
        typeof(UnityEngine.Random).GetField("s_oRandom", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Prepared(aValues));
    }

    class Prepared : System.Random
    {
        readonly Queue<double> _aValues;
        public Prepared(Queue<double> aValues) { _aValues = aValues; }
        public override double NextDouble() => _aValues.Count > 0 ? _aValues.Dequeue() : 0;
    }

    public static int Card(int iRank, int iSuit) => iSuit * 13 + iRank - 1;

    /// <summary>
    /// A deal with the given cards at tableau places (row, column; the top of column c is row c)
    /// and the stock turning aStock first to last; the other cards fill the rest in deck order.
    /// </summary>
    public static int[] Deal(Dictionary<(int, int), int> aBoard, params int[] aStock)
    {
        int[] aDeal = Enumerable.Repeat(-1, 52).ToArray();
        for (int k = 0; k < aStock.Length; k++) aDeal[23 - k] = aStock[k];
        int iIndex = 0;
        for (int iRow = 0; iRow < 7; iRow++)
        {
            for (int iCol = iRow; iCol < 7; iCol++, iIndex++)
            {
                if (aBoard.TryGetValue((iRow, iCol), out int iCard)) aDeal[51 - iIndex] = iCard;
            }
        }
        // Aces left over go face down to the bottom of the long columns, where no short game reaches.
        var aRest = new Queue<int>(Enumerable.Range(0, 52).Except(aDeal).OrderBy(c => c % 13 == 0 ? 0 : 1));
        foreach (int i in Enumerable.Range(45, 7).Concat(Enumerable.Range(0, 45)).Where(i => aDeal[i] < 0)) aDeal[i] = aRest.Dequeue();
        return aDeal;
    }

    public static readonly Vector2 Stock = new Vector2(3.12f, 5.37f), Waste = new Vector2(4.23f, 5.37f);
    public static Vector2 Pile(int iSuit) => new Vector2(iSuit % 2 == 0 ? 3.12f : 4.23f, iSuit < 2 ? 3.15f : 1.58f);
    /// <summary>Where a card lands on top of the given one.</summary>
    public static Vector2 Below(CCard oCard) => Pos(oCard) - new Vector2(0, 0.26f);

    public static void Wait(float fSeconds) => EngineHost.Run(fSeconds);

    static void _frame(float x, float y, bool bDown, bool bUp)
    {
        Input.SetMouse(x * 100, y * 100, bDown, bUp);
        EngineHost.Frame();
    }

    public static void Click(float x, float y)
    {
        _frame(x, y, true, false);
        _frame(x, y, false, true);
    }

    public static void Drag(Vector2 a, Vector2 b, float fWait = 0.6f)
    {
        _frame(a.x, a.y, true, false);
        for (int i = 1; i <= 10; i++) _frame(a.x + (b.x - a.x) * i / 10, a.y + (b.y - a.y) * i / 10, false, false);
        _frame(b.x, b.y, false, true);
        Wait(fWait);
    }

    public static void Key()
    {
        Input.PressKey(KeyCode.Escape);
        EngineHost.Frame();
    }

    /// <summary>The shown card of that rank and suit on the board, or null.</summary>
    public static CCard Shown(int iRank, int iSuit) =>
        UnityEngine.Object.FindObjectOfType<CGame>().transform.Find("Board/CardContainer").Cast<Transform>()
            .Where(t => t.gameObject.activeSelf && t.name == "card_" + Card(iRank, iSuit) && t.GetComponent<SpriteRenderer>().sprite.name != "back")
            .Select(t => t.GetComponent<CCard>()).LastOrDefault();

    public static Vector2 Pos(CCard oCard) => oCard.transform.position;

    public static void Near(Vector2 a, Vector2 b) => Assert.True((a - b).magnitude < 0.01f, $"{b} is not at {a}");

    /// <summary>An object by path from its top object, as Transform.Find takes it.</summary>
    public static Transform Obj(string szPath)
    {
        string[] a = szPath.Split(new[] { '/' }, 2);
        Transform t = GameObject.Find(a[0])?.transform;
        return a.Length > 1 ? t?.Find(a[1]) : t;
    }

    public static string Text(string szPath) =>
        Obj(szPath).GetComponent<TextMesh>()?.text ?? Obj(szPath).GetComponent<UnityEngine.UI.Text>().text;

    public static T Private<T>(object o, string szField) =>
        (T)o.GetType().GetField(szField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
}
