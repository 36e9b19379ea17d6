/*
 * Deals the cheetah's attack power to an animal whose target trigger stays in this collider, then
 * locks itself until a one-second cooldown runs out.
 */
using UnityEngine;

public class AttackCheetah : MonoBehaviour
{
    float AttackTimer;
    float AttackInterval = 1f;
    bool Attacking = true;

    void Start()
    {
        AttackTimer = AttackInterval;
    }

    void Update()
    {
        // The countdown runs only after a hit, so however long the overlap lasts, at most one hit
        // lands per second.
        if (Attacking == false)
        {
            AttackTimer -= Time.deltaTime;
            if (AttackTimer <= 0)
            {
                Attacking = true;
                AttackTimer = AttackInterval;
            }
        }
    }

    void OnTriggerStay(Collider AI)
    {
        if (AI.tag == "FamilyAITarget" && transform.root.GetComponent<CheetahController>().Attacking == true && Attacking == true && transform.root.GetComponent<CheetahController>().isDead == false)
        {
            AI.transform.parent.GetComponent<AnimalsAI>().Damage(transform.root.GetComponent<CheetahController>().AttackPower);
            Attacking = false;
        }
    }
}
