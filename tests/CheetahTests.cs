/*
 * Checks the cheetah's HUD, movement, stamina costs, combat, feeding and carrying in a Gameplay
 * scene that the constructor rebuilds for every test. Tests steer through Host axes, buttons and
 * elapsed time, call controller methods directly, send contact messages through Play, and read
 * results from the controller and GameManager's UI.
 */
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class CheetahTests
{
    readonly CheetahController cheetah;
    readonly AnimalsAI gazelle;
    readonly GameManager game;

    public CheetahTests()
    {
        Play.Scene();
        cheetah = Play.Get<CheetahController>("Cheetah");
        gazelle = Play.Get<AnimalsAI>("Gazelle");
        game = GameManager.Instance;
    }

    [Fact]
    public void HudShowsHealthAndStaminaAndBloodWhenLow()
    {
        Assert.Equal("100/100", game.Healthtxt.text);
        Assert.Equal("100/100", game.Staminatxt.text);
        Assert.Equal(100, game.PlayerHealthBar.value);
        Assert.Equal(100, game.StaminaBar.value);
        Assert.False(game.BloodPanel.activeSelf);
        // At 10 health the blood panel shows, once the next frame updates the HUD.
        cheetah.Health = 10;
        Host.Frame();
        Assert.True(game.BloodPanel.activeSelf);
    }

    [Fact]
    public void RunningIsFasterAndSpendsStaminaUntilTheRunButtonLocks()
    {
        Host.Axes["Vertical"] = 1;
        Host.Run(1);
        Assert.Equal(3, cheetah.transform.position.z, 1);
        // Walking covers 3 units a second. After RunState a second covers 10 (z goes from 3 to 13)
        // and spends 5 stamina.
        cheetah.RunState();
        Host.Run(1);
        Assert.Equal(13, cheetah.transform.position.z, 1);
        Assert.Equal(95, cheetah.Stamina, 1);
        // At that rate the remaining 95 stamina lasts 19 s, so running stops and the button locks.
        Host.Run(19.5f);
        Assert.False(cheetah.Run);
        Assert.False(game.RunButton.GetComponent<Button>().interactable);
        Assert.True(Play.Shows("No Stamina"));
        // At rest the run button stays locked until stamina is back at 100, which takes between 17
        // and 18 s.
        Host.Axes.Clear();
        Host.Run(17);
        Assert.False(game.RunButton.GetComponent<Button>().interactable);
        Host.Run(1);
        Assert.True(cheetah.Stamina >= 100);
        Assert.True(game.RunButton.GetComponent<Button>().interactable);
    }

    [Fact]
    public void JumpCostsStaminaAndLocksItsButtonUntilRefilled()
    {
        Host.Buttons.Add("Jump");
        Host.Frame(0);
        Host.Frame(2);
        // A jump costs 10 stamina and locks its button for about 10 s: it is still locked at 9.5 s
        // and open by 10.2 s.
        Assert.Equal(90, cheetah.Stamina);
        Assert.False(game.JumpButton.GetComponent<Button>().interactable);
        Host.Run(9.5f);
        Assert.False(game.JumpButton.GetComponent<Button>().interactable);
        Host.Run(0.7f);
        Assert.True(game.JumpButton.GetComponent<Button>().interactable);
        // Exactly 10 stamina is not enough: nothing is spent and a warning shows.
        cheetah.Stamina = 10;
        Host.Buttons.Add("Jump");
        Host.Run(0.04f);
        Assert.Equal(10, cheetah.Stamina, 1);
        Assert.True(Play.Shows("Not Enough Stamina"));
    }

    [Fact]
    public void AttackCostsStaminaAndTheBiteLandsOnceASecond()
    {
        // The gazelle contact sets the target. A bite costs 5 stamina and deals 2 damage (20 to
        // 18).
        Play.Touch("Cheetah", "OnTriggerStay", "Gazelle");
        cheetah.Attack();
        Play.Touch("CheetahBite", "OnTriggerStay", "GazelleBody");
        Assert.Equal(95, cheetah.Stamina);
        Assert.Equal(18, gazelle.Health);
        // A repeat within the 1 s cooldown changes nothing. After 1.1 s the next bite costs
        // stamina and hurts again.
        cheetah.Attack();
        Play.Touch("CheetahBite", "OnTriggerStay", "GazelleBody");
        Assert.Equal(95, cheetah.Stamina);
        Assert.Equal(18, gazelle.Health);
        Host.Run(1.1f);
        cheetah.Attack();
        Play.Touch("CheetahBite", "OnTriggerStay", "GazelleBody");
        Assert.Equal(90, cheetah.Stamina);
        Assert.Equal(16, gazelle.Health);
        Host.Run(1.1f);
        // At 10 stamina the attack is refused, yet AttackReady stays set. Once the last 16 health
        // is gone, Attack offers eating instead.
        cheetah.Stamina = 10;
        cheetah.Attack();
        Assert.True(Play.Shows("No Stamina"));
        Assert.True(cheetah.AttackReady);
        gazelle.Damage(16);
        cheetah.Attack();
        Assert.True(Play.Shows("Eat It"));
    }

    [Fact]
    public void HurtCheetahStepsBackOrDiesAndRespawnsWhole()
    {
        // The prey's sense contact makes it bite on the next frame, taking health from 100 to 95.
        Play.Touch("GazelleSense", "OnTriggerEnter", "Cheetah");
        Host.Frame();
        Assert.Equal(95, cheetah.Health);
        Play.Touch("GazelleSense", "OnTriggerExit", "Cheetah");
        // Leaving 5 health keeps the cheetah alive, and after 3.1 s it is back at the respawn
        // point with 100. Lethal damage revives it whole after the same wait.
        cheetah.Damage(90);
        Assert.False(cheetah.isDead);
        Host.Run(3.1f);
        Assert.Equal(100, cheetah.Health);
        Assert.Equal(game.RespawnPoint.position, cheetah.transform.position);
        cheetah.Damage(100);
        Assert.True(cheetah.isDead);
        Host.Run(3.1f);
        Assert.False(cheetah.isDead);
        Assert.Equal(100, cheetah.Health);
        Assert.Equal("100/100", game.Healthtxt.text);
    }

    [Fact]
    public void TouchingAnimalsSetsTheTargetAndShowsItsButtons()
    {
        // A live gazelle offers calling but not eating. After 20 damage kills it, its body offers
        // eating and pickup and moves the mouth onto its carry point.
        Play.Touch("Cheetah", "OnTriggerStay", "Gazelle");
        Assert.Same(gazelle, cheetah.Animal);
        Assert.True(game.CallButton.gameObject.activeSelf);
        Play.Touch("Cheetah", "OnTriggerStay", "GazelleBody");
        Assert.False(game.Eatbutton.gameObject.activeSelf);
        gazelle.Damage(20);
        Play.Touch("Cheetah", "OnTriggerStay", "GazelleBody");
        Assert.True(game.Eatbutton.gameObject.activeSelf);
        Assert.True(game.PickUpButton.gameObject.activeSelf);
        Assert.Equal(game.CatPointGaezelle.position, game.CheetahMouth.position);
        // Leaving both contacts hides the buttons and clears the target.
        Play.Touch("Cheetah", "OnTriggerExit", "GazelleBody");
        Play.Touch("Cheetah", "OnTriggerExit", "Gazelle");
        Assert.False(game.Eatbutton.gameObject.activeSelf);
        Assert.False(game.PickUpButton.gameObject.activeSelf);
        Assert.False(game.CallButton.gameObject.activeSelf);
        Assert.Null(cheetah.Animal);

        // A dead boar can be eaten but neither called on nor picked up.
        Play.Get<AnimalsAI>("Boar").Damage(20);
        Play.Touch("Cheetah", "OnTriggerStay", "Boar");
        Play.Touch("Cheetah", "OnTriggerStay", "BoarBody");
        Assert.False(game.CallButton.gameObject.activeSelf);
        Assert.True(game.Eatbutton.gameObject.activeSelf);
        Assert.False(game.PickUpButton.gameObject.activeSelf);

        Play.Touch("Cheetah", "OnTriggerExit", "Home");
        Assert.False(cheetah.isHome);
        Play.Touch("Cheetah", "OnTriggerEnter", "Home");
        Assert.True(cheetah.isHome);
    }

    [Fact]
    public void EatingRefillsAddsBeefAndBuriesTheKill()
    {
        // Eating moves the kill to the eating spot, counts 1 beef and disables the gameplay panel
        // and eat button for the meal.
        gazelle.Damage(20);
        Play.Touch("Cheetah", "OnTriggerStay", "Gazelle");
        cheetah.Health = 60;
        cheetah.Stamina = 50;
        cheetah.Eat();
        Assert.Equal(game.EatPos.position, gazelle.transform.position);
        Assert.Equal("1", game.BeefTxt.text);
        Assert.False(game.GameplayPanel.activeSelf);
        Assert.False(game.Eatbutton.GetComponent<Button>().interactable);
        // Stamina gains 10 within 2.5 s (50 to 60). By 6.1 s health is full and the controls
        // return, while the kill's agent object stays 4 s longer.
        Host.Run(2.5f);
        Assert.InRange(cheetah.Stamina, 60, 60.2f);
        Host.Run(3.6f);
        Assert.True(cheetah.Health >= 100);
        Assert.True(game.GameplayPanel.activeSelf);
        Assert.True(game.Eatbutton.GetComponent<Button>().interactable);
        Assert.NotNull(GameObject.Find("GazelleAgent"));
        Host.Run(4);
        Assert.Null(GameObject.Find("GazelleAgent"));
    }

    [Fact]
    public void DrinkingRefillsHealthAndStaminaCapped()
    {
        cheetah.Health = 50;
        cheetah.Stamina = 95;
        // Drinking adds 10 health (50 to 60) in 2.5 s, while stamina stops at 100 rather than 105.
        // The controls return by 3.1 s.
        cheetah.Drink();
        Assert.False(game.GameplayPanel.activeSelf);
        Assert.False(game.DrinkButton.GetComponent<Button>().interactable);
        Host.Run(2.5f);
        Assert.InRange(cheetah.Health, 60, 60.2f);
        Assert.InRange(cheetah.Stamina, 100, 100.2f);
        Host.Run(0.6f);
        Assert.True(game.GameplayPanel.activeSelf);
        Assert.True(game.DrinkButton.GetComponent<Button>().interactable);
    }

    [Fact]
    public void FamilyFeedingRefillsCapped()
    {
        cheetah.Health = 95;
        cheetah.Stamina = 50;
        // Family feeding caps the same way: health stops at 100 from 95, while stamina goes from
        // 50 to 60.
        cheetah.FamilyEat();
        Host.Run(2.5f);
        Assert.InRange(cheetah.Health, 100, 100.2f);
        Assert.InRange(cheetah.Stamina, 60, 60.2f);
    }

    [Fact]
    public void PickupCarriesTheKillAndASecondDropsIt()
    {
        gazelle.Damage(20);
        Play.Touch("Cheetah", "OnTriggerStay", "Gazelle");
        Transform carried = GameObject.Find("GazelleAgent").transform;
        // After a short delay, checked at 0.12 s, the kill is parented to the mouth with its agent
        // off, so it follows the mouth to z 4. A second Pickup returns it to Animals.
        cheetah.Pickup();
        Host.Run(0.12f);
        Assert.Same(game.CheetahMouth, carried.parent);
        Assert.False(carried.GetComponent<NavMeshAgent>().enabled);
        Assert.True(gazelle.InCheetahMouth);
        Host.Axes["Vertical"] = 1;
        Host.Run(1);
        Assert.Equal(game.CheetahMouth.position, carried.position);
        Assert.Equal(4, carried.position.z, 1);
        cheetah.Pickup();
        Host.Run(0.12f);
        Assert.Same(game.Animals, carried.parent);
        Assert.True(carried.GetComponent<NavMeshAgent>().enabled);
        Assert.False(gazelle.InCheetahMouth);
    }

    [Fact]
    public void RunNeedsMoreThanFiveStamina()
    {
        cheetah.Stamina = 5;
        cheetah.RunState();
        Assert.False(cheetah.Run);
        cheetah.Stamina = 6;
        cheetah.RunState();
        Assert.True(cheetah.Run);
        // At 5 stamina a set Run flag still moves at walking pace, 3 units a second, and RunState
        // leaves Run off.
        cheetah.Stamina = 5;
        Host.Axes["Vertical"] = 1;
        Host.Run(1);
        Assert.Equal(3, cheetah.transform.position.z, 1);
        cheetah.RunState();
        Assert.False(cheetah.Run);
    }

    [Fact]
    public void TutorialKeepsTheCheetahAliveAndEndsWithTheMeal()
    {
        Play.Scene("Tutorial");
        CheetahController player = Play.Get<CheetahController>("Cheetah");
        // In the Tutorial scene, 200 damage stops at 10 health, and finishing a meal shows the
        // completion panel.
        player.Damage(200);
        Assert.Equal(10, player.Health);
        Assert.False(player.isDead);
        Play.Get<AnimalsAI>("Gazelle").Damage(20);
        Play.Touch("Cheetah", "OnTriggerStay", "Gazelle");
        player.Eat();
        Host.Run(6.1f);
        Assert.True(TutorialManager.Instance.CompletePanel.activeSelf);
    }
}
