/*
 * Each frame, turns this object so its forward axis points at the assigned target.
 */
using System;
using UnityEngine;

[Serializable]
public class LookAtTarget : MonoBehaviour
{
    public Transform target;
    public virtual void Start()
    {
    }

    public virtual void Update() {
        transform.LookAt(target);
    }
}
