/*
 * Drives a family member that follows the player's cheetah or wanders between waypoints on a
 * NavMesh. Trigger callbacks and public methods set the flags Walking, Runing, Resting, Attacking,
 * Family and Call. Each FixedUpdate, Movement turns these flags into agent destinations, speeds
 * and Animator bools. At home it picks random waypoints and switches between walking and resting
 * on a timer; away from home it runs after the player. Attack power is saved in PlayerPrefs under
 * the object's name and raised by AttackPowerUpdate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;

public class FamilyAI : MonoBehaviour
{
    /// <summary>
    /// Destination given to the agent on every FixedUpdate while running or walking: a waypoint,
    /// the player, or an animal's target trigger.
    /// </summary>
    public Transform target;
    public Transform EatPos;
    public Transform path;
    /// <summary>
    /// Every child transform under the waypoint root, without the root itself; GetWaypoints fills
    /// it.
    /// </summary>
    public List<Transform> nodes;
    public bool Walking;
    public bool Runing;
    public bool Resting;
    public bool Attacking = false;
    public bool Family;
    public bool CanEat = false;
    [Space(10), Header("Timer")]
    public float StateChangeTimer;
    public float StateChangeInterval = 60;
    public float AttackInterval = 2;
    public float WalkSpeed = 1.5f;
    public float RunSpeed = 15;
    public float AttackPower = 1;
    public bool TimeStarts = true;
    public ParticleSystem Blood;
    public AudioClip AnimalSound;

    /// <summary>
    /// The NavMeshAgent sits on the parent object, so moving the agent carries this child along.
    /// </summary>
    NavMeshAgent AgentAI;
    Animator anim;
    int CurrentNode = 0;
    private Transform[] pathTransforms;

    GameObject Player;
    [HideInInspector]
    public CheetahController PlayerController;
    AudioSource audio;
    public bool Call = false;

    private Vector3 m_GroundNormal;
    private float m_GroundCheckDistance = 1;

    /// <summary>
    /// Integer copy of the saved attack power, which defaults to 2 when nothing is stored under
    /// this object's name.
    /// </summary>
    int Power;

    /// <summary>
    /// Start runs after OnEnable, so PlayerController is already set here. GetWaypoints must come
    /// before NewTarget, because NewTarget indexes nodes.
    /// </summary>
    void Start()
    {
        StateChangeTimer = StateChangeInterval;
        CanEat = true;
        Player = GameObject.FindGameObjectWithTag("Player");
        audio = GetComponent<AudioSource>();
        AgentAI = transform.parent.GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        GetWaypoints();
        // Only at home does it pick an activity and a waypoint; away from home, OnEnable has
        // already set it running at the player.
        if(PlayerController.isHome == true)
        {
            Activities();
            NewTarget();
        }
    }

    void OnEnable()
    {
        PlayerController = FindObjectOfType<CheetahController>();
        // Writes the value it just read straight back, so the key exists with the default 2 from
        // the first enable on.
        Power = PlayerPrefs.GetInt(name + "Power", 2);
        PlayerPrefs.SetInt(name + "Power", Power);
        AttackPower = Power;

        if (PlayerController.isHome == false)
        {
            Runing = true;
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
        print("Family");
    }

    void FixedUpdate()
    {
        Movement();
        GroundCheck();
    }

    void GroundCheck()
    {
        RaycastHit hitInfo;
        // Casts from 0.1 above the pivot down 1 unit, and only Terrain hits tilt the body.
        // Crossing right with the normal gives a forward vector along the slope: on flat ground,
        // right (1,0,0) and normal (0,1,0) give forward (0,0,1).
        if (Physics.Raycast(transform.position + (Vector3.up * 0.1f), Vector3.down, out hitInfo, m_GroundCheckDistance))
        {
            m_GroundNormal = hitInfo.normal;
            if (hitInfo.transform.gameObject.tag == "Terrain")
            {
                transform.rotation = Quaternion.LookRotation(Vector3.Cross(transform.right, hitInfo.normal));
            }
        }
    }

    /// <summary>
    /// Clears every movement flag and Animator bool and halts the agent so attacks play in place;
    /// this happens only while the player's animal lives.
    /// </summary>
    void Offence()
    {
        if (Attacking == true && PlayerController.Animal.isDead == false)
        {
            Runing = false;
            Resting = false;
            Walking = false;
            anim.SetBool("IsResting", false);
            anim.SetBool("IsWalking", false);
            anim.SetBool("IsRuning", false);
            AgentAI.isStopped = true;
            AgentAI.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Copies the parent's rotation onto this child, which undoes any slope tilt from GroundCheck.
    /// </summary>
    public void RotationSet()
    {
        transform.rotation = transform.parent.transform.rotation;
    }

    /// <summary>
    /// The same freeze as Offence, but for standing beside the living player.
    /// </summary>
    void FamilyTime()
    {
        if (Family == true && PlayerController.isDead == false)
        {
            Runing = false;
            Resting = false;
            Walking = false;
            anim.SetBool("IsResting", false);
            anim.SetBool("IsWalking", false);
            anim.SetBool("IsRuning", false);
            AgentAI.isStopped = true;
            AgentAI.velocity = Vector3.zero;
        }
    }

    void Movement()
    {
        // While any of these flags holds, the agent stays as Offence or FamilyTime left it;
        // nothing here restarts it.
        if(Attacking || Family || !CanEat)
        {
            return;
        }
        if (Runing == true)
        {
            anim.SetBool("IsResting", false);
            anim.SetBool("IsWalking", false);
            // The run animation follows the agent's real velocity, so a blocked or arrived agent
            // looks idle while still flagged as running.
            if (AgentAI.velocity != Vector3.zero)
            {
                anim.SetBool("IsRuning", true);
            }
            else
            {
                anim.SetBool("IsRuning", false);
            }
            AgentAI.SetDestination(target.position);
            AgentAI.isStopped = false;
            AgentAI.speed = RunSpeed;
        }
        else
        {
            anim.SetBool("IsRuning", false);
            // With StateChangeInterval at 60, Activities runs after 60 seconds of walking or
            // resting. Clearing TimeStarts halts the countdown until Activities turns it back on.
            if (TimeStarts == true)
            {
                StateChangeTimer -= Time.deltaTime;
                if (StateChangeTimer <= 0)
                {
                    TimeStarts = false;
                    Activities();
                }
            }
            if (Walking == true)
            {
                if (AgentAI.velocity != Vector3.zero)
                {
                    anim.SetBool("IsWalking", true);
                }
                else
                {
                    anim.SetBool("IsWalking", false);
                }
                anim.SetBool("IsResting", false);
                AgentAI.SetDestination(target.position);
                AgentAI.isStopped = false;
                AgentAI.speed = WalkSpeed;
            }
            else if (Resting == true)
            {
                anim.SetBool("IsResting", true);
                anim.SetBool("IsWalking", false);
                AgentAI.isStopped = true;
            }
            else
            {
                anim.SetBool("IsResting", false);
                anim.SetBool("IsWalking", false);
                AgentAI.isStopped = true;
            }
        }
    }

    void Activities()
    {
        // Integer Random.Range leaves out the upper bound, so rand is 1 to 9: resting has a 1 in 9
        // chance and walking 8 in 9.
        int rand = Random.Range(1, 10);
        if (rand == 1)
        {
            Resting = true;
            Walking = false;
        }
        else if (rand == 2 | rand == 3 | rand == 4 | rand == 5 | rand == 6 | rand == 7 | rand == 8 | rand == 9)
        {
            Walking = true;
            Resting = false;
        }
        else
        {
            Activities();
        }
        // Each pick restarts the full interval and turns back on the countdown that Movement
        // stopped.
        StateChangeTimer = StateChangeInterval;
        TimeStarts = true;
        RotationSet();
    }

    void GetWaypoints()
    {
        // GetComponentsInChildren also returns the root's own Transform, which the check below
        // leaves out.
        path = GameObject.Find("FamilyAIWayoints").transform;
        pathTransforms = path.GetComponentsInChildren<Transform>();
        nodes = new List<Transform>();
        for (int i = 0; i < pathTransforms.Length; i++)
        {
            if (pathTransforms[i] != path.transform)
            {
                nodes.Add(pathTransforms[i]);
            } // end inner if
        } // end for	
    } // end getWaypoints()

    public void NewTarget()
    {
        // Any of the nodes may be chosen.
        CurrentNode = Random.Range(0, nodes.Count);
        target = nodes[CurrentNode].transform;
    }
    /// <summary>
    /// Picks a node whose GameObject differs from obj. With only one node, equal to obj, this
    /// recursion never ends.
    /// </summary>
    public void NewTarget(GameObject obj)
    {
        CurrentNode = Random.Range(0, nodes.Count);
        if(obj == nodes[CurrentNode].gameObject)
        {
            NewTarget(obj);
        }
        else
        {
            target = nodes[CurrentNode].transform;
        }
    }
    /// <summary>
    /// Sends the member running at the player's animal and sets Call, which keeps the Player
    /// trigger handlers from pinning it in Family mode.
    /// </summary>
    public void PlayerCall()
    {
        target = PlayerController.Animal.transform;
        Runing = true;
        Family = false;
        Call = true;
    }

    /// <summary>
    /// Each call below the cap adds 1 and saves it, so 2 becomes 3; at 12 nothing changes and no
    /// text appears.
    /// </summary>
    public void AttackPowerUpdate()
    {
        if(AttackPower < 12)
        {
            AttackPower++;
            PlayerPrefs.SetInt(name + "Power", Mathf.RoundToInt(AttackPower));
            GameManager.Instance.FloatTextInfo("Family Level Up", GameObject.FindGameObjectWithTag("Player").transform, Color.white);
        }
    }

    /// <summary>
    /// Ends a call by clearing Call and Attacking and running back to the CheetahController's
    /// transform; the Player triggers can then set Family again.
    /// </summary>
    public void PlayerCallBack()
    {
        target = PlayerController.transform;
        Runing = true;
        Call = false;
        Attacking = false;
    }

    /// <summary>
    /// FamilyAttack calls this on each hit. If the player is dead, the member leaves the fight and
    /// picks a new activity. Otherwise rand 1, 3, 5 or 7 (4 in 9) plays Attack1, and the other five
    /// values play Attack2. The sound starts only when the source is idle, so fast hits do not
    /// stack.
    /// </summary>
    public void Attack()
    {
        if (PlayerController.isDead == true)
        {
            anim.SetBool("IsRuning", false);
            Attacking = false;
            Activities();
        }
        else
        {
            Attacking = true;
            int rand = Random.Range(1, 10);
            if (rand == 1 | rand == 3 | rand == 5 | rand == 7)
            {
                anim.Play("Attack1");
            }
            else
            {
                anim.Play("Attack2");
            }
        }
        if (audio.isPlaying == false)
        {
            audio.PlayOneShot(AnimalSound);
        }
    }

    public void Damage(float Damage)
    {
        Blood.Play();
        GameManager.Instance.FloatTextInfo("Help", transform, Color.green);
        anim.Play("Hit");
    }

    void OnTriggerEnter(Collider other)
    {
        // Turns the parent toward the player, then copies that rotation onto this child so the
        // body and the agent agree.
        if (other.gameObject.tag == "Player" && Call == false && CanEat == true)
        {
            transform.parent.transform.LookAt(other.transform);
            RotationSet();
        }
        // Reaching home while the player is home ends any run, picks a new activity and waypoint,
        // and zeroes the agent's leftover velocity.
        if (other.gameObject.tag == "IsHome" && PlayerController.isHome == true)
        {
            Runing = false;
            Activities();
            NewTarget();
            AgentAI.velocity = Vector3.zero;
        }
        else if (other.gameObject.tag == "FamilyAITarget" && PlayerController.Animal.isDead == false)
        {
            AgentAI.velocity = Vector3.zero;
            Attacking = true;
            Offence();
            PlayerCall();
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Re-runs every physics step, so the member stays frozen beside the player until the
        // player leaves or a call begins.
        if (other.gameObject.tag == "Player" && Call == false)
        {
            Family = true;
            FamilyTime();
        }
    }

    IEnumerator CanEatAgain()
    {
        yield return new WaitForSeconds(10);
        CanEat = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" && Call == false)
        {
            // At home, leaving the player picks a new activity; away from home, the member runs
            // after its current target.
            if (PlayerController.isHome == true)
            {
                Activities();
            }
            else
            {
                Runing = true;
            }
            Family = false;
        }
        else if (other.gameObject.tag == "FamilyAITarget" && PlayerController.Animal.isDead == false)
        {
            // When the animal's trigger leaves, the member chases that transform, and Movement
            // resumes because Attacking is now false.
            target = other.transform;
            Attacking = false;
            Runing = true;
        }
    }
}
