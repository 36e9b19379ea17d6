/*
 * Runs a family member's melee hits. While an animal's target trigger stays in this collider and
 * FamilyAI is attacking, it plays an attack, turns and nudges the member toward the animal and
 * deals AttackPower damage. It then waits AttackInterval seconds before the next hit.
 */
using UnityEngine;

public class FamilyAttack : MonoBehaviour
{
    /// <summary>
    /// Object that holds FamilyAI; its parent carries the agent and is the one turned and moved.
    /// </summary>
    public GameObject Animal;

    float AttackTimer;
    bool Attacking = true;

    void Start()
    {
        AttackTimer = Animal.GetComponent<FamilyAI>().AttackInterval;
    }

    void Update()
    {
        if (Attacking == false)
        {
            AttackTimer -= Time.deltaTime;
            if (AttackTimer <= 0)
            {
                Attacking = true;
                // AttackInterval is read again at every reset, so a changed interval applies from
                // the next cooldown.
                AttackTimer = Animal.GetComponent<FamilyAI>().AttackInterval;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "FamilyAITarget" && Animal.GetComponent<FamilyAI>().Attacking == true && Attacking == true && other.transform.parent.GetComponent<AnimalsAI>().isDead == false)
        {
            Animal.GetComponent<FamilyAI>().Attack();
            Animal.gameObject.transform.parent.transform.LookAt(other.transform.parent.transform);
            // The child and its parent both step toward the animal, the parent five times as far:
            // with the default 0.02-second physics step, one hit moves the parent 0.1 units.
            Animal.transform.position = Vector3.MoveTowards(Animal.transform.position, other.transform.parent.transform.position, Time.deltaTime);
            other.transform.parent.GetComponent<AnimalsAI>().Damage(Animal.GetComponent<FamilyAI>().AttackPower);
            Animal.gameObject.transform.parent.transform.position = Vector3.MoveTowards(Animal.gameObject.transform.parent.transform.position, other.transform.position, Time.deltaTime * 5);
            Attacking = false;
        }
    }
}
