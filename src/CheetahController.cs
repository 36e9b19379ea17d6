/*
 * Controls the player cheetah. It turns movement and jump input into walk or run speed on the
 * ThirdPersonCheetahCharacter component, and keeps health and stamina in step with the HUD
 * sliders, texts and buttons that GameManager.Instance holds. FixedUpdate runs the run check,
 * attack cooldown, stamina drain and sound every physics step, while Update only stores a jump
 * press for the sound step to use. Trigger callbacks set and clear the Animal field, which Attack,
 * Eat, Pickup and Call act on. Coroutines raise health and stamina over time and make buttons
 * usable again by filling their images up to 1.
 */
using AssemblyCSharp;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class CheetahController : MonoBehaviour
{
    /// <summary>
    /// RunCheck writes one of these into Controller.m_MoveSpeedMultiplier on every physics step.
    /// </summary>
    public float WalkSpeed, RunSpeed;
    Vector3 movement;
    Rigidbody rb;
    [HideInInspector] public Animator anim;
    /// <summary>
    /// RunState toggles this. StaminaDrain forces it off when stamina runs out. While it is true
    /// and stamina is above 0, moving drains stamina.
    /// </summary>
    public bool Run;
    /// <summary>
    /// Guards StaminaDrain so it starts only one StaminaRefillAuto at a time. It is cleared when a
    /// refill starts and set again when that refill reaches MaxStamina.
    /// </summary>
    public bool StaminaCanReFill, isDead;
    /// <summary>
    /// Counts down from AttackInterval while an attack is under way. AttackTimerRoutine resets it.
    /// </summary>
    float AttackTimer;
    public bool Attacking;
    public bool InWater;
    public bool Eating;
    public bool Drinking;
    /// <summary>
    /// Set by entering an "IsHome" trigger and cleared on leaving one. It starts true.
    /// </summary>
    public bool isHome = true;
    public ParticleSystem Claw;
    public ParticleSystem Blood;

    Slider HealthBar, StaminaBar;
    TextMeshProUGUI Healthtxt, Staminatxt;

    /// <summary>
    /// CheetahHealthUpdate copies these into MaxHealth and MaxStamina, so whatever they hold at
    /// that call becomes the cap.
    /// </summary>
    public float Health = 100, Stamina = 100, AttackPower = 2;
    public int Level = 2;
    public float EatRefillRate = 10, StaminaRefillRate = 10;

    [HideInInspector]
    public float MaxHealth, MaxStamina;
    private float AttackInterval = 1f;
    public bool AttackReady = true;
    Image RunButton, JumpButton;
    Sprite DefaultSpriteRunButton;

    AudioSource audio;
    public AudioClip AttackSound, Idle, Howling, Walking, Runinig, InWaterSound;

    /// <summary>
    /// The animal in front of the cheetah. OnTriggerStay binds it only while it is null, and
    /// leaving an "AI" trigger clears it. Eat, Pickup and Call dereference it.
    /// </summary>
    public AnimalsAI Animal;
    public GameObject WaterEffect;

    /// <summary>
    /// Running totals of what the refill coroutines have added. They are shown as floating text and
    /// then reset to 0.
    /// </summary>
    float IncreaseHealth, IncreaseStamina;

    /// <summary>
    /// True when any of the four input axes is nonzero. RunCheck sets it before StaminaDrain and
    /// Sound read it.
    /// </summary>
    public bool Move;

    public Color StaminaColor, HealthColor, DamageColor;
    [HideInInspector]
    public bool PickupAnimal;
    ThirdPersonCheetahCharacter Controller;
    bool JumpPressed;
    private void Start()
    {
        // Runs first because it fetches the sliders and texts that every later stamina or health
        // change writes to.
        CheetahHealthUpdate();
        RunButton = GameManager.Instance.RunButton;
        JumpButton = GameManager.Instance.JumpButton;
        // The sprite the run button shows at this point is kept so RunCheck can restore it
        // whenever the cheetah is not running.
        DefaultSpriteRunButton = RunButton.sprite;
        AttackTimer = AttackInterval;
        isDead = false;
        Attacking = false;
        AttackReady = true;
        StaminaCanReFill = true;
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        audio = GetComponent<AudioSource>();
        Controller = GetComponent<ThirdPersonCheetahCharacter>();
        StartCoroutine(RestEnd());
    }

    IEnumerator RestEnd()
    {
        yield return new WaitForSeconds(.5f);
        anim.SetBool("Rest", false);
    }
    /// <summary>
    /// Takes the current Health and Stamina as the new maxima. If Health is 60 when this runs,
    /// MaxHealth becomes 60 and the text reads "60/60". Calling it with lowered values therefore
    /// lowers the caps.
    /// </summary>
    public void CheetahHealthUpdate()
    {
        MaxHealth = Health;
        MaxStamina = Stamina;

        HealthBar = GameManager.Instance.PlayerHealthBar;
        StaminaBar = GameManager.Instance.StaminaBar;
        Healthtxt = GameManager.Instance.Healthtxt;
        Staminatxt = GameManager.Instance.Staminatxt;

        HealthBar.maxValue = Health;
        StaminaBar.maxValue = Stamina;

        HealthBar.value = Health;
        StaminaBar.value = Stamina;

        // The "f0" format rounds to whole numbers, so 59.6 shows as 60.
        Healthtxt.text = Health.ToString("f0") + "/" + MaxHealth.ToString("f0");
        Staminatxt.text = Stamina.ToString("f0") + "/" + MaxStamina.ToString("f0");
    }
    private void FixedUpdate()
    {
        // Order matters: RunCheck sets Move before StaminaDrain and Sound read it in the same
        // step.
        RunCheck();
        AttackTimerRoutine();
        StaminaDrain();
        Sound();
    }
    // A button is down for one frame, which may hold no physics step or several: the press is
    // kept here and the next physics step acts on it once.
    private void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("Jump"))
        {
            JumpPressed = true;
        }
    }
    void RunCheck()
    {
        // Both the cross-platform virtual axes and the legacy Input axes are checked, so either
        // source counts as movement.
        if (CrossPlatformInputManager.GetAxis("Horizontal") != 0 || CrossPlatformInputManager.GetAxis("Vertical") != 0 || Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
        {
            Move = true;
        }
        else
        {
            Move = false;
        }

        // Running needs stamina above 5. At 5 or less the cheetah moves at walk speed even while
        // Run is still true. StaminaDrain keeps draining in that state until stamina reaches 0.
        if (Run && Stamina > 5)
        {
            Controller.m_MoveSpeedMultiplier = RunSpeed;
            Controller.m_AnimSpeedMultiplier=1;
            RunButton.sprite = GameManager.Instance.RunButtonSprite;
        }
        else
        {
            // When Controller.Slop is set and Run is off, the walk animation plays at double
            // speed. In every other case it plays at normal speed.
            if (Controller.Slop && !Run)
               Controller.m_AnimSpeedMultiplier = 2;
            else
                Controller.m_AnimSpeedMultiplier = 1;
            Controller.m_MoveSpeedMultiplier = WalkSpeed;
            anim.SetBool("Run", false);
            RunButton.sprite = DefaultSpriteRunButton;
        }
        // The blood overlay shows at 10 health or less while alive. It is the same threshold at
        // which Damage starts a respawn.
        if (Health <= 10 && !isDead)
        {
            GameManager.Instance.BloodPanel.SetActive(true);
        }
        else
        {
            GameManager.Instance.BloodPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Attack sets Attacking and clears AttackReady. Here the physics step time is subtracted until
    /// the 1 second interval is used up, then both flags reset, so attacks come at most once per
    /// AttackInterval.
    /// </summary>
    void AttackTimerRoutine()
    {
        if (!AttackReady && Attacking)
        {
            AttackTimer -= Time.deltaTime;

            if (AttackTimer <= 0)
            {
                AttackReady = true;
                Attacking = false;
                AttackTimer = AttackInterval;
            }
        }
    }
    /// <summary>
    /// Drains 5 stamina per second while running and moving, so 100 stamina lasts about 20 seconds.
    /// Otherwise it starts the delayed auto refill once when stamina is below max.
    /// </summary>
    void StaminaDrain()
    {
        if (Run && Stamina > 0 && Move)
        {
            Stamina -= Time.deltaTime * 5;
            StaminaBar.value = Stamina;
            Staminatxt.text = Stamina.ToString("f0") + "/" + MaxStamina.ToString("f0");
        }
        else if (!Run && Stamina < MaxStamina && StaminaCanReFill)
        {
            StaminaCanReFill = false;
            StartCoroutine(StaminaRefillAuto());
        }
        else if (Stamina <= 0 && StaminaCanReFill)
        {
            StaminaCanReFill = false;
            Run = false;
            RunButton.fillAmount = 0;
            RunButton.raycastTarget = false;
            RunButton.gameObject.GetComponent<Button>().interactable = false;
            GameManager.Instance.FloatTextInfo("No Stamina", transform, StaminaColor);
            StartCoroutine(StaminaRefillAuto());
        }
    }
    /// <summary>
    /// Waits 5 seconds, then adds frame time times 8 about once a frame, which is roughly 8 stamina
    /// per second. Going from 0 to 100 takes about 12.5 seconds after the wait.
    /// </summary>
    IEnumerator StaminaRefillAuto()
    {
        yield return new WaitForSeconds(5f);

        while (Stamina < MaxStamina)
        {
            Stamina += Time.deltaTime * 8;
            StaminaBar.value = Stamina;
            Staminatxt.text = Stamina.ToString("f0") + "/" + MaxStamina.ToString("f0");

            // The run button refills by 0.001 per step. Image clamps fillAmount to 0..1, so it can
            // sit at exactly 1 for this check.
            RunButton.fillAmount += .001f;
            if (RunButton.fillAmount == 1)
            {
                RunButton.raycastTarget = true;
                RunButton.gameObject.GetComponent<Button>().interactable = true;

            }

            yield return new WaitForSeconds(.0001f);
        }
        if (Stamina >= MaxStamina)
        {
            // Stamina is full, so the button is shown full and usable whatever fill it reached.
            // StaminaCanReFill lets StaminaDrain start another refill later.
            RunButton.fillAmount = 1;
            RunButton.raycastTarget = true;
            RunButton.gameObject.GetComponent<Button>().interactable = true;
            StaminaCanReFill = true;
            StopCoroutine("StaminaRefillAuto");
        }
    }
    /// <summary>
    /// Picks the clip from movement, running and water state. Play is called only when nothing is
    /// playing, so the current sound is not restarted on every step.
    /// </summary>
    void Sound()
    {
        if (Move)
        {
            if (Run && Stamina > 5)
            {
                if (InWater)
                {
                    audio.clip = InWaterSound;
                }
                else
                {
                    audio.clip = Runinig;
                }
                if (!audio.isPlaying)
                {
                    audio.Play();
                }
            }
            else
            {
                if (InWater)
                {
                    audio.clip = InWaterSound;
                }
                else
                {
                    audio.clip = Walking;
                }
                if (!audio.isPlaying)
                {
                    audio.Play();
                }
            }
        }
        else
        {
            audio.clip = Idle;
            if (!audio.isPlaying)
            {
                audio.Play();
            }
        }
        // The jump press stored by Update is cleared first so it acts once. A jump needs more than
        // 10 stamina: 15 drops to 5, while exactly 10 is refused.
        if (JumpPressed)
        {
            JumpPressed = false;
            if (Stamina <= 10)
            {
                GameManager.Instance.FloatTextInfo("Not Enough Stamina", transform, StaminaColor);
            }
            else
            {
                audio.PlayOneShot(AttackSound);
                JumpButton.GetComponent<Button>().interactable = false;
                JumpButton.fillAmount = 0;
                JumpButton.raycastTarget = false;
                Stamina -= 10;
                StaminaBar.value = Stamina;
                Staminatxt.text = Stamina.ToString("f0") + "/" + MaxStamina.ToString("f0");
                StartCoroutine(JumpActiveTimer());

            }
        }
    }
    /// <summary>
    /// Adds 0.01 every 0.1 seconds, so the jump button is locked for about 10 seconds.
    /// </summary>
    IEnumerator JumpActiveTimer()
    {
        while (JumpButton.fillAmount < 1)
        {
            JumpButton.fillAmount += .01f;
            yield return new WaitForSeconds(.1f);
        }
        GameManager.Instance.JumpButton.GetComponent<Button>().interactable = true;
        JumpButton.raycastTarget = true;
    }
    /// <summary>
    /// Running can only be switched on with more than 5 stamina. Any call while Run is on switches
    /// it off.
    /// </summary>
    public void RunState()
    {
        if (!Run && Stamina > 5)
        {
            Run = true;
            anim.SetBool("Run", true);
        }
        else
        {
            Run = false;
            anim.SetBool("Run", false);
        }
    }
    /// <summary>
    /// The checks run in order: a dead animal in front only prompts eating, a pending cooldown
    /// ignores the press, and low stamina refuses the attack. An attack costs 5 stamina.
    /// </summary>
    public void Attack()
    {
        if (Animal != null && Animal.isDead)
        {
            GameManager.Instance.FloatTextInfo("Eat It", transform, DamageColor);
            return;
        }
        if (!AttackReady)
        {
            return;
        }
        if (isDead || Stamina <= 10)
        {
            GameManager.Instance.FloatTextInfo("No Stamina", transform, StaminaColor);
            if (!isDead)
            {
                // When stamina is too low, adds StaminaRefillRate on top of it; with 8 stamina and
                // a rate of 10 the target is 18. Passing true skips the delay and the floating
                // gain text.
                StartCoroutine(StaminaRefill(StaminaRefillRate, Stamina + StaminaRefillRate,true));
            }
            return;
        }
        Stamina -= 5;
        StaminaBar.value = Stamina;
        Staminatxt.text = Stamina.ToString("f0") + "/" + MaxStamina.ToString("f0");
        Attacking = true;
        AttackReady = false;
        Claw.Play();
        audio.PlayOneShot(AttackSound);
        // Random.Range with ints excludes the upper bound, so rand is 1 or 2 and one of the two
        // attack clips always plays.
        int rand = Random.Range(1, 3);
        if (rand == 1)
        {
            anim.Play("Attack");
        }
        else if (rand == 2)
        {
            anim.Play("Attack1");
        }
    }
    /// <summary>
    /// In the Tutorial scene health is clamped to 10, so the death branch below is never reached
    /// there. Elsewhere it is clamped to 0. For example, 15 health and 8 damage gives 10 in the
    /// Tutorial and 7 elsewhere; both start a respawn.
    /// </summary>
    public void Damage(float Damage)
    {
        Blood.Play();
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            Health = Health - Damage;
            if (Health < 10)
            {
                Health = 10;
            }
        }
        else
        {
            Health = Health - Damage;
            if (Health < 0)
            {
                Health = 0;
            }
        }

        HealthBar.value = Health;
        GameManager.Instance.FloatTextInfo("-" + Damage.ToString(), transform, DamageColor);
        Healthtxt.text = Health.ToString("f0") + "/" + MaxHealth.ToString("f0");
        // Health of 10 or less triggers a respawn even without death; a hit after death starts
        // none, as the death's respawn is already under way.
        if (Health <= 10 && !isDead)
        {
            StartCoroutine(GameManager.Instance.ReSpawnAuto());
            GameManager.Instance.GoogleAnalytic("Cheetah Step Back");
        }
        // A lethal hit has already started the respawn above, because isDead was still false. It
        // then plays one of two death clips instead of the hit clip.
        if (Health <= 0)
        {

            int rand = Random.Range(1, 3);
            isDead = true;
            if (rand == 1)
            {
                anim.Play("Death");
            }
            else if (rand == 2)
            {

                anim.Play("Death1");
            }
        }
        else
        {
            anim.Play("Hit");
        }
    }

    /// <summary>
    /// Needs Animal to be set. Health is refilled up to MaxHealth, stamina gains EatRefillRate, and
    /// the carcass is moved to EatPos. The camera, HUD and eat button stay off until
    /// WhileEatingOrDrinking restores them.
    /// </summary>
    public void Eat()
    {

        Animal.Eated = true;
        Animal.StartBuried();
        StartCoroutine(HealthRefill(MaxHealth,MaxHealth));
        StartCoroutine(StaminaRefill(EatRefillRate, Stamina + EatRefillRate,false));
        GameManager.Instance.FloatBeef(transform);
        GameManager.Instance.BeefAdd(1);
        int rand = Random.Range(1, 3);
        if (rand == 1)
        {
            anim.Play("Eating");
        }
        else if (rand == 2)
        {
            anim.Play("Eating1");
        }
        audio.PlayOneShot(AttackSound);
        Animal.gameObject.transform.position = GameManager.Instance.EatPos.transform.position;
        Animal.gameObject.transform.rotation = GameManager.Instance.EatPos.transform.rotation;
        Eating = true;
        Camera.main.transform.root.GetComponent<UnityStandardAssets.Cameras.AutoCam>().enabled = false;
        GameManager.Instance.Animate = true;
        GameManager.Instance.GUIGameplayOff(false);
        FindObjectOfType<ThirdPersonCheetahCharacter>().AnimatingCam = true;
        GameManager.Instance.Eatbutton.GetComponent<Button>().interactable = false;
        // Length is the number of clips on layer 0, not a duration. With one clip the wait is 1 +
        // 5 = 6 seconds.
        StartCoroutine(WhileEatingOrDrinking(anim.GetCurrentAnimatorClipInfo(0).Length + 5));
    }

    /// <summary>
    /// Both stats gain EatRefillRate. The refill coroutines stop at MaxHealth and MaxStamina.
    /// </summary>
    public void FamilyEat()
    {
        StartCoroutine(HealthRefill(EatRefillRate, Health + EatRefillRate));
        StartCoroutine(StaminaRefill(EatRefillRate, Stamina + EatRefillRate,false));

    }

    public void Pickup()
    {
        AnimatorClipInfo[] clipInfos = anim.GetCurrentAnimatorClipInfo(0);
        StartCoroutine(PickUpEvent(clipInfos[0].clip.length));
    }
    /// <summary>
    /// Inside this coroutine the name Time refers to the float parameter, not UnityEngine.Time. The
    /// carry state toggles 0.1 seconds after the call.
    /// </summary>
    IEnumerator PickUpEvent(float Time)
    {
        yield return new WaitForSeconds(.1f);

        if (!PickupAnimal)
        {
            // The NavMeshAgent sits on the animal's parent object. It is switched off before that
            // parent is reparented under CheetahMouth and snapped to it, so it is carried with the
            // mouth.
            Animal.gameObject.transform.parent.GetComponent<NavMeshAgent>().enabled = false;
            Animal.gameObject.transform.parent.transform.parent = GameManager.Instance.CheetahMouth.transform;
            Animal.gameObject.transform.parent.transform.position = GameManager.Instance.CheetahMouth.transform.position;
            Animal.gameObject.transform.parent.transform.rotation = GameManager.Instance.CheetahMouth.transform.rotation;
            Animal.RotationSet();

            PickupAnimal = true;
            Animal.InCheetahMouth = true;
            GameManager.Instance.GoogleAnalytic("Carring " + Animal.name);
        }
        else
        {
            // Dropping the animal turns the agent back on and moves the parent back under the
            // Animals container. The position is left where the mouth had it.
            PickupAnimal = false;
            Animal.InCheetahMouth = false;
            Animal.RotationSet();
            Animal.gameObject.transform.parent.GetComponent<NavMeshAgent>().enabled = true;
            Animal.gameObject.transform.parent.transform.parent = GameManager.Instance.Animals.transform;
            GameManager.Instance.GoogleAnalytic("Drop " + Animal.name);
        }
    }
    /// <summary>
    /// Calls every FamilyAI in the scene. Each one's parent is moved to the FamilyCall point while
    /// its NavMeshAgent is off, so the agent does not hold it at its old place, then the agent is
    /// turned back on.
    /// </summary>
    public void Call()
    {

        anim.Play("Call");
        audio.PlayOneShot(Howling);
        FamilyAI[] family = FindObjectsOfType<FamilyAI>();
        for (int C = 0; C < family.Length; C++)
        {
            family[C].PlayerCall();
            family[C].transform.parent.GetComponent<NavMeshAgent>().enabled = false;
            family[C].transform.parent.transform.position = GameManager.Instance.FamilyCall.transform.position;
            family[C].transform.parent.transform.rotation = GameManager.Instance.FamilyCall.transform.rotation;
            family[C].transform.parent.GetComponent<NavMeshAgent>().enabled = true;
        }
        GameManager.Instance.CallButton.GetComponent<Button>().interactable = false;
        GameManager.Instance.CallButton.fillAmount = 0;
        GameManager.Instance.CallButton.raycastTarget = false;
        // Reads Animal.name, so this needs Animal to be set. That holds while the call button is
        // shown from OnTriggerStay.
        GameManager.Instance.GoogleAnalytic("Family Command Hunt " + Animal.name);
        StartCoroutine(FamilyCallTimer());
    }
    /// <summary>
    /// Adds 0.002 every 0.1 seconds, which is 500 steps, so the call button is locked for about 50
    /// seconds.
    /// </summary>
    IEnumerator FamilyCallTimer()
    {
        while (GameManager.Instance.CallButton.fillAmount < 1)
        {
            GameManager.Instance.CallButton.fillAmount += .002f;
            yield return new WaitForSeconds(.1f);
        }
        GameManager.Instance.CallButton.GetComponent<Button>().interactable = true;
        GameManager.Instance.CallButton.raycastTarget = true;
    }
    /// <summary>
    /// Adds StaminaRefillRate to both health and stamina. It uses the same camera and HUD lockout
    /// as Eat, with a wait of clip count plus 2 seconds.
    /// </summary>
    public void Drink()
    {
        StartCoroutine(HealthRefill(StaminaRefillRate, Health + StaminaRefillRate));
        StartCoroutine(StaminaRefill(StaminaRefillRate, Stamina + StaminaRefillRate,false));
        anim.Play("Drinking");
        Drinking = true;
        Camera.main.transform.root.GetComponent<UnityStandardAssets.Cameras.AutoCam>().enabled = false;
        GameManager.Instance.Animate = true;
        GameManager.Instance.GUIGameplayOff(false);
        FindObjectOfType<ThirdPersonCheetahCharacter>().AnimatingCam = true;
        GameManager.Instance.DrinkButton.GetComponent<Button>().interactable = false;
        StartCoroutine(WhileEatingOrDrinking(anim.GetCurrentAnimatorClipInfo(0).Length + 2));
    }

    /// <summary>
    /// After the wait, only a meal in the Tutorial scene is reported to TutorialManager. Then both
    /// flags clear and the HUD, camera and both buttons are restored, whichever action started the
    /// wait.
    /// </summary>
    IEnumerator WhileEatingOrDrinking(float EatingTime)
    {
        yield return new WaitForSeconds(EatingTime);
        if (Eating)
        {
            if (SceneManager.GetActiveScene().name == "Tutorial")
            {
                TutorialManager.Instance.AnimalIsEaten();
            }
        }
        Eating = false;
        Drinking = false;
        GameManager.Instance.GUIGameplayOn(false);
        FindObjectOfType<ThirdPersonCheetahCharacter>().AnimatingCam = false;
        Camera.main.transform.root.GetComponent<UnityStandardAssets.Cameras.AutoCam>().enabled = true;
        GameManager.Instance.Eatbutton.GetComponent<Button>().interactable = true;
        GameManager.Instance.DrinkButton.GetComponent<Button>().interactable = true;
        GameManager.Instance.Animate = false;
    }
    /// <summary>
    /// Adds 8 health per second, stepping about once a frame, and stops at MaxHealth or Limit. It
    /// then shows the total gained: from 50 with Limit 60 this takes about 1.25 seconds and shows
    /// "+10 Health".
    /// </summary>
    public IEnumerator HealthRefill(float Refill,float Limit)
    {
        if (Health>= MaxHealth)
        {
            StopCoroutine("HealthRefill");

            yield break;
        }

        while (Health < Limit)
        {
            if (Health >= MaxHealth)
            {
                GameManager.Instance.FloatTextInfo("+" + IncreaseHealth.ToString("f0") + " Health", transform, HealthColor);
                IncreaseHealth = 0;
                StopCoroutine("HealthRefill");

                yield break;
                
            }
            Health += Time.deltaTime * 8;
            IncreaseHealth += Time.deltaTime * 8;
            HealthBar.value = Health;
            Healthtxt.text = Health.ToString("f0") + "/" + MaxHealth.ToString("f0");
            if (Health >= Limit)
            {
                GameManager.Instance.FloatTextInfo("+" + IncreaseHealth.ToString("f0") + " Health", transform, HealthColor);
                IncreaseHealth = 0;
            }
       
            yield return new WaitForSeconds(.01f);
        }
    }

    /// <summary>
    /// Works like HealthRefill for stamina. When Attack is false, it waits 1 second before showing
    /// the gained amount. When Attack is true, the gain is reset with no text.
    /// </summary>
    public IEnumerator StaminaRefill(float Refill, float Limit,bool Attack)
    {
  
        if (Stamina >=MaxStamina)
        {
            StopCoroutine("StaminaRefill");
            yield break;
        }

        while (Stamina < Limit)
        {
            if (Stamina >= MaxStamina)
            {
                if (!Attack)
                {
                    yield return new WaitForSeconds(1);
                    GameManager.Instance.FloatTextInfo("+" + IncreaseStamina.ToString("f0") + " Stamina", transform, StaminaColor);
                }
   
                IncreaseStamina = 0;
                StopCoroutine("StaminaRefill");

                yield break;
            }
            Stamina += Time.deltaTime * 8;
            IncreaseStamina += Time.deltaTime * 8;
            StaminaBar.value = Stamina;
            Staminatxt.text = Stamina.ToString("f0") + "/" + MaxStamina.ToString("f0");
            if (Stamina >= Limit)
            {
                if (!Attack)
                {
                    yield return new WaitForSeconds(1);
                    GameManager.Instance.FloatTextInfo("+" + IncreaseStamina.ToString("f0") + " Stamina", transform, StaminaColor);
                }
                IncreaseStamina = 0;
            }

            yield return new WaitForSeconds(.01f);
        }
    }
    /// <summary>
    /// For "AI" colliders, the first animal seen is kept until exit. Outside the Tutorial scene,
    /// the call button shows only for a living animal while the "Family" preference equals 1.
    /// </summary>
    private void OnTriggerStay(Collider AnimalInFront)
    {
        if (AnimalInFront.tag == "AI" && Animal == null)
        {
            Animal = AnimalInFront.GetComponent<AnimalsAI>();
            if (SceneManager.GetActiveScene().name!= "Tutorial")
            {
                if (!Animal.isDead && PlayerPrefs.GetInt("Family") == 1)
                {
                    GameManager.Instance.CallButton.gameObject.SetActive(true);
                }
                else
                {
                    GameManager.Instance.CallButton.gameObject.SetActive(false);
                }
            }
     
        }
        else if (AnimalInFront.tag == "FamilyAITarget")
        {
            if (PickupAnimal)
            {
                return;
            }
            if (!Animal.Eated && Animal.isDead)
            {
                GameManager.Instance.Eatbutton.gameObject.SetActive(true);
                if (Animal.PickAble)
                {
                    GameManager.Instance.PickUpButton.gameObject.SetActive(true);
                    // The exact GameObject name picks the mouth's catch point. A name with no
                    // match leaves CheetahMouth where it was.
                    if (Animal.name== "Gazelle")
                    {
                        GameManager.Instance.CheetahMouth.transform.position = GameManager.Instance.CatPointGaezelle.transform.position;
                        GameManager.Instance.CheetahMouth.transform.rotation = GameManager.Instance.CatPointGaezelle.transform.rotation;
                    }
                    else if (Animal.name == "Wolf")
                    {
                        GameManager.Instance.CheetahMouth.transform.position = GameManager.Instance.CatchPointWolf.transform.position;
                        GameManager.Instance.CheetahMouth.transform.rotation = GameManager.Instance.CatchPointWolf.transform.rotation;
                    }
                    else if (Animal.name == "Boar")
                    {
                        GameManager.Instance.CheetahMouth.transform.position = GameManager.Instance.CatchPointBoar.transform.position;
                        GameManager.Instance.CheetahMouth.transform.rotation = GameManager.Instance.CatchPointBoar.transform.rotation;
                    }
                    else if (Animal.name == "Rabbit")
                    {
                        GameManager.Instance.CheetahMouth.transform.position = GameManager.Instance.CatchPointRabbit.transform.position;
                        GameManager.Instance.CheetahMouth.transform.rotation = GameManager.Instance.CatchPointRabbit.transform.rotation;
                    }
                    else if (Animal.name == "Stag")
                    {
                        GameManager.Instance.CheetahMouth.transform.position = GameManager.Instance.CatchPointStag.transform.position;
                        GameManager.Instance.CheetahMouth.transform.rotation = GameManager.Instance.CatchPointStag.transform.rotation;
                    }

                }
                else
                {
                    if (SceneManager.GetActiveScene().name != "Tutorial")
                    {
                        GameManager.Instance.PickUpButton.gameObject.SetActive(false);
                    }
                }

            }
            else
            {
                GameManager.Instance.Eatbutton.gameObject.SetActive(false);
                if (SceneManager.GetActiveScene().name != "Tutorial")
                {
                    GameManager.Instance.PickUpButton.gameObject.SetActive(false);
                }

            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "IsHome")
        {
            isHome = true;
        }
    }
    private void OnTriggerExit(Collider AnimalInFront)
    {
        // Leaving an "AI" collider unbinds the animal, so a different one can be bound on the next
        // OnTriggerStay.
        if (AnimalInFront.tag == "AI")
        {
            if (SceneManager.GetActiveScene().name != "Tutorial")
            {
                GameManager.Instance.CallButton.gameObject.SetActive(false);
            }
            Animal = null;
        }
        else if (AnimalInFront.tag == "FamilyAITarget")
        {
            // The eat button always hides on leaving the target. Outside the Tutorial scene, the
            // pickup button stays visible only if the animal is in the mouth.
            GameManager.Instance.Eatbutton.gameObject.SetActive(false);
            if (PickupAnimal)
            {
                return;
            }
            if (SceneManager.GetActiveScene().name != "Tutorial")
            {
                if (Animal.InCheetahMouth)
                {
                    GameManager.Instance.PickUpButton.gameObject.SetActive(true);

                }
                else
                {

                    GameManager.Instance.PickUpButton.gameObject.SetActive(false);
                }
            }
        }
        else if (AnimalInFront.tag == "IsHome")
        {
            isHome = false;
        }
    }

}
