using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A level played from the title screen by a signed-in player, with the achievements that the
/// game unlocks recorded in <see cref="unlocked"/>.
/// </summary>
public abstract class LevelPlayTest : EngineTest
{
    protected readonly List<string> unlocked = new List<string>();
    readonly GoogleGPGSAgent.OnAchievementUnlocked_Delegate unlock;

    protected LevelPlayTest()
    {
        unlock = unlocked.Add;
        GoogleGPGSAgent.OnAchievementUnlocked += unlock;
    }

    public override void Dispose()
    {
        GoogleGPGSAgent.OnAchievementUnlocked -= unlock;
        base.Dispose();
    }

    /// <summary>Plays level 12 with the truck as car 0 at the weapon level, past its counter; returns the truck.</summary>
    protected GameObject Play(LevelScene.Truck truck, int weapon, Action extra = null)
    {
        ReachTitleScreen();
        GoogleGPGS.Instance().Login();
        GameManager.loginForAchievements = true;
        LevelScene.Register(12, 0, truck, extra);
        LevelScene.Saved.currentCar = 0;
        LevelScene.Saved.currentWeapon[0] = weapon;
        LevelScene.Saved.isTutorial = false;
        LevelScene.Load(12);
        LevelScene.EndCounter();
        return LevelScene.Car();
    }

    /// <summary>Where the truck's turret aims: the heading (degrees right of ahead) of its hidden bullet template's y axis.</summary>
    protected static float Heading(GameObject car)
    {
        Vector3 aim = car.GetComponentsInChildren<Transform>(true).First(t => t.name == "BulletPositionMiniGun(Clone)").up;
        return Mathf.Atan2(aim.x, aim.z) * Mathf.Rad2Deg;
    }

    /// <summary>An on-screen button of the HUD pressed or released, as ButtonsEventTriggers reports it.</summary>
    protected static void Button(string name, bool pressed)
    {
        GameObject button = new GameObject(name);
        IInput input = GameManager.Instance.GetInputManager();
        if (pressed)
            input.TriggerButtonPressedEvent(button);
        else
            input.TriggerButtonUpEvent(button);
        UnityEngine.Object.Destroy(button);
    }
}
