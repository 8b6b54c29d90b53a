/*
 * Picks a creep's next state from its attack range and the target's distance; a dead creep stays
 * dead.
 */
namespace AI
{
    public abstract class AIPart
    {
        public static State GetState(State creepState, bool isCanAttack, float attackDistance, float distanceToTarget)
        {
            if (creepState == State.death) return creepState;

            // For example, with range 2, a distance of 1.5 attacks and 3 runs. With no target,
            // patrol stays and any other state becomes idle.
            if (attackDistance > 0f && distanceToTarget >= 0f)
            {
                creepState = State.run;

                if (isCanAttack && distanceToTarget <= attackDistance) creepState = State.attack;
            }
            else if (creepState != State.patrol)
                creepState = State.idle;

            return creepState;
        }
    }
}
