using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A walking passenger's pace: its animation plays at animSpeedMultiplier and its NavMeshAgent's
/// speed follows moveSpeedMultiplier (PassangerPanic raises both while an announcement plays).
/// </summary>
public class ThirdPersonCharacter : MonoBehaviour
{
    public float moveSpeedMultiplier = 1f;
    public float animSpeedMultiplier = 1f;

    Animator anim;
    NavMeshAgent agent;
    float appliedMove = 1f;

    void Awake()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        anim.speed = animSpeedMultiplier;
        // Scaled by the change only, so the agent's own speed setting is kept.
        agent.speed *= moveSpeedMultiplier / appliedMove;
        appliedMove = moveSpeedMultiplier;
    }
}
