using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Drives one prey animal. As with FamilyAI, the NavMeshAgent sits on the parent object while the
/// Animator and the "AI" trigger sit on this child; ChasePlayer sets Runing, Attacking and target.
/// </summary>
public class AnimalsAI : MonoBehaviour
{
    public Transform target;
    public bool Runing;
    public bool Attacking;
    public bool isDead;
    public bool Eated;
    public bool InCheetahMouth;
    public bool PickAble;
    public float Health = 20;
    public float RunSpeed = 12;
    public float AttackPower = 5;
    public float AttackInterval = 2;
    public ParticleSystem Blood;

    NavMeshAgent AgentAI;
    Animator anim;
    float AttackTimer;

    void Start()
    {
        AgentAI = transform.parent.GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        // A dead animal, or one in the cheetah's mouth, does nothing more.
        if (isDead || InCheetahMouth)
        {
            return;
        }
        if (Attacking == true)
        {
            Offence();
        }
        else if (Runing == true)
        {
            // The run animation follows the agent's real velocity, as FamilyAI's does.
            anim.SetBool("IsRuning", AgentAI.velocity != Vector3.zero);
            AgentAI.SetDestination(target.position);
            AgentAI.isStopped = false;
            AgentAI.speed = RunSpeed;
        }
    }

    /// <summary>
    /// Stands and bites the player, the first bite at once and then one every AttackInterval,
    /// while the player lives.
    /// </summary>
    void Offence()
    {
        anim.SetBool("IsRuning", false);
        AgentAI.isStopped = true;
        AgentAI.velocity = Vector3.zero;
        AttackTimer -= Time.deltaTime;
        CheetahController Player = target.GetComponent<CheetahController>();
        if (AttackTimer <= 0 && Player.isDead == false)
        {
            anim.Play("Attack");
            Player.Damage(AttackPower);
            AttackTimer = AttackInterval;
        }
    }

    public void RotationSet()
    {
        transform.rotation = transform.parent.transform.rotation;
    }

    public void Damage(float Damage)
    {
        if (isDead)
        {
            return;
        }
        Health -= Damage;
        Blood.Play();
        GameManager.Instance.FloatTextInfo("-" + Damage.ToString(), transform, Color.red);
        anim.Play("Hit");
        if (Health <= 0)
        {
            Death();
        }
    }

    /// <summary>
    /// The hunt is over: the agent stops where it is and the family is called back to the player.
    /// </summary>
    void Death()
    {
        isDead = true;
        anim.SetBool("IsRuning", false);
        anim.Play("Death");
        AgentAI.isStopped = true;
        AgentAI.velocity = Vector3.zero;
        FamilyAI[] family = FindObjectsOfType<FamilyAI>();
        for (int C = 0; C < family.Length; C++)
        {
            family[C].PlayerCallBack();
        }
    }

    public void StartBuried()
    {
        StartCoroutine(Buried());
    }

    IEnumerator Buried()
    {
        yield return new WaitForSeconds(10);
        transform.parent.gameObject.SetActive(false);
    }
}
