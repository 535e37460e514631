/*
 * Runs the game's scripts without the real engine. The constructor loads the Pitch scene, builds
 * the ball, the monster and the other named objects with the components the scripts read, then
 * sends Start to every object. Step sends FixedUpdate as one tick, and Hit fakes a ball collision
 * on a chosen layer. Main runs 100 steps, applies one hit per layer argument, then steps until the
 * scene reloads.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Does the engine's part for the scripts.
public class Pitch
{
    public readonly Ballendgame Ball;
    public readonly forceMonster Monster;

    public Pitch()
    {
        // Loading first clears the shared object list, so the scene holds only the objects made
        // below.
        SceneManager.LoadScene("Pitch");
        var ball = new GameObject("Ball");
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<SpriteRenderer>();
        Ball = ball.AddComponent<Ballendgame>();
        Ball.rb = ball.AddComponent<Rigidbody2D>();
        Ball.ballPlosion = new GameObject("ballPlosion");
        Ball.ballPlosion.SetActive(false);
        new GameObject("EndMessage").AddComponent<SpriteRenderer>().enabled = false;
        new GameObject("Tete").AddComponent<Rigidbody2D>();
        new GameObject("Tete (3)").AddComponent<Rigidbody2D>();
        var monster = new GameObject("Monster");
        Monster = monster.AddComponent<forceMonster>();
        Monster.rb = monster.AddComponent<Rigidbody2D>();
        // Sent last, so every object above already exists when any Start handler runs.
        Send("Start");
    }

    public void Step() => Send("FixedUpdate");

    public void Hit(int layer) => Ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject("Hit") { layer = layer } });

    static void Send(string message)
    {
        // Copied to an array because a handler that creates objects or reloads the scene changes
        // the list, which would make a foreach over the list itself throw.
        foreach (var o in SceneManager.objects.ToArray()) o.SendMessage(message);
    }

    public static void Main(string[] args)
    {
        var pitch = new Pitch();
        var ball = pitch.Ball;
        var end = ball.EndMessage.GetComponent<SpriteRenderer>();
        for (int i = 0; i < 100; i++) pitch.Step();
        Console.WriteLine($"launch {ball.rb.totalForce}");
        foreach (var layer in args)
        {
            pitch.Hit(int.Parse(layer));
            Console.WriteLine($"hit {layer}: possession {ball.BallPossess}, ball {ball.GetComponent<SpriteRenderer>().color}, end {(end.enabled ? end.color : "none")}");
        }
        int step = 100;
        // Stops when a reload empties the list or at step 400, whichever comes first.
        for (; SceneManager.objects.Count > 0 && step < 400; step++) pitch.Step();
        Console.WriteLine($"step {step}: reloaded {SceneManager.objects.Count == 0}, monster push {pitch.Monster.rb.totalForce}");
    }
}
