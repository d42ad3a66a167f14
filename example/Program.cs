// The start, doing the engine's part: Build makes in code the scene that a Unity scene would hold,
// from the real scripts, and Main plays its frames, printing what each script did.
using System;
using UnityEngine;
using static UnityEngine.Engine;

public static class Example
{
    /// <summary>
    /// The fixed step every Step call is given here: 50 frames per second, and in Trace one frame
    /// per point.
    /// </summary>
    public const float Frame = 0.02f;

    /// <summary>
    /// The scene that Build makes, kept in statics so Main and the tests can reach it; each Build
    /// replaces all of them.
    /// </summary>
    public static SymbolDrawing drawing, chargeDrawing;
    public static SymbolBarrier barrier;
    public static SymbolCharge charge;
    public static CircleExplosion circle;
    public static GameObject[] enemies;
    public static PointAndGo pointAndGo;
    public static PulseAlpha pulse;
    public static SquareEnemyStop square;

    public static void Build()
    {
        // NewScene empties the scene, the routines, the clock and the mouse buttons, so a second
        // Build, as each test does, starts from nothing.
        NewScene();
        drawing = Drawing(new Vector3(0, 0, 0));
        // The script goes on the drawing's inactive barrier object, so the engine gives it no
        // Start or Update until that object is set active; its link back to the drawing is set by
        // hand, as the Inspector would.
        barrier = drawing.SymbolBarrier.AddComponent<SymbolBarrier>();
        barrier.symbolDrawingRef = drawing;
        chargeDrawing = Drawing(new Vector3(50, 0, 0));
        charge = chargeDrawing.SymbolBarrier.AddComponent<SymbolCharge>();
        charge.symbolDrawingRef = chargeDrawing;
        circle = new GameObject().AddComponent<CircleExplosion>();
        circle.Explosion = new GameObject();
        // Two enemies on layer 11 and one on layer 0, so the printout after the explosion tells
        // the layers apart.
        enemies = new[] { Enemy(11), Enemy(11), Enemy(0) };
        pointAndGo = new GameObject().AddComponent<PointAndGo>();
        pointAndGo.transform.position = new Vector3(-0.09f, 0.243f, 16.69f);
        pulse = new GameObject().AddComponent<PulseAlpha>();
        pulse.gameObject.AddComponent<MeshRenderer>();
        square = new GameObject().AddComponent<SquareEnemyStop>();
    }

    // A symbol with three points in front of it, and its barrier object, inactive at first.
    static SymbolDrawing Drawing(Vector3 position)
    {
        GameObject body = new GameObject();
        body.transform.position = position;
        SymbolDrawing symbol = body.AddComponent<SymbolDrawing>();
        symbol.SymbolImage = body.AddComponent<MeshRenderer>();
        symbol.TutorialAnim = body.AddComponent<Animator>();
        foreach (Vector3 place in new[] { new Vector3(-2, 0, 5), new Vector3(0, 2, 5), new Vector3(2, 0, 5) })
        {
            // Each point is tagged DrawingCollider and parented to the body, so
            // GetComponentsInChildren returns them in creation order, the order that Aim's index
            // counts.
            Collider point = new GameObject { tag = "DrawingCollider" }.AddComponent<Collider>();
            point.transform.parent = body.transform;
            point.transform.position = position + place;
        }
        symbol.SymbolBarrier = new GameObject();
        symbol.SymbolBarrier.SetActive(false);
        return symbol;
    }

    static GameObject Enemy(int layer)
    {
        GameObject enemy = new GameObject { tag = "Enemy", layer = layer };
        enemy.AddComponent<EnemyController>();
        return enemy;
    }

    /// <summary>
    /// Points forward from the symbol at its point'th collider still under it, so a ray along
    /// forward passes through that point; point must be below the number of points still active, or
    /// the index is out of range.
    /// </summary>
    public static void Aim(SymbolDrawing symbol, int point)
    {
        symbol.transform.forward = symbol.GetComponentsInChildren<Collider>()[point].transform.position - symbol.transform.position;
    }

    // With the left button held, aims the symbol at each of its first points for one frame.
    public static void Trace(SymbolDrawing symbol, int points)
    {
        mouseButtons[0] = true;
        for (int i = 0; i < points; i++)
        {
            Aim(symbol, i);
            Step(Frame);
        }
        mouseButtons[0] = false;
    }

    public static void Play(float seconds)
    {
        for (float played = 0; played < seconds; played += Frame)
        {
            Step(Frame);
        }
    }

    static void Print(string step, SymbolDrawing symbol)
    {
        Console.WriteLine(step + ": " + symbol.State + ", shield up: " + symbol.SymbolBarrier.activeSelf);
    }

    public static void Main()
    {
        Build();
        // One frame first, so each active behaviour has had Start before both states are forced to
        // Drawing.
        Step(Frame);
        drawing.State = chargeDrawing.State = SymbolDrawing.SymbolsState.Drawing;
        Trace(drawing, 3);
        Print("Barrier symbol traced", drawing);
        // One frame past the barrier's lifetime, so its end has been reached.
        Play(barrier.Lifetime + Frame);
        Print(barrier.Lifetime + " s later", drawing);
        Trace(chargeDrawing, 3);
        Print("Charge symbol traced, charge " + charge.Charge, chargeDrawing);
        // Ends only once SymbolCharge's object is inactive; the tests expect that after an attack
        // takes the charge past zero.
        while (charge.gameObject.activeSelf)
        {
            charge.AttackSymbol(1);
            Print("Attacked, charge " + charge.Charge, chargeDrawing);
        }
        circle.boom = true;
        Play(0.3f);
        foreach (GameObject enemy in enemies)
        {
            // An enemy counts as false once Destroy has run on it, through Object's bool
            // conversion.
            Console.WriteLine("Enemy on layer " + enemy.layer + (enemy ? " stands" : " was killed"));
        }
        Play(1);
        Vector3 position = pointAndGo.transform.position;
        Console.WriteLine("PointAndGo at (" + position.x + ", " + position.y + ", " + position.z + ")");
        Console.WriteLine("PulseAlpha alpha: " + pulse.GetComponent<Renderer>().material.GetColor("_Color").a);
        // SendMessage calls OnCollisionEnter on each behaviour of the object and passes a
        // collision whose object is tagged SQUARE.
        square.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject { tag = "SQUARE" } });
        Console.WriteLine("SquareEnemyStop touched a SQUARE object");
    }
}
