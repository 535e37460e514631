/*
 * Checks Pitch through its public members and the stubbed engine state. Each test builds a fresh
 * Pitch, whose scene load clears the static object list, then drives steps and hits and asserts on
 * forces, colours, possession and the end message.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PitchTests
{
    [Fact]
    public void LaunchPushesTheBallOnceOnStep100()
    {
        var pitch = new Pitch();
        var rb = pitch.Ball.rb;
        // Starts at 1, so 99 steps run here and the next Step is the 100th, the one expected to
        // launch.
        for (int i = 1; i < 100; i++) pitch.Step();
        Assert.Equal(default, rb.totalForce);
        pitch.Step();
        var force = rb.totalForce;
        Assert.Equal(21.21, Math.Abs(force.x), 2);
        Assert.Equal(21.21, force.y, 2);
        pitch.Step();
        // An unchanged total after one more step shows the launch force is added once, not on
        // every step.
        Assert.Equal(force, rb.totalForce);
    }

    [Fact]
    public void TouchingAPlayerGivesThemTheBall()
    {
        var pitch = new Pitch();
        var sprite = pitch.Ball.GetComponent<SpriteRenderer>();
        pitch.Hit(9);
        Assert.Equal(1, pitch.Ball.BallPossess);
        Assert.Equal(new Color(0, 255, 255), sprite.color);
        Assert.True(pitch.Ball.ballPlosion.activeSelf);
        pitch.Hit(12);
        Assert.Equal(2, pitch.Ball.BallPossess);
        Assert.Equal(new Color(255, 255, 0), sprite.color);
    }

    [Fact]
    public void OnlyTheFirstGoalThatCountsEndsTheRound()
    {
        var pitch = new Pitch();
        var end = pitch.Ball.EndMessage.GetComponent<SpriteRenderer>();
        // None of these four hits may show the end message; only the pair that follows, 12 then 8,
        // enables it.
        foreach (int layer in new[] { 12, 11, 9, 8 }) pitch.Hit(layer);
        Assert.False(end.enabled);
        pitch.Hit(12);
        pitch.Hit(8);
        Assert.True(end.enabled);
        Assert.False(pitch.Ball.collision.enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, pitch.Ball.rbjoueur1.constraints);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, pitch.Ball.rbjoueur2.constraints);
        // After the end, further hits must not change the end colour set by the goal that counted.
        pitch.Hit(9);
        pitch.Hit(11);
        Assert.Equal(new Color(255, 255, 0), end.color);
    }

    [Fact]
    public void SceneReloads198StepsAfterTheGoal()
    {
        var pitch = new Pitch();
        pitch.Hit(11);
        Assert.Equal(new Color(0, 100, 255), pitch.Ball.EndMessage.GetComponent<SpriteRenderer>().color);
        // 197 steps leave the scene in place; the 198th must empty the list through LoadScene.
        for (int i = 1; i < 198; i++) pitch.Step();
        Assert.NotEmpty(SceneManager.objects);
        pitch.Step();
        Assert.Empty(SceneManager.objects);
        Assert.Equal("Pitch", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MonsterIsPushedUpEveryStep()
    {
        var pitch = new Pitch();
        var rb = pitch.Monster.rb;
        for (int i = 0; i < 20; i++)
        {
            float before = rb.totalForce.y;
            pitch.Step();
            // Each step must add a strictly positive upward push of at most 5.
            Assert.InRange(rb.totalForce.y - before, 1e-6f, 5f);
        }
        Assert.Equal(0, rb.totalForce.x);
    }
}
