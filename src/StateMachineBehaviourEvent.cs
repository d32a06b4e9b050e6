/*
 * Animator state behaviour that raises configured animation events as a state enters, updates and
 * exits, and reads each list without a null check. OnEnter and OnExit entries fire with time 0.
 * OnUpdate entries fire once playback passes their time, and each raise adds one to the entry's
 * triggered count. That count stops re-firing and, with RepeatOnLoop, pushes the threshold one
 * loop later. On exit, AlwaysTrigger entries that are still due fire with the exit time before the
 * OnExit entries, and every count is reset to zero.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	public class StateMachineBehaviourEvent : StateMachineBehaviour
	{
		public List<SMBAnimationEvent> OnEnter;

		public List<SMBAnimationEvent> OnExit;

		public List<SMBTimedAnimationEvent> OnUpdate;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			for (int i = 0; i < OnEnter.Count; i++)
			{
				SMBAnimationEvent smbanimationEvent = OnEnter[i];
				if (!smbanimationEvent.Mute && smbanimationEvent.Event != null)
				{
					TriggerEvent(smbanimationEvent, animator, 0f);
				}
			}
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// Elapsed seconds including loops; normalizedTime 2.5 with length 2 gives 5.
			float time = stateInfo.normalizedTime * stateInfo.length;
			for (int i = 0; i < OnUpdate.Count; i++)
			{
				SMBTimedAnimationEvent smbtimedAnimationEvent = OnUpdate[i];
				// Forces entries whose point was not reached: never raised, or with RepeatOnLoop
				// raised fewer times than loops begun, such as triggered 1 at normalizedTime 1.4,
				// regardless of their configured time.
				if (!smbtimedAnimationEvent.Mute && smbtimedAnimationEvent.Event != null && smbtimedAnimationEvent.AlwaysTrigger && (smbtimedAnimationEvent.triggered == 0f || (smbtimedAnimationEvent.RepeatOnLoop && smbtimedAnimationEvent.triggered < stateInfo.normalizedTime)))
				{
					TriggerEvent(smbtimedAnimationEvent, animator, time);
				}
				// Resets every entry, fired or not, so the next visit to this state counts from
				// zero.
				smbtimedAnimationEvent.triggered = 0f;
			}
			for (int j = 0; j < OnExit.Count; j++)
			{
				SMBAnimationEvent smbanimationEvent = OnExit[j];
				if (!smbanimationEvent.Mute && smbanimationEvent.Event != null)
				{
					TriggerEvent(smbanimationEvent, animator, 0f);
				}
			}
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			for (int i = 0; i < OnUpdate.Count; i++)
			{
				SMBTimedAnimationEvent smbtimedAnimationEvent = OnUpdate[i];
				// An entry is eligible if it was never raised, or if it repeats and playback has
				// entered a later loop; after one raise normalizedTime must exceed 1.
				if (!smbtimedAnimationEvent.Mute && smbtimedAnimationEvent.Event != null && (smbtimedAnimationEvent.triggered == 0f || (smbtimedAnimationEvent.RepeatOnLoop && smbtimedAnimationEvent.triggered < stateInfo.normalizedTime)))
				{
					float time = stateInfo.normalizedTime * stateInfo.length;
					if (smbtimedAnimationEvent.TimeValue == TimeValue.Normalized)
					{
						// Each raise shifts the target by one loop: NormalizedTime 0.3 fires after
						// 0.3, then after 1.3.
						if (smbtimedAnimationEvent.NormalizedTime + smbtimedAnimationEvent.triggered < stateInfo.normalizedTime)
						{
							TriggerEvent(smbtimedAnimationEvent, animator, time);
						}
					}
					else if (smbtimedAnimationEvent.Time + smbtimedAnimationEvent.triggered * stateInfo.length < time)
					{
						// Seconds mode adds one state length per earlier raise: Time 0.5 in a
						// 2-second state fires after 0.5 s, then after 2.5 s.
						TriggerEvent(smbtimedAnimationEvent, animator, time);
					}
				}
			}
		}

		private void TriggerEvent(SMBTimedAnimationEvent ev, Animator animator, float time)
		{
			// This count is what OnStateUpdate and OnStateExit compare against.
			ev.triggered += 1f;
			if (ev != null)
			{
				// Raises with no sender, the entry's scope, an AnimationEvent stamped with time,
				// and the animator's GameObject.
				ev.Event?.Raise(null, ev.Scope, ev.Parameters.getAnimEventData(time), animator.gameObject);
			}
		}

		/// <summary>
		/// Untimed entries keep no count, so they fire on every enter or exit.
		/// </summary>
		private void TriggerEvent(SMBAnimationEvent ev, Animator animator, float time)
		{
			if (ev != null)
			{
				ev.Event?.Raise(null, ev.Scope, ev.Parameters.getAnimEventData(time), animator.gameObject);
			}
		}
	}
}
