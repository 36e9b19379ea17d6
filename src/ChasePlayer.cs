/*
 * Drives the parent AnimalsAI from trigger contacts. A family member entering makes it run at the
 * player, and the player entering switches it to attacking the player. The player leaving stops
 * the attack and sends it running after the player. A dead animal ignores every contact.
 */
using UnityEngine;

public class ChasePlayer : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Family" && transform.parent.GetComponent<AnimalsAI>().isDead == false)
        {
            transform.parent.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
            transform.parent.GetComponent<AnimalsAI>().Runing = true;
            transform.parent.GetComponent<AnimalsAI>().target = GameObject.FindGameObjectWithTag("Player").transform;
        }
        else if (other.gameObject.tag == "Player" && transform.parent.GetComponent<AnimalsAI>().isDead == false)
        {
            transform.parent.LookAt(other.transform);
            transform.parent.GetComponent<AnimalsAI>().Attacking = true;
            transform.parent.GetComponent<AnimalsAI>().target = other.transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" && transform.parent.GetComponent<AnimalsAI>().isDead == false)
        {
            transform.parent.LookAt(other.transform);
            // Clearing Attacking while setting Runing keeps the animal chasing the player it just
            // lost contact with.
            transform.parent.GetComponent<AnimalsAI>().Attacking = false;
            transform.parent.GetComponent<AnimalsAI>().Runing = true;
            transform.parent.GetComponent<AnimalsAI>().target = other.transform;
        }
    }
}
