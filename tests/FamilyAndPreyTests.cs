/*
 * Checks how the family member and the prey act in a rebuilt Gameplay scene: calling the family
 * onto a target, wandering and following at home, timed bites, level-ups, and prey reactions to
 * senses and damage. Movement is measured on the parent of each script's object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FamilyAndPreyTests
{
    readonly CheetahController cheetah;
    readonly FamilyAI mother;
    readonly AnimalsAI gazelle;
    readonly GameManager game;

    public FamilyAndPreyTests()
    {
        Play.Scene();
        cheetah = Play.Get<CheetahController>("Cheetah");
        mother = Play.Get<FamilyAI>("Mother");
        gazelle = Play.Get<AnimalsAI>("Gazelle");
        game = GameManager.Instance;
    }

    [Fact]
    public void CallPlacesTheFamilyAtTheCallPointRunningAtTheTarget()
    {
        Play.Touch("Cheetah", "OnTriggerStay", "Gazelle");
        // Calling puts the member at the call point, aimed at the target. It closes 14 to 15 units
        // in a second, and the call button unlocks somewhere between 49 and 50.2 s.
        cheetah.Call();
        Transform member = mother.transform.parent;
        Assert.Equal(game.FamilyCall.position, member.position);
        Assert.Same(gazelle.transform, mother.target);
        float before = Vector3.Distance(member.position, gazelle.transform.position);
        Host.Run(1);
        Assert.InRange(before - Vector3.Distance(member.position, gazelle.transform.position), 14, 15.1f);
        Assert.False(game.CallButton.GetComponent<Button>().interactable);
        Host.Run(48);
        Assert.False(game.CallButton.GetComponent<Button>().interactable);
        Host.Run(1.2f);
        Assert.True(game.CallButton.GetComponent<Button>().interactable);
    }

    [Fact]
    public void AtHomeTheMemberWandersAwayItFollowsAndBesideThePlayerItPauses()
    {
        // Exactly one of walking and resting holds. 200 draws reach all 5 waypoints, and excluding
        // Waypoint1 leaves the other 4.
        Assert.True(mother.Walking ^ mother.Resting);
        var chosen = new HashSet<string>();
        for (int i = 0; i < 200; i++)
        {
            mother.NewTarget();
            chosen.Add(mother.target.name);
        }
        Assert.Equal(5, chosen.Count);
        chosen.Clear();
        for (int i = 0; i < 200; i++)
        {
            mother.NewTarget(GameObject.Find("Waypoint1"));
            chosen.Add(mother.target.name);
        }
        Assert.Equal(4, chosen.Count);
        Assert.DoesNotContain("Waypoint1", chosen);

        // An expiring timer switches state on the next frame and restarts at StateChangeInterval.
        mother.Walking = false;
        mother.StateChangeTimer = 0.01f;
        Host.Frame();
        Assert.True(mother.Walking ^ mother.Resting);
        Assert.Equal(mother.StateChangeInterval, mother.StateChangeTimer);

        // Away from home, re-enabling aims the member at the cheetah. It closes more than 1 unit
        // in 0.1 s, stops while touching the cheetah and runs again on leaving.
        Play.Touch("Cheetah", "OnTriggerExit", "Home");
        mother.enabled = false;
        mother.enabled = true;
        Assert.Same(cheetah.transform, mother.target);
        Transform member = mother.transform.parent;
        float before = Vector3.Distance(member.position, cheetah.transform.position);
        Host.Run(0.1f);
        Assert.True(Vector3.Distance(member.position, cheetah.transform.position) < before - 1);
        Play.Touch("Mother", "OnTriggerStay", "Cheetah");
        Vector3 paused = member.position;
        Host.Run(0.1f);
        Assert.Equal(paused, member.position);
        Play.Touch("Mother", "OnTriggerExit", "Cheetah");
        Assert.True(mother.Runing);
    }

    [Fact]
    public void CalledMemberBitesThePreyEachIntervalAndComesBackWhenItDies()
    {
        Play.Touch("Cheetah", "OnTriggerStay", "Gazelle");
        cheetah.Call();
        // Touching the prey body starts an attack. Bites deal 2 and repeat after somewhere between
        // 1.9 and 2.1 s.
        Play.Touch("Mother", "OnTriggerEnter", "GazelleBody");
        Assert.True(mother.Attacking);
        Play.Touch("MotherBite", "OnTriggerStay", "GazelleBody");
        Assert.Equal(18, gazelle.Health);
        Host.Run(1.9f);
        Play.Touch("MotherBite", "OnTriggerStay", "GazelleBody");
        Assert.Equal(18, gazelle.Health);
        Host.Run(0.2f);
        Play.Touch("MotherBite", "OnTriggerStay", "GazelleBody");
        Assert.Equal(16, gazelle.Health);
        // Once the prey dies, the member stops attacking and runs back to the cheetah.
        gazelle.Damage(16);
        Assert.Same(cheetah.transform, mother.target);
        Assert.False(mother.Attacking);
        Assert.True(mother.Runing);
    }

    [Fact]
    public void LevelUpRaisesPowerToTwelveAndIsSavedAndDamageCriesForHelp()
    {
        // The first level-up gives power 3 with a message, and 20 more stop at 12. Re-enabling
        // restores 12 after the field is set to 1, so the level is reloaded rather than kept in
        // the field.
        mother.AttackPowerUpdate();
        Assert.Equal(3, mother.AttackPower);
        Assert.True(Play.Shows("Family Level Up"));
        for (int i = 0; i < 20; i++)
        {
            mother.AttackPowerUpdate();
        }
        Assert.Equal(12, mother.AttackPower);
        mother.AttackPower = 1;
        mother.enabled = false;
        mother.enabled = true;
        Assert.Equal(12, mother.AttackPower);
        // Damage to the member bleeds and shows a call for help.
        mother.Damage(5);
        Assert.True(mother.Blood.isPlaying);
        Assert.True(Play.Shows("Help"));
    }

    [Fact]
    public void PreyRunsAtThePlayerAttacksOnTouchAndChasesWhenLeft()
    {
        Transform prey = gazelle.transform.parent;
        float before = Vector3.Distance(prey.position, cheetah.transform.position);
        // Sensing the member sends the gazelle running at the player, 11 to 12 units in a second.
        // Sensing the cheetah makes it bite for 5 and stand still.
        Play.Touch("GazelleSense", "OnTriggerEnter", "Mother");
        Host.Run(1);
        Assert.InRange(before - Vector3.Distance(prey.position, cheetah.transform.position), 11, 12.1f);
        Play.Touch("GazelleSense", "OnTriggerEnter", "Cheetah");
        Host.Frame();
        Assert.Equal(95, cheetah.Health);
        Vector3 biting = prey.position;
        Host.Run(0.5f);
        Assert.Equal(biting, prey.position);
        // After the cheetah leaves, the gazelle moves again without biting.
        Play.Touch("GazelleSense", "OnTriggerExit", "Cheetah");
        Host.Run(0.5f);
        Assert.NotEqual(biting, prey.position);
        Assert.Equal(95, cheetah.Health);
    }

    [Fact]
    public void PreyDiesAtNoHealthAndThenIgnoresDamageAndContacts()
    {
        // Non-lethal damage bleeds and floats a "-5" text. At 0 health the gazelle plays Death,
        // stays at 0, ignores senses and stays put.
        gazelle.Damage(5);
        Assert.Equal(15, gazelle.Health);
        Assert.True(gazelle.Blood.isPlaying);
        Assert.True(Play.Shows("-5"));
        Assert.False(gazelle.isDead);
        gazelle.Damage(15);
        Assert.True(gazelle.isDead);
        Assert.Equal("Death", gazelle.GetComponent<Animator>().state);
        gazelle.Damage(5);
        Assert.Equal(0, gazelle.Health);
        Play.Touch("GazelleSense", "OnTriggerEnter", "Cheetah");
        Play.Touch("GazelleSense", "OnTriggerEnter", "Mother");
        Vector3 body = gazelle.transform.parent.position;
        Host.Run(1);
        Assert.False(gazelle.Attacking);
        Assert.Equal(body, gazelle.transform.parent.position);
        Assert.Equal(100, cheetah.Health);
    }
}
