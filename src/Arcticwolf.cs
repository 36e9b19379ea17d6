/*
 * Drives a wolf's Animator from the keyboard by switching its bool parameters on and off. Update
 * checks held keys every frame. Each key's block sets one parameter true and clears the ones it
 * conflicts with. The blocks run in a fixed order, so when several keys are held, a later block
 * overrides an earlier one on any parameter both touch. Some keys also start a coroutine that
 * waits a set time and then moves the Animator to a follow-up state, such as jump to run or lay to
 * idlelay.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Arcticwolf : MonoBehaviour
{
    /// <summary>
    /// Animator that every key block and coroutine writes to. It must be assigned, for example in
    /// the Inspector, before Update runs, since nothing here looks it up.
    /// </summary>
    public Animator arcticwolf;
    public virtual void Start()
    {
    }

    /// <summary>
    /// Input.GetKey is true on every frame a key stays down, so each block reruns while its key is
    /// held. Blocks that start a coroutine start a new one on each such frame. Parameters a block
    /// does not name keep their previous value.
    /// </summary>
    public virtual void Update()
    {
        // Idle also clears lay, getup and idlelay, so it cancels the lying sequence started by key
        // 2. It leaves the sniffs flags as they were.
        if (Input.GetKey(KeyCode.Alpha1) || Input.GetKey(KeyCode.S))
        {
            arcticwolf.SetBool("idle", true);
            arcticwolf.SetBool("walk", false);
            arcticwolf.SetBool("walkleft", false);
            arcticwolf.SetBool("walkright", false);
            arcticwolf.SetBool("trot", false);
            arcticwolf.SetBool("trotleft", false);
            arcticwolf.SetBool("trotright", false);
            arcticwolf.SetBool("run", false);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("lay", false);
            arcticwolf.SetBool("getup", false);
            arcticwolf.SetBool("idlelay", false);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("threat", false);
        }

        // Walk is bound to W and to the down arrow, looked up by its string name. Unlike the idle
        // block, it clears the sniffs flags that the keypad run blocks set.
        if (Input.GetKey(KeyCode.W) || Input.GetKey("down"))
        {
            arcticwolf.SetBool("walk", true);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("walkleft", false);
            arcticwolf.SetBool("walkright", false);
            arcticwolf.SetBool("trot", false);
            arcticwolf.SetBool("trotleft", false);
            arcticwolf.SetBool("trotright", false);
            arcticwolf.SetBool("run", false);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("sniffs", false);
            arcticwolf.SetBool("sniffsleft", false);
            arcticwolf.SetBool("sniffsright", false);
        }

        // This block runs after the walk block, so with W and A both held, walk is cleared here
        // and walkleft ends the frame true.
        if (Input.GetKey(KeyCode.A))
        {
            arcticwolf.SetBool("walkleft", true);
            arcticwolf.SetBool("walk", false);
            arcticwolf.SetBool("walkright", false);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("trot", false);
            arcticwolf.SetBool("trotleft", false);
            arcticwolf.SetBool("trotright", false);
            arcticwolf.SetBool("run", false);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("sniffs", false);
            arcticwolf.SetBool("sniffsleft", false);
            arcticwolf.SetBool("sniffsright", false);
        }

        // With A and D both held, this block runs last, leaving walkright true and walkleft false.
        if (Input.GetKey(KeyCode.D))
        {
            arcticwolf.SetBool("walkright", true);
            arcticwolf.SetBool("walkleft", false);
            arcticwolf.SetBool("walk", false);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("trot", false);
            arcticwolf.SetBool("trotleft", false);
            arcticwolf.SetBool("trotright", false);
            arcticwolf.SetBool("run", false);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("sniffs", false);
            arcticwolf.SetBool("sniffsleft", false);
            arcticwolf.SetBool("sniffsright", false);
        }


        // The trot blocks come after the walk blocks and clear every walk flag, so a held arrow
        // key or keypad 5 overrides a held W, A or D in the same frame.
        if (Input.GetKey("up") || Input.GetKey(KeyCode.Keypad5))
        {
            arcticwolf.SetBool("trot", true);
            arcticwolf.SetBool("trotleft", false);
            arcticwolf.SetBool("trotright", false);
            arcticwolf.SetBool("walk", false);
            arcticwolf.SetBool("walkleft", false);
            arcticwolf.SetBool("walkright", false);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("run", false);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("growl", false);
        }

        if (Input.GetKey("left"))
        {
            arcticwolf.SetBool("trotleft", true);
            arcticwolf.SetBool("trot", false);
            arcticwolf.SetBool("trotright", false);
            arcticwolf.SetBool("walk", false);
            arcticwolf.SetBool("walkleft", false);
            arcticwolf.SetBool("walkright", false);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("run", false);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("growl", false);
        }

        if (Input.GetKey("right"))
        {
            arcticwolf.SetBool("trotright", true);
            arcticwolf.SetBool("trotleft", false);
            arcticwolf.SetBool("trot", false);
            arcticwolf.SetBool("walk", false);
            arcticwolf.SetBool("walkleft", false);
            arcticwolf.SetBool("walkright", false);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("run", false);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("growl", false);
        }


        // Keypad 8 sets both run and sniffs true, so the Animator sees the two together. Keypad 4
        // and 6 pair runleft with sniffsleft and runright with sniffsright in the same way.
        if (Input.GetKey(KeyCode.Keypad8))
        {
            arcticwolf.SetBool("run", true);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("trotright", false);
            arcticwolf.SetBool("trotleft", false);
            arcticwolf.SetBool("trot", false);
            arcticwolf.SetBool("walk", false);
            arcticwolf.SetBool("walkleft", false);
            arcticwolf.SetBool("walkright", false);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("sniffs", true);
            arcticwolf.SetBool("sniffsleft", false);
            arcticwolf.SetBool("sniffsright", false);
        }


        // The side-run blocks clear jump, which the keypad 8 block leaves alone. Because the
        // keypad 7 block comes later, holding 7 together with 4 or 6 still leaves jump true at the
        // end of the frame.
        if (Input.GetKey(KeyCode.Keypad4))
        {
            arcticwolf.SetBool("runleft", true);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("run", false);
            arcticwolf.SetBool("trotright", false);
            arcticwolf.SetBool("trotleft", false);
            arcticwolf.SetBool("trot", false);
            arcticwolf.SetBool("walk", false);
            arcticwolf.SetBool("walkleft", false);
            arcticwolf.SetBool("walkright", false);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("jump", false);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("sniffsleft", true);
            arcticwolf.SetBool("sniffsright", false);
            arcticwolf.SetBool("sniffs", false);

        }


        if (Input.GetKey(KeyCode.Keypad6))
        {
            arcticwolf.SetBool("runright", true);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("run", false);
            arcticwolf.SetBool("trotright", false);
            arcticwolf.SetBool("trotleft", false);
            arcticwolf.SetBool("trot", false);
            arcticwolf.SetBool("walk", false);
            arcticwolf.SetBool("walkleft", false);
            arcticwolf.SetBool("walkright", false);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("jump", false);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("sniffsleft", false);
            arcticwolf.SetBool("sniffsright", true);
            arcticwolf.SetBool("sniffs", false);

        }


        // Jump clears only the three run flags. run() then swaps jump for run after 1.1 seconds,
        // so a tap on keypad 7 ends in a straight run.
        if (Input.GetKey(KeyCode.Keypad7))
        {
            arcticwolf.SetBool("jump", true);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("run", false);

            StartCoroutine(run());
        }

        // Lay hands off to idlelay(), which after 1.3 seconds trades lay for idlelay.
        if (Input.GetKey(KeyCode.Alpha2))
        {
            arcticwolf.SetBool("lay", true);
            arcticwolf.SetBool("idle", false);

            StartCoroutine(idlelay());

        }


        // Getup clears idlelay and sleep at once. It then hands off to idle(), which after one
        // second clears getup and sets idle.
        if (Input.GetKey(KeyCode.Alpha4))
        {
            arcticwolf.SetBool("getup", true);
            arcticwolf.SetBool("idlelay", false);
            arcticwolf.SetBool("sleep", false);

            StartCoroutine(idle());
        }


        // Growl clears threat, attack and hit along with every movement flag, so it also ends
        // whatever key 9, O or P left set.
        if (Input.GetKey(KeyCode.I))
        {
            arcticwolf.SetBool("growl", true);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("threat", false);
            arcticwolf.SetBool("attack", false);
            arcticwolf.SetBool("walk", false);
            arcticwolf.SetBool("walkleft", false);
            arcticwolf.SetBool("walkright", false);
            arcticwolf.SetBool("trot", false);
            arcticwolf.SetBool("trotleft", false);
            arcticwolf.SetBool("trotright", false);
            arcticwolf.SetBool("run", false);
            arcticwolf.SetBool("runleft", false);
            arcticwolf.SetBool("runright", false);
            arcticwolf.SetBool("hit", false);

        }


        if (Input.GetKey(KeyCode.O))
        {
            arcticwolf.SetBool("threat", true);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("idle", false);
            arcticwolf.SetBool("attack", false);
            arcticwolf.SetBool("hit", false);

        }


        // Attack returns to growl through growl() 1.4 seconds later. Holding P for three frames
        // starts three such coroutines, and each one sets growl true and clears attack in turn,
        // 1.4 seconds after its own start.
        if (Input.GetKey(KeyCode.P))
        {
            arcticwolf.SetBool("attack", true);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("threat", false);

            StartCoroutine(growl());
        }


        // Eat and howl (key 6) share idle(), which clears both of them. Either one therefore
        // returns to idle one second after the last coroutine it started.
        if (Input.GetKey(KeyCode.Alpha5))
        {
            arcticwolf.SetBool("eat", true);
            arcticwolf.SetBool("idle", false);

            StartCoroutine(idle());

        }


        // Sleep starts no coroutine, so it stays set until key 4 clears it. It clears lay and
        // idlelay at once.
        if (Input.GetKey(KeyCode.Alpha3))
        {
            arcticwolf.SetBool("sleep", true);
            arcticwolf.SetBool("idlelay", false);
            arcticwolf.SetBool("lay", false);


        }


        if (Input.GetKey(KeyCode.Alpha6))
        {
            arcticwolf.SetBool("howl", true);
            arcticwolf.SetBool("idle", false);

            StartCoroutine(idle());
        }


        // Nothing in this class sets die back to false after key 0 sets it.
        if (Input.GetKey(KeyCode.Alpha0))
        {
            arcticwolf.SetBool("die", true);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("threat", false);
        }



        // Hit turns into growl half a second later through hit().
        if (Input.GetKey(KeyCode.Alpha9))
        {
            arcticwolf.SetBool("hit", true);
            arcticwolf.SetBool("growl", false);
            arcticwolf.SetBool("threat", false);


            StartCoroutine(hit());
        }


    }

    /// <summary>
    /// Each started instance acts once, 1.1 seconds later in scaled game time. The flags it sets
    /// can overwrite choices made by keys pressed during the wait.
    /// </summary>
    public virtual IEnumerator run()
    {
        yield return new WaitForSeconds(1.1f);
        arcticwolf.SetBool("jump", false);
        arcticwolf.SetBool("run", true);
    }

    /// <summary>
    /// Ends the lie-down started by key 2 by switching lay off and idlelay on. This happens even if
    /// key 3 or 4 was pressed in the meantime.
    /// </summary>
    public virtual IEnumerator idlelay()
    {
        yield return new WaitForSeconds(1.3f);
        arcticwolf.SetBool("lay", false);
        arcticwolf.SetBool("idlelay", true);
    }

    /// <summary>
    /// Shared follow-up for getup, eat and howl. It clears all three no matter which key started
    /// it, then sets idle.
    /// </summary>
    public virtual IEnumerator idle()
    {
        yield return new WaitForSeconds(1);
        arcticwolf.SetBool("getup", false);
        arcticwolf.SetBool("idle", true);
        arcticwolf.SetBool("eat", false);
        arcticwolf.SetBool("howl", false);
    }

    /// <summary>
    /// Clears hit as well as attack, so a hit from key 9 pressed during the wait is also ended when
    /// this fires.
    /// </summary>
    public virtual IEnumerator growl()
    {
        yield return new WaitForSeconds(1.4f);
        arcticwolf.SetBool("attack", false);
        arcticwolf.SetBool("growl", true);
        arcticwolf.SetBool("hit", false);
    }

    /// <summary>
    /// The shortest wait here. With key 9 held, a new instance starts each frame, so growl keeps
    /// being set for half a second after release.
    /// </summary>
    public virtual IEnumerator hit()
    {
        yield return new WaitForSeconds(.5f);
        arcticwolf.SetBool("hit", false);
        arcticwolf.SetBool("growl", true);
    }
}
