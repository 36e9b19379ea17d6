using UnityEngine;

/// <summary>
/// Prey-side trigger. AnimalsAI lives on the parent, and a dead animal ignores every contact.
/// </summary>
public class ChasePlayer : MonoBehaviour
{

    void OnTriggerEnter(Collider Player)
    {
        // Touching a family member makes the prey run at the player, not at the family member.
        if (Player.gameObject.tag == "Family" && transform.parent.GetComponent<AnimalsAI>().isDead == false)
        {
            transform.parent.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
            transform.parent.GetComponent<AnimalsAI>().Runing = true;
            transform.parent.GetComponent<AnimalsAI>().target = GameObject.FindGameObjectWithTag("Player").transform;
        }
        else if (Player.gameObject.tag == "Player" && transform.parent.GetComponent<AnimalsAI>().isDead == false)
        {
            transform.parent.LookAt(Player.transform);
            transform.parent.GetComponent<AnimalsAI>().Attacking = true;
            transform.parent.GetComponent<AnimalsAI>().target = Player.transform;
        }
    }

    void OnTriggerExit(Collider Player)
    {
        // When the player escapes the attack range, attacking stops and the prey keeps chasing.
        if (Player.gameObject.tag == "Player" && transform.parent.GetComponent<AnimalsAI>().isDead == false)
        {
            transform.parent.LookAt(Player.transform);
            transform.parent.GetComponent<AnimalsAI>().Attacking = false;
            transform.parent.GetComponent<AnimalsAI>().Runing = true;
            transform.parent.GetComponent<AnimalsAI>().target = Player.transform;
        }
    }
}
